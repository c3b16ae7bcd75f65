using System;
using System.Collections.Generic;
using System.Data;

using WelleNex.BusinessLayer.Access.Code;
using WelleNex.BusinessLayer.Common;
using WelleNex.BusinessLayer.ExceptionHandler;

namespace WelleNex.BusinessLayer.Teamwork
{
    /// <summary>
    /// Zugriff auf die Lösungen einer Aufgabe (Tabelle TeamworkSolution)
    /// </summary>
    public class TeamworkSolutionAccess : OleDbDataAccess
    {
        private const string TABLE_NAME = "TeamworkSolution";

        #region Konstruktor
        /// <summary>
        /// Konstruktor, legt die Tabelle an, falls sie fehlt
        /// </summary>
        /// <param name="db_path">Pfad der Datenbank</param>
        public TeamworkSolutionAccess(string db_path)
        {
            this.ConnString = string.Format(CONNECTION_STRING_TEMPLATE, db_path);

            check_table();
        }
        #endregion

        #region Delete
        /// <summary>
        /// Löscht alle Lösungen der Aufgabe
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
        /// Gibt die Lösungen der Aufgabe zurück
        /// </summary>
        /// <param name="entry_id">ID der Aufgabe</param>
        /// <returns>Lösungen</returns>
        public List<TeamworkSolution> get_entry_solutions(int entry_id)
        {
            List<TeamworkSolution> res = null;
            try
            {
                string sql = string.Format("select * from {0} where Entry_ID={1}", TABLE_NAME, entry_id);
                OpenConnection();
                res = get(GetDataTable(sql));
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

            string sql = "create table " + TABLE_NAME + " (ID COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,Entry_ID long,Description memo)";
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

        private List<TeamworkSolution> get(DataTable table)
        {
            var solutions = new List<TeamworkSolution>();
            foreach (DataRow row in table.Rows)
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
