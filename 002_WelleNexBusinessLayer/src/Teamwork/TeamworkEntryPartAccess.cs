using System.Data;

using WelleNex.BusinessLayer.Access.Code;

namespace WelleNex.BusinessLayer.Teamwork
{
    /// <summary>
    /// Gemeinsamer Zugriff auf eine Tabelle, deren Zeilen zu einer Aufgabe gehören (Spalte Entry_ID):
    /// legt die Tabelle an, falls sie fehlt, liest und löscht die Zeilen einer Aufgabe
    /// </summary>
    public abstract class TeamworkEntryPartAccess : OleDbDataAccess
    {
        protected readonly string TABLE_NAME;

        #region Konstruktor
        /// <summary>
        /// Konstruktor, legt die Tabelle an, falls sie fehlt
        /// </summary>
        /// <param name="db_path">Pfad der Datenbank</param>
        /// <param name="table_name">Name der Tabelle</param>
        /// <param name="columns">Spalten der Tabelle nach ID und Entry_ID (Jet SQL)</param>
        protected TeamworkEntryPartAccess(string db_path, string table_name, string columns)
        {
            this.ConnString = string.Format(CONNECTION_STRING_TEMPLATE, db_path);
            TABLE_NAME = table_name;

            check_table(columns);
        }
        #endregion

        #region Delete
        /// <summary>
        /// Löscht alle Zeilen der Aufgabe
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
        /// Gibt die Zeilen der Aufgabe zurück
        /// </summary>
        /// <param name="entry_id">ID der Aufgabe</param>
        protected DataTable get_entry_rows(int entry_id)
        {
            try
            {
                string sql = string.Format("select * from {0} where Entry_ID={1}", TABLE_NAME, entry_id);
                OpenConnection();
                return GetDataTable(sql);
            }
            finally
            {
                CloseConnection();
            }
        }
        #endregion

        #region private
        private void check_table(string columns)
        {
            if (table_exist(TABLE_NAME))
                return;

            string sql = "create table " + TABLE_NAME + " (ID COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,Entry_ID long," + columns + ")";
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
