/*
 * Reads and writes rows of the TeamworkTime table over an OleDb connection whose string is built
 * from a database path. Each public operation opens the connection, runs one SQL statement built
 * by string formatting, and closes the connection in a finally block. Writes run inside a
 * transaction that is rolled back and rethrown on any error. Inserts first make sure the table
 * exists, and every read that returns objects passes its DataTable through get(DataTable), which
 * converts rows to TeamworkTime objects and drops any row that fails to convert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

using System.Windows.Forms;
using WelleNex.BusinessLayer.Access.Code;
using WelleNex.BusinessLayer.Common;
using WelleNex.BusinessLayer.ExceptionHandler;

namespace WelleNex.BusinessLayer.Teamwork
{
    public class TeamworkTimeAccess : OleDbDataAccess
    {
        #region Properties

        /// <summary>
        /// Renaming this constant does not change the SQL in update, get(int), get_table and
        /// create_table, which spell the table name out.
        /// </summary>
        private const string TABLE_NAME = "TeamworkTime";
        public TeamworkTimeAccess(string db_path)
        {           
            // The base template's placeholder {0} receives db_path; no connection is opened until
            // an operation runs.
            this.ConnString = string.Format(CONNECTION_STRING_TEMPLATE, db_path);
        }

        public string Tablename
        {
            get { return TABLE_NAME; }
        }

        #endregion

        #region Methods

        public int save(TeamworkTime time)
        {
            // Returns the result of ExecuteTransactionNonQuery for the insert, not the new row's
            // ID.
            return this.save(time, false);
        }

        public int save_get_identity(TeamworkTime time)
        {
            // Same insert as save, but returns what InsertTransactionDataAndGetIdentity yields
            // instead of the ExecuteTransactionNonQuery result.
            return this.save(time, true);
        }

        public int update(TeamworkTime time)
        {
            int res = -1;
            try
            {
                OpenConnection();
                // Date, Start and End go in unquoted as ToSQLDateLong produces them, Category as
                // its integer value, Break as the text from to_timeSpan_string, and Work quoted
                // after CleanSql; the row is matched by time.ID.
                string sql = string.Format("UPDATE TeamworkTime SET [Employee_ID]={0},[Date]={1},[Category]={2},[Start]={3},[End]={4},[Break]='{5}',[Work]='{6}' WHERE [ID]={7}",
time.Employee_ID, time.Date.ToSQLDateLong(), (int)time.Category, time.Start.ToSQLDateLong(), time.End.ToSQLDateLong(), time.Break.to_timeSpan_string(), time.Work.CleanSql(), time.ID);
                base.BeginTrans();
                res = this.ExecuteTransactionNonQuery(sql);
                base.CommitTrans();
            }
            catch
            {
                base.Rollback();
                throw;
            }
            finally
            {
                base.CloseConnection();
            }
            return res;
        }

        /// <summary>
        /// Treats any non-positive update result as a missing row: for example, a time whose ID
        /// matches nothing makes update return 0, so save inserts it instead.
        /// </summary>
        public int try_update_save(TeamworkTime time)
        {
            int ret = -1;
            ret = this.update(time);
            if (ret > 0)
                return ret;

            // The inserted row gets a new COUNTER ID from the database, time.ID is not changed,
            // and the return value is save's result rather than an identity.
            ret = this.save(time);
            return ret;
        }

        public int delete(int id)
        {
            int res = -1;
            try
            {
                string sql = string.Format("delete from {0} where ID ={1}", TABLE_NAME, id);
                OpenConnection();
                base.BeginTrans();
                res = this.ExecuteTransactionNonQuery(sql);
                base.CommitTrans();
            }
            catch
            {
                base.Rollback();
                throw;
            }
            finally
            {
                base.CloseConnection();
            }
            return res;
        }

        /// <summary>
        /// Returns null when no row has this ID, or when the matching row fails conversion in
        /// get(DataTable).
        /// </summary>
        public TeamworkTime get(int id)
        {
            TeamworkTime val = null;
            try
            {
                string sql = string.Format("select * from TeamworkTime where ID={0}", id);
                OpenConnection();

                DataTable table = base.GetDataTable(sql);
                List<TeamworkTime> val_list = get(table);
                if (val_list.Count > 0)
                    val = val_list[0];
           }
            catch
            {
                throw;
            }
            finally
            {
                base.CloseConnection();
            }
            return val;
        }

        public List<TeamworkTime> get_employee_urlaub(int employee_id)
        {
            List<TeamworkTime> ret = null;
            try
            {
                // Filters on the category stored as 2, which is compared against the (int) value
                // written for TeamworkTimeCategory.
                string sql = string.Format("select * from {0} where Employee_ID={1} and Category=2", TABLE_NAME, employee_id);
                OpenConnection();

                DataTable table = base.GetDataTable(sql);
                ret = get(table);
            }
            catch
            {
                throw;
            }
            finally
            {
                base.CloseConnection();
            }
            return ret;
        }

        public List<TeamworkTime> get_employee(int employee_id)
        {
            List<TeamworkTime> ret = null;
            try
            {
                string sql = string.Format("select * from {0} where Employee_ID={1}", TABLE_NAME, employee_id);
                OpenConnection();

                DataTable table = base.GetDataTable(sql);
                ret = get(table);
            }
            catch
            {
                throw;
            }
            finally
            {
                base.CloseConnection();
            }
            return ret;
        }

        public List<TeamworkTime> GetAllTimes()
        {
            List<TeamworkTime> ret = null;
            try
            {
                string sql = string.Format("select * from {0}", TABLE_NAME);
                OpenConnection();

                DataTable table = base.GetDataTable(sql);
                ret = get(table);
            }
            catch
            {
                throw;
            }
            finally
            {
                base.CloseConnection();
            }
            return ret;
        }

        /// <summary>
        /// Returns the raw rows without converting them, so rows that get(DataTable) would drop are
        /// still included here.
        /// </summary>
        public DataTable get_table()
        {
            DataTable table = null;
            try
            {
                string sql = "select * from TeamworkTime";
                OpenConnection();
                table = base.GetDataTable(sql);
            }
            catch
            {
                throw;
            }
            finally
            {
                base.CloseConnection();
            }
            return table;
        }

        public void create_table()
        {
            // Jet/Access DDL: ID is an auto-incrementing COUNTER primary key, the three date
            // columns default to NOW() and cannot be null, and Break and Work hold up to 255
            // characters of text.
            string sql = "create table TeamworkTime (ID COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,Employee_ID long,[Date] DATETIME NOT NULL DEFAULT NOW(),[Category] long,[Start] DATETIME NOT NULL DEFAULT NOW(),[End] DATETIME NOT NULL DEFAULT NOW(),[Break] text(255),[Work] text(255))";
            try
            {
                OpenConnection();
                base.BeginTrans();
                this.ExecuteTransactionNonQuery(sql);
                base.CommitTrans();
            }
            catch
            {
                base.Rollback();
                throw;
            }
            finally
            {
                base.CloseConnection();
            }
        }

        public void check_table()
        {
            try
            {
                // Does the same existence check and creation that save performs before every
                // insert.
                bool table_exists = this.table_exist(TABLE_NAME);
                if (!table_exists)
                {
                    this.create_table();
                }
            }
            catch
            {
                throw;
            }
        }

        private int save(TeamworkTime time, bool result_flag)
        {
            int res = -1;

            try
            {
                // create_table opens and closes its own connection, so this check must finish
                // before OpenConnection below.
                bool table_exists = this.table_exist(TABLE_NAME);
                if (!table_exists)
                {
                    this.create_table();
                }
            }
            catch
            {
                throw;
            }

            try
            {
                OpenConnection();
                // The column list and the VALUES placeholders are in different orders; they match
                // by position, with Employee_ID last in both.
                string sql = string.Format("INSERT INTO TeamworkTime ([Date],[Category],[Start],[End],[Break],[Work],[Employee_ID]) VALUES ({0},{1},{2},{3},'{4}','{5}',{6});",
time.Date.ToSQLDateLong(), (int)time.Category, time.Start.ToSQLDateLong(), time.End.ToSQLDateLong(), time.Break.to_timeSpan_string(), time.Work.CleanSql(), time.Employee_ID);
                base.BeginTrans();
                if (result_flag)
                {
                    res = this.InsertTransactionDataAndGetIdentity(sql);
                }
                else
                {
                    res = this.ExecuteTransactionNonQuery(sql);
                }
                base.CommitTrans();
            }
            catch
            {
                base.Rollback();
                throw;
            }
            finally
            {
                base.CloseConnection();
            }
            return res;
        }

        public List<TeamworkTime> get(DataTable table)
        {
            try
            {
                List<TeamworkTime> vals = new List<TeamworkTime>();
                foreach (DataRow row in table.Rows)
                {
                    TeamworkTime time = new TeamworkTime();

                    try
                    {
                        // Each cast needs the exact stored type. A DBNull or a differently typed
                        // value throws, which sends the row to the catch below.
                        time.ID = (int)row["ID"];
                        time.Date = (DateTime)row["Date"];
                        time.Category = (TeamworkTimeCategory)row["Category"];
                        time.Start = (DateTime)row["Start"];
                        time.End = (DateTime)row["End"];
                        time.Employee_ID = (int)row["Employee_ID"];
                        time.Break = ((string)row["Break"]).to_timeSpan();
                        time.Work = (string)row["Work"];
                    }
                    catch(Exception ex)
                    {
                        // time.ID holds only what was assigned before the failure, so if the ID
                        // cast itself failed the message shows the value new TeamworkTime() left.
                        string message = string.Format("Fehler in table '{0}' mit der ID={1}", TABLE_NAME, time.ID);
                        Handler.HandleException(message, ex, false);
                        // Skips the bad row so that one faulty record does not stop the rest of
                        // the table from loading.
                        continue;
                    }

                    vals.Add(time);
                }
                // An empty table yields an empty list, not null.
                return vals;
            }
            catch
            {
                throw;
            }

        }

        #endregion
    }
}
