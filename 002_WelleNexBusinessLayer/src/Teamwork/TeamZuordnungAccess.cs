using System;
using System.Collections.Generic;
using System.Data;

using WelleNex.BusinessLayer.ExceptionHandler;

namespace WelleNex.BusinessLayer.Teamwork
{
    /// <summary>
    /// Zugriff auf die Team Zuordnungen einer Aufgabe (Tabelle TeamZuordnung)
    /// </summary>
    public class TeamZuordnungAccess : TeamworkEntryPartAccess
    {
        #region Konstruktor
        /// <summary>
        /// Konstruktor, legt die Tabelle an, falls sie fehlt
        /// </summary>
        /// <param name="db_path">Pfad der Datenbank</param>
        public TeamZuordnungAccess(string db_path) : base(db_path, "TeamZuordnung", "Community long")
        {
        }
        #endregion

        #region Get
        /// <summary>
        /// Gibt die Team Zuordnungen der Aufgabe zurück
        /// </summary>
        /// <param name="entry_id">ID der Aufgabe</param>
        /// <returns>Zuordnungen</returns>
        public List<Communitys> get(int entry_id)
        {
            var res = new List<Communitys>();
            foreach (DataRow row in get_entry_rows(entry_id).Rows)
            {
                try
                {
                    res.Add((Communitys)row["Community"]);
                }
                catch (Exception ex)
                {
                    string msg = string.Format("Fehler in table '{0}' mit der ID={1}", TABLE_NAME, row["ID"]);
                    Handler.HandleException(msg, ex, false);
                }
            }
            return res;
        }
        #endregion
    }
}
