using System;
using System.Collections.Generic;
using System.Data;

using WelleNex.BusinessLayer.Common;
using WelleNex.BusinessLayer.ExceptionHandler;

namespace WelleNex.BusinessLayer.Teamwork
{
    /// <summary>
    /// Zugriff auf die Lösungen einer Aufgabe (Tabelle TeamworkSolution)
    /// </summary>
    public class TeamworkSolutionAccess : TeamworkEntryPartAccess
    {
        #region Konstruktor
        /// <summary>
        /// Konstruktor, legt die Tabelle an, falls sie fehlt
        /// </summary>
        /// <param name="db_path">Pfad der Datenbank</param>
        public TeamworkSolutionAccess(string db_path) : base(db_path, "TeamworkSolution", "Description memo")
        {
        }
        #endregion

        #region Get
        /// <summary>
        /// Gibt die Lösungen der Aufgabe zurück
        /// </summary>
        /// <param name="entry_id">ID der Aufgabe</param>
        /// <returns>Lösungen</returns>
        public List<TeamworkSolution> get_entry_solutions(int entry_id)
        {
            var solutions = new List<TeamworkSolution>();
            foreach (DataRow row in get_entry_rows(entry_id).Rows)
            {
                var solution = new TeamworkSolution();
                try
                {
                    solution.ID = (int)row["ID"];
                    solution.Entry_ID = (int)row["Entry_ID"];
                    solution.Description = row["Description"].DBNullStr();
                }
                catch (Exception ex)
                {
                    string msg = string.Format("Fehler in table '{0}' mit der ID={1}", TABLE_NAME, solution.ID);
                    Handler.HandleException(msg, ex, false);
                    continue;
                }
                solutions.Add(solution);
            }
            return solutions;
        }
        #endregion
    }
}
