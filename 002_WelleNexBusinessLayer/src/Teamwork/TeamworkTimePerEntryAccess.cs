/*
 * Stores time records in a TeamworkTimePerEntry table and maps them to and from
 * TeamworkTimePerEntry objects through the inherited OleDbDataAccess helpers. The constructor
 * builds the connection string from a database path and creates the table if it is missing; save,
 * updateBillId and updateBillIdAndCleared check for it again. Every write opens the connection,
 * runs one statement in a transaction and commits; on any error it rolls back and rethrows, and it
 * closes the connection in finally. Reads load a DataTable and pass it to the private row mapper,
 * which first adds a missing Bill_ID column to the stored table and skips rows that fail to
 * convert.
 */
#region using

using System;
using System.Collections.Generic;
using System.Windows.Forms;

using WelleNex.BusinessLayer.Access.Code;
using WelleNex.BusinessLayer.Common;
using WelleNex.BusinessLayer.ExceptionHandler;

using System.Data;
using System.Data.OleDb;

#endregion

namespace WelleNex.BusinessLayer.Teamwork
{
    public class TeamworkTimePerEntryAccess : OleDbDataAccess
    {
        private const string TABLE_NAME = "TeamworkTimePerEntry";

        /// <summary>
        /// check_table runs here, so construction needs a reachable database and throws if the
        /// table can neither be found nor created.
        /// </summary>
        public TeamworkTimePerEntryAccess(string db_path)
        {
            this.ConnString = string.Format(CONNECTION_STRING_TEMPLATE, db_path);

            check_table();
        }

        public string Tablename
        {
            get { return TABLE_NAME; }
        }

        /// <summary>
        /// Returns the inserted row count.
        /// </summary>
        public int save(TeamworkTimePerEntry time)
        {
            return save(time, false);
        }
        /// <summary>
        /// Returns what InsertTransactionDataAndGetIdentity yields for the new row instead of a row
        /// count.
        /// </summary>
        public int save_get_identity(TeamworkTimePerEntry time)
        {
            return save(time, true);
        }

