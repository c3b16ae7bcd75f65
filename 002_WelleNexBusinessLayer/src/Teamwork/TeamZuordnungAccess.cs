using System;
using System.Collections.Generic;
using System.Data;

using WelleNex.BusinessLayer.Access.Code;
using WelleNex.BusinessLayer.ExceptionHandler;

namespace WelleNex.BusinessLayer.Teamwork
{
    /// <summary>
    /// Zugriff auf die Team Zuordnungen einer Aufgabe (Tabelle TeamZuordnung)
    /// </summary>
    public class TeamZuordnungAccess : OleDbDataAccess
    {
        private const string TABLE_NAME = "TeamZuordnung";

        #region Konstruktor
        /// <summary>
        /// Konstruktor, legt die Tabelle an, falls sie fehlt
        /// </summary>
        /// <param name="db_path">Pfad der Datenbank</param>
        public TeamZuordnungAccess(string db_path)
        {
            this.ConnString = string.Format(CONNECTION_STRING_TEMPLATE, db_path);

            check_table();
        }
        #endregion

        #region Delete
        /// <summary>
        /// Löscht alle Team Zuordnungen der Aufgabe
        /// </summary>
        /// <param name="entry_id">ID der Aufgabe</param>
        /// <returns>Anzahl gelöschter Zeilen</returns>
        public int delete_from_entry(int entry_id)
        {
            int res = -1;
            try
            {
                string sql = string.Format("delete from {0} where Entry_ID={1}", TABLE_NAME, entry_id);
                OpenConnection();
                BeginTrans();
                res = ExecuteTransactionNonQuery(sql);
                CommitTrans();
            }
            catch
            {
                Rollback();
                throw;
            }
            finally
            {
                CloseConnection();
            }
            return res;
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
            try
            {
                string sql = string.Format("select * from {0} where Entry_ID={1}", TABLE_NAME, entry_id);
                OpenConnection();
                DataTable table = GetDataTable(sql);
                foreach (DataRow row in table.Rows)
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
            }
            finally
            {
                CloseConnection();
            }
            return res;
        }
        #endregion

        #region private
        private void check_table()
        {
            if (table_exist(TABLE_NAME))
                return;

            string sql = "create table " + TABLE_NAME + " (ID COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,Entry_ID long,Community long)";
            try
            {
                OpenConnection();
                BeginTrans();
                ExecuteTransactionNonQuery(sql);
                CommitTrans();
            }
            catch
            {
                Rollback();
                throw;
            }
            finally
            {
                CloseConnection();
            }
        }
        #endregion
    }
}
