/*
 * Reads and writes TeamworkCategory rows (ID, Name, Index, Icon_ID) in an OLE DB database whose
 * connection string is built from a file path with the inherited template. Each write opens a
 * connection, runs its single statement inside a transaction and commits; on any exception it
 * rolls back and rethrows. Every method closes the connection in finally. Inserting first makes
 * sure the table exists and creates it with an autonumber key if it does not. Reads turn DataTable
 * rows into objects through the private get(DataTable), which reports and skips rows that fail to
 * map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.OleDb;
using WelleNex.BusinessLayer.Common;
using WelleNex.BusinessLayer.ExceptionHandler;
using WelleNex.BusinessLayer.Access.Code;

namespace WelleNex.BusinessLayer.Teamwork
{
    public class TeamworkCategoryAccess : OleDbDataAccess
    {
        private const string TABLE_NAME = "TeamworkCategory";
        /// <summary>
        /// The path fills CONNECTION_STRING_TEMPLATE from the base class, so it must be the
        /// database file the template expects.
        /// </summary>
        public TeamworkCategoryAccess(string db_path)
        {
            ConnString = String.Format(CONNECTION_STRING_TEMPLATE, db_path);
        }

        /// <summary>
        /// Returns the number of rows inserted, not the new ID; use save_get_identity for the ID.
        /// </summary>
        public int save(TeamworkCategory category)
        {
            return save(category, false);
        }

        public int save_get_identity(TeamworkCategory category)
        {
            return save(category, true);
        }

        /// <summary>
        /// Name goes through CleanSql and is quoted. Index is bracketed because it is a reserved
        /// word in Access SQL. The result is the number of rows changed, so 0 means no row has
        /// category.ID.
        /// </summary>
        public int update(TeamworkCategory category)
        {
            int n = -1;
            try
            {
                OpenConnection();
                var query =
                    String.Format("update TeamworkCategory set Name='{0}',[Index]={1},Icon_ID={2} where ID={3}",
                        Extensions.CleanSql(category.Name),
                        category.Index,
                        (int)category.Icon,
                        category.ID);
                BeginTrans();
                n = ExecuteTransactionNonQuery(query);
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
            return n;
        }


        /// <summary>
        /// Updates first and inserts only when no row was changed. An inserted row gets a new
        /// autonumber ID, not category.ID, so the object's ID may differ from the stored row's.
        /// </summary>
        public int try_update_save(TeamworkCategory category)
        {
            int n = -1;
            // first try update
            n = update(category);
            if (n > 0)
            {
                // update succeeded so return
                return n;
            }
            else
            {
                // update failed so try to save
                n = save(category);
                return n;
            }
        }

        /// <summary>
        /// Returns the number of rows removed, 0 when the ID does not exist.
        /// </summary>
        public int delete(int id)
        {
            int n = -1;
            try
            {
                string query = string.Format("delete from {0} where ID ={1}", TABLE_NAME, id);
                OpenConnection();
                BeginTrans();
                n = ExecuteTransactionNonQuery(query);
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
            return n;
        }

        public TeamworkCategory get(int id)
        {
            TeamworkCategory category = null;
            try
            {
                var query = string.Format("select * from TeamworkCategory where ID={0}", id);
                OpenConnection();
                DataTable table = GetDataTable(query);
                List<TeamworkCategory> list = get(table);
                // When nothing matches, a new empty TeamworkCategory is returned instead of null,
                // so callers cannot test for null to detect a missing ID. A row that failed to map
                // also ends up here.
                category = list.Count > 0 ? list[0] : new TeamworkCategory();
            }
            catch
            {
                throw;
            }
            finally
            {
                CloseConnection();
            }
            return category;
        }

        /// <summary>
        /// Rows that fail to map are left out of the list.
        /// </summary>
        public List<TeamworkCategory> get()
        {
            List<TeamworkCategory> categories = null;
            try
            {
                const string query = "select * from TeamworkCategory";
                OpenConnection();
                DataTable table = GetDataTable(query);
                categories = get(table);
            }
            catch
            {
                throw;
            }
            finally
            {
                CloseConnection();
            }
            return categories;
        }

        /// <summary>
        /// Returns the raw rows with no mapping or row skipping.
        /// </summary>
        public DataTable get_table()
        {
            DataTable tab = null;
            try
            {
                const string query = "select * from TeamworkCategory";
                OpenConnection();
                tab = GetDataTable(query);
            }
            catch
            {
                throw;
            }
            finally
            {
                CloseConnection();
            }
            return tab;
        }

        public void create_table()
        {
            // COUNTER makes ID an autonumber primary key. Access long is a 32-bit integer, which
            // matches the (int) casts in get(DataTable).
            const string sql = @"create table TeamworkCategory (" +
                                    "ID COUNTER CONSTRAINT PrimaryKey PRIMARY KEY," +
                                    "Name text(255)," +
                                    "[Index] long," +
                                    "Icon_ID long)";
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
        /// Creates the table only when table_exist reports it missing; calling it more than once is
        /// harmless.
        /// </summary>
        public void check_table()
        {
            try
            {
                bool exists = table_exist(TABLE_NAME);
                if (!exists)
                {
                    create_table();
                }
            }
            catch
            {
                throw;
            }
        }

        private int save(TeamworkCategory category, bool result_flag)
        {
            int n = -1;
            
            
            try
            {
                // The existence check runs before this method opens its connection, so the table
                // is in place before the insert.
                bool exists = table_exist(TABLE_NAME);
                if (!exists)
                {
                    create_table();
                }
            }
            catch
            {
                throw;
            }

            try
            {
                OpenConnection();
                string query = string.Format(
                    "insert into TeamworkCategory (Name,[Index],Icon_ID) values ('{0}',{1},{2})",
                    Extensions.CleanSql(category.Name),
                    category.Index,
                    (int)category.Icon);
                BeginTrans();
                // result_flag picks between returning the new identity and returning the
                // affected-row count.
                if (result_flag)
                {
                    n = InsertTransactionDataAndGetIdentity(query);
                }
                else
                {
                    n = ExecuteTransactionNonQuery(query);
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
            return n;
        }

        /// <summary>
        /// Each row is mapped inside its own try. A row with, say, a NULL Name fails on the string
        /// cast after ID is already set, so the reported message shows its real ID; the row is then
        /// skipped and the loop goes on.
        /// </summary>
        private List<TeamworkCategory> get(DataTable table)
        {
            var categories = new List<TeamworkCategory>();
            try
            {
                foreach (DataRow row in table.Rows)
                {
                    var category = new TeamworkCategory();
                    try
                    {
                        category.ID = (int)row["ID"];
                        category.Index = (int)row["Index"];
                        category.Name = (string)row["Name"];
                        category.Icon = (TeamworkIcon)row["Icon_ID"];
                    }
                    catch (Exception exp)
                    {
                        // category.ID holds whatever was read before the failure, or its default
                        // if the ID cast itself threw.
                        var error = String.Format("Fehler in table '{0}' mit der ID={1}", TABLE_NAME, category.ID);
                        Handler.HandleException(error, exp, false);
                        continue;
                    }

                    categories.Add(category);
                }
            }
            catch
            {
                throw;
            }

            return categories;
        }
    }
}