        /// <summary>
        /// Matches by time.ID and overwrites every column except ID; returns the affected count,
        /// which is 0 when no row has that ID.
        /// </summary>
        public int update(TeamworkTimePerEntry time)
        {
            int NoOfRowsEffected = -1;
            try
            {
                OpenConnection();

                //[Employee_ID],[Date],[Period],[Work],[Cleared],[Entry_ID],[Bill_ID]
                string updateSql = string.Format("update {0} set [Employee_ID]={1},[Date]={2},[Period]='{3}',[Work]='{4}',[Cleared]={5},[Entry_ID]={6},[Bill_ID]={7} where ID={8}",
                                                TABLE_NAME,
                                                time.Employee_ID, time.Date.ToSQLDateLong(), time.Peroid.to_timeSpan_string(), time.Work.CleanSql(),
                                                time.Cleared, time.Entry_ID, time.Bill_ID, time.ID);
                // Work passes through CleanSql and Period is written as its to_timeSpan_string
                // text, the same forms that save writes.
                BeginTrans();
                NoOfRowsEffected = ExecuteTransactionNonQuery(updateSql);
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

            return NoOfRowsEffected;
        }

        /// <summary>
        /// Detaches all times from the given bill by setting their Bill_ID back to -1, the same
        /// value UpdateBillId writes into a newly added column; returns how many rows changed.
        /// </summary>
        public int updateBillId(int billId)
        {
            int NoOfRowsEffected = -1;

            check_table();

            try
            {
                OpenConnection();

                string updateSql = string.Format("update {0} set [Bill_ID]={1} where Bill_ID={2}", TABLE_NAME, -1, billId);
                BeginTrans();
                NoOfRowsEffected = ExecuteTransactionNonQuery(updateSql);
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

            return NoOfRowsEffected;
        }

        /// <summary>
        /// Like updateBillId, but also sets Cleared to false; the bool is formatted as False in the
        /// SQL text.
        /// </summary>
        public int updateBillIdAndCleared(int billId)
        {
            int NoOfRowsEffected = -1;

            check_table();

            try
            {
                OpenConnection();
                string updateSql = string.Format("update {0} set [Cleared]={1}, [Bill_ID]={2} where Bill_ID={3}",
                                                TABLE_NAME, false, -1, billId);
                BeginTrans();
                NoOfRowsEffected = ExecuteTransactionNonQuery(updateSql);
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

            return NoOfRowsEffected;
        }

        /// <summary>
        /// An update that touches no row, such as one for an ID not yet in the table, falls back to
        /// an insert, which ignores time.ID and lets the counter assign a new one; an exception
        /// from update propagates without trying the insert.
        /// </summary>
        public int try_update_save(TeamworkTimePerEntry time)
        {
            int retVal = -1;
            //try to update
            retVal = update(time);
            if (retVal > 0)
            {//alles ok
                return retVal;
            }

            //update failed, thereore try to save
            retVal = save(time);
            return retVal;
        }

        /// <summary>
        /// Returns the deleted count, or 0 if the ID does not exist.
        /// </summary>
        public int delete(int id)
        {
            int NoOfRowsEffected = -1;
            try
            {
                string sql = string.Format("delete from {0} where ID ={1}", TABLE_NAME, id);
                OpenConnection();
                BeginTrans();
                NoOfRowsEffected = ExecuteTransactionNonQuery(sql);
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

            return NoOfRowsEffected;
        }

        /// <summary>
        /// Returns null when no row has the ID or when that row fails to map.
        /// </summary>
        public TeamworkTimePerEntry get(int id)
        {
            TeamworkTimePerEntry retVal = null;

            try
            {
                string query = string.Format("select * from TeamworkTimePerEntry where ID={0}", id);

                OpenConnection();
                DataTable table = GetDataTable(query);

                List<TeamworkTimePerEntry> entries = get(table);
                if (entries.Count > 0) retVal = entries[0];
            }
            catch { throw; }
            finally
            {
                CloseConnection();
            }
            return retVal;
        }

        /// <summary>
        /// Returns an empty list when the entry has no times; rows that fail to map are left out.
        /// </summary>
        public List<TeamworkTimePerEntry> get_entry_times(int entry_id)
        {
            List<TeamworkTimePerEntry> retVal = null;
            try
            {
                string query = string.Format("select * from {0} where Entry_ID={1}", TABLE_NAME, entry_id);

                OpenConnection();
                DataTable table = GetDataTable(query);

                retVal = get(table);
            }
            catch { throw; }
            finally
            {
                CloseConnection();
            }

            return retVal;
        }

        /// <summary>
        /// Same as get_entry_times, but filtered by Employee_ID.
        /// </summary>
        public List<TeamworkTimePerEntry> get_entry_times_employee(int employee_id)
        {
            List<TeamworkTimePerEntry> retVal = null;
            try
            {
                string query = string.Format("select * from {0} where Employee_ID={1}", TABLE_NAME, employee_id);

                OpenConnection();
                DataTable table = GetDataTable(query);

                retVal = get(table);
            }
            catch { throw; }
            finally
            {
                CloseConnection();
            }

            return retVal;
        }

        /// <summary>
        /// Returns the raw table without the row mapper, so no Bill_ID column is added here.
        /// </summary>
        public DataTable get_table()
        {
            DataTable dt = null;
            try
            {
                string query = "select * from " + TABLE_NAME;

                OpenConnection();
                dt = GetDataTable(query);
            }
            catch { throw; }
            finally
            {
                CloseConnection();
            }
            return dt;
        }

        /// <summary>
        /// ID is a COUNTER primary key assigned by the database; Period stores the timespan as text
        /// of up to 15 characters, and Work as text of up to 255.
        /// </summary>
        public void create_table()
        {
            string sql = "create table " + TABLE_NAME + " (ID COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,"
                                                        + "Entry_ID long,Employee_ID long,[Date] DATETIME NOT NULL,[Period] text(15),[Work] text(255),[Cleared] YESNO,[Bill_ID] long)";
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

        /// <summary>
        /// Calls create_table only when table_exist reports the table missing, so repeated calls
        /// leave an existing table alone.
        /// </summary>
        public void check_table()
        {
            try
            {
                bool exists = table_exist(TABLE_NAME);
                if (!exists)
                {
                    //hat das table noch nicht, deshalb anlegen
                    create_table();
                }
            }
            catch { throw; }
        }

        #region private methods
        /// <summary>
        /// Maps each row to a TeamworkTimePerEntry; a row whose casts or parses fail is reported
        /// through Handler.HandleException and skipped, so the list can be shorter than table.Rows.
        /// </summary>
        private List<TeamworkTimePerEntry> get(DataTable table)
        {
            List<TeamworkTimePerEntry> times = new List<TeamworkTimePerEntry>();
            try
            {
               
                // Must run before the loop, because reading Bill_ID throws for a table loaded
                // without that column.
                UpdateBillId(table);

                foreach (DataRow row in table.Rows)
                {
                    TeamworkTimePerEntry time = new TeamworkTimePerEntry();

                    try
                    {
                        time.ID = (int)row["ID"];
                        time.Entry_ID = (int)row["Entry_ID"];
                        time.Employee_ID = (int)row["Employee_ID"];
                        time.Date = (DateTime)row["Date"];
                        // Period comes back as text and must parse as a TimeSpan, for example
                        // 01:30:00.
                        time.Peroid = TimeSpan.Parse(row["Period"].DBNullStr());
                        time.Work = (string)row["Work"];
                        // Cleared is parsed from its text form, so it must read True or False, in
                        // any case.
                        time.Cleared = Boolean.Parse(row["Cleared"].DBNullStr());
                        time.Bill_ID = (int)row["Bill_ID"];
                    }
                    catch (Exception ex)
                    {
                        // time.ID holds whatever was assigned before the failure, so the message
                        // may not show the row's real ID.
                        string msg = string.Format("Fehler in table '{0}' mit der ID={1}", TABLE_NAME, time.ID);
                        Handler.HandleException(msg, ex, false);
                        continue;
                    }
                    times.Add(time);
                }
            }
            catch { throw; }
            return times;
        }

        /// <summary>
        /// Upgrades older tables: when the loaded DataTable lacks Bill_ID, one transaction adds the
        /// column to the stored table and fills it with -1.
        /// </summary>
        private void UpdateBillId(DataTable table)
        {
            //update er Datenbank
            if (!Utility.ColumnExistsInTable(table, "Bill_ID"))
            {
                try
                {
                    OpenConnection();
                    BeginTrans();

                    string sql = "ALTER TABLE " + TABLE_NAME + " ADD COLUMN [Bill_ID] long"; 
                    ExecuteTransactionNonQuery(sql);

                    sql = "update " + TABLE_NAME + " set [Bill_ID]=-1";
                    ExecuteTransactionNonQuery(sql);

                    CommitTrans();
                    // Only after the commit does the in-memory table get the same column, with
                    // default -1, so the mapping loop can read Bill_ID.
                    table.Columns.Add(new DataColumn("Bill_ID", typeof(int)) { DefaultValue = -1 });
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
        }

        /// <summary>
        /// result_flag chooses between returning the inserted row count and the value from
        /// InsertTransactionDataAndGetIdentity; check_table runs first, so the insert does not run
        /// against a missing table.
        /// </summary>
        private int save(TeamworkTimePerEntry time, bool result_flag)
        {
            int NoOfRowsEffected = -1;
            check_table();
            try
            {
                OpenConnection();

                // ID is left out of the column list so the database assigns it; Cleared is written
                // as the bool's text, True or False.
                string insertSql = string.Format("insert into {0} ([Employee_ID],[Entry_ID],[Date],[Period],[Work],[Cleared],[Bill_ID]) values ({1},{2},{3},'{4}','{5}',{6},{7})",
                                               TABLE_NAME, time.Employee_ID, time.Entry_ID,
                                               time.Date.ToSQLDateLong(), time.Peroid.to_timeSpan_string(), time.Work.CleanSql(),
                                               time.Cleared, time.Bill_ID);

                BeginTrans();
                if (result_flag)
                {
                    NoOfRowsEffected = InsertTransactionDataAndGetIdentity(insertSql);
                }
                else
                {
                    NoOfRowsEffected = ExecuteTransactionNonQuery(insertSql);
                }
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

            return NoOfRowsEffected;
        }
        #endregion
    }
}
