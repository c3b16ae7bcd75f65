/*
 * Reads and writes TeamworkEntry rows in an OLE DB database through the OleDbDataAccess base
 * class. Every write opens the connection, runs one SQL statement inside a transaction, commits,
 * rolls back and rethrows on failure, and closes the connection in a finally block. Saving creates
 * the table first if it does not exist yet. Deleting removes the entry's team assignments and
 * solutions before the entry row. Reading maps each row to a TeamworkEntry and fills in its
 * category, solutions and communities through the separate access classes, which use
 * CommonCode.FullPathDataSource rather than the path given to this object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.OleDb;

using WelleNex.BusinessLayer.Common;
using WelleNex.BusinessLayer.Access.Code;
using WelleNex.BusinessLayer.ExceptionHandler;

namespace WelleNex.BusinessLayer.Teamwork
{
    /// <summary>
    /// Zugriff auf TeamworkEntry
    /// </summary>
    public class TeamworkEntryAccess : OleDbDataAccess
    {
        /// <summary>
        /// Teabelle
        /// </summary>
        private const string TABLE_NAME = "TeamworkEntry";

        #region Construktor
        /// <summary>
        /// Konstruktor 
        /// </summary>
        /// <param name="db_path"></param>
        public TeamworkEntryAccess(string db_path)
        {
            // The connection string comes from the base class template filled in with db_path;
            // nothing is opened at this point.
            this.ConnString =
                String.Format(CONNECTION_STRING_TEMPLATE, db_path);
        }
        #endregion

        #region Save
        /// <summary>
        /// Speichert den Eintrag in die Datenbank
        /// </summary>
        /// <param name="entry">Eintrag</param>
        /// <returns>Ergenis</returns>
        public int save(TeamworkEntry entry)
        {
            // Returns the value of ExecuteTransactionNonQuery for the insert, not the new ID.
            return save(entry, false);
        }

        /// <summary>
        /// Speichert den Eintrag in die Datenbank und gibt die neue ID zurück
        /// </summary>
        /// <param name="entry">Eintrag</param>
        /// <returns>Ergenis</returns>
        public int save_get_identity(TeamworkEntry entry)
        {
            // Returns the value of InsertTransactionDataAndGetIdentity, which supplies the ID that
            // the COUNTER column generated for the new row.
            return save(entry, true);
        }
        #endregion

        #region Update
        /// <summary>
        /// Update 
        /// </summary>
        /// <param name="entry"></param>
        /// <returns></returns>
        public int update(TeamworkEntry entry)
        {
            // Returns the result of ExecuteTransactionNonQuery for the single UPDATE; when no row
            // has entry.ID, try_update_save relies on this being 0 or below.
            int res = -1;

            try
            {
                OpenConnection();

                // Name and Description go through CleanSql before being placed between quotes,
                // while the numeric fields and Urgent are formatted directly into the statement.
                string sql_update =
                  string.Format("update TeamworkEntry set Name='{0}',Description='{1}',Status={2},Category_ID={3},Urgent={4},Editor_ID={5} where ID={6}",
                  entry.Name.CleanSql(), entry.Description.CleanSql(), (int)entry.Status, entry.Category.ID, entry.Urgent, entry.Editor_ID, entry.ID);

                BeginTrans();
                res = ExecuteTransactionNonQuery(sql_update);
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

        #region Update update save
        /// <summary>
        /// Update 
        /// </summary>
        /// <param name="entry"></param>
        /// <returns></returns>
        public int try_update_save(TeamworkEntry entry)
        {
            int res = -1;

            // Versuchen Update ID = 0 = nicht gespeichert
            res = update(entry);

            // Any value above 0 means an existing row was updated; otherwise the entry is inserted
            // as a new row.
            if (res > 0)
                return res;

            // versuche zu schreiben
            res = save(entry);

            return res;
        }
        #endregion

        #region Delete
        /// <summary>
        /// Löscht den Eintrag samt Team Zuordnungen und Lösungen aus der Datenbank
        /// </summary>
        /// <param name="id">ID des Eintrags</param>
        /// <returns>reslut</returns>
        public int delete(int id)
        {
            int res = -1;

            #region Team Zuordnung Löschen
            // The team assignments, the solutions and the entry row are deleted in three separate
            // steps; if the last step fails, the assignments and solutions already deleted stay
            // deleted.
            TeamZuordnungAccess access = null;

            try
            {
                access = new TeamZuordnungAccess(CommonCode.FullPathDataSource);
                access.delete_from_entry(id);
            }
            catch
            {
                throw;
            }
            finally
            {
                access = null;
            }
            #endregion

            #region TeamworkSolution Löschen
            TeamworkSolutionAccess sol = null;

            try
            {
                sol = new TeamworkSolutionAccess(CommonCode.FullPathDataSource);
                sol.delete_from_entry(id);
            }
            catch
            {
                throw;
            }
            finally
            {
                sol = null;
            }
            #endregion

            try
            {

                // The returned count is 0 when no entry has this ID; the child deletes above run
                // either way.
                string sqlStatement = string.Format("delete from {0} where ID ={1}", TABLE_NAME, id);
                OpenConnection();

                BeginTrans();
                res = ExecuteTransactionNonQuery(sqlStatement);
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

        #region Get One
        /// <summary>
        /// Gibt den Eintrag mit der ID zurück
        /// </summary>
        /// <param name="id">ID des Eintrags</param>
        /// <returns>Ergenis</returns>
        public TeamworkEntry get(int id)
        {
            TeamworkEntry result = null;

            try
            {
                string sqlStatement =
        string.Format("select * from TeamworkEntry where ID={0}", id);

                OpenConnection();

                DataTable table = GetDataTable(sqlStatement);

                List<TeamworkEntry> coll = get(table);

                // Returns null when no row has the ID, and also when that single row fails to map
                // and is skipped by get(DataTable).
                if (coll.Count > 0)
                    result = coll[0];
            }
            catch
            {
                throw;
            }
            finally
            {
                CloseConnection();
            }

            return result;
        }
        #endregion

        #region Get
        /// <summary>
        /// Gibt alle Einträge zurück
        /// </summary>
        /// <returns>Ergenis</returns>
        public List<TeamworkEntry> get()
        {
            List<TeamworkEntry> result_list = null;

            try
            {
                string sqlStatement = "select * from TeamworkEntry";
                OpenConnection();

                DataTable table = GetDataTable(sqlStatement);

                // An empty table gives an empty list, not null.
                result_list = get(table);
            }
            catch
            {
                throw;
            }
            finally
            {
                CloseConnection();
            }

            return result_list;
        }
        #endregion

        #region Get Table
        /// <summary>
        /// Gibt alle Einträge als Tabelle zurück
        /// </summary>
        /// <returns>Ergenis</returns>
        public DataTable get_table()
        {
            DataTable table = null;

            try
            {
                string sqlStatement = "select * from TeamworkEntry";
                OpenConnection();
                // Returns the raw rows without loading category, solutions or communities.
                table = GetDataTable(sqlStatement);
            }
            catch
            {
                throw;
            }
            finally
            {
                CloseConnection();
            }

            return table;
        }
        #endregion

        #region Create Table
        public void create_table()
        {
            // ID is an auto-increment COUNTER, and Urgent and Created have defaults (false and
            // NOW()), which is why the INSERT in save lists neither ID nor Created. In Access,
            // long maps to a 32-bit integer, which matches the (int) reads in get(DataTable).
            string sqlStatement = @"create table TeamworkEntry " +
                 "(ID COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,Name text(255),Description memo," +
                 "Status long,Category_ID long, Urgent BIT DEFAULT FALSE, Editor_ID long,Created DATETIME NOT NULL DEFAULT NOW())";

            try
            {
                OpenConnection();

                BeginTrans();
                ExecuteTransactionNonQuery(sqlStatement);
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

        #region Check Table
        /// <summary>
        /// Calling this again does nothing once the table exists.
        /// </summary>
        public void check_table()
        {
          
            try
            {
                // existiert die Tabelle in die Datenbank?
                bool table_exist = this.table_exist(TABLE_NAME);

                // falls nicht neue Tablle hinzufügen
                if (!table_exist)
                {
                    create_table();
                }
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region Private Save
        /// <summary>
        /// Speichert den Eintrag in die Datenbank
        /// </summary>
        /// <param name="entry">Eintrag</param>
        /// <param name="result_flag">true = neue ID zurückgeben</param>
        /// <returns>Ergenis</returns>
        private int save(TeamworkEntry entry, bool result_flag)
        {
            int res = -1;

            try
            {
                // existiert die Tabelle in die Datenbank?
                bool table_exist = this.table_exist(TABLE_NAME);

                // falls nicht neue Tablle hinzufügen
                if (!table_exist)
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

                string sql_insert =
                  string.Format("insert into TeamworkEntry (Name,Description,Status,Category_ID,Urgent,Editor_ID) values ('{0}','{1}',{2},{3},{4},{5});",
                  entry.Name.CleanSql(), entry.Description.CleanSql(), (int)entry.Status, entry.Category.ID, entry.Urgent, entry.Editor_ID);

                BeginTrans();

                // result_flag selects the return value: true gives the generated ID, false gives
                // the insert's result.
                if (result_flag)
                {
                    res = InsertTransactionDataAndGetIdentity(sql_insert);
                }
                else
                {
                    res = ExecuteTransactionNonQuery(sql_insert);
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

            return res;
        }
        #endregion

        #region Get Function
        /// <summary>
        /// Macht aus der gelesenenen Daten Objekten
        /// </summary>
        /// <param name="table">Datatable</param>
        /// <returns></returns>
        private List<TeamworkEntry> get(DataTable table)
        {
            List<TeamworkEntry> result_list = new List<TeamworkEntry>();

            try
            {
                // A second catch around the whole loop rethrows, so only errors inside a single
                // row are handled and skipped.
                foreach (DataRow row in table.Rows)
                {
                    TeamworkEntry entry = new TeamworkEntry();

                    try
                    {
                        entry.ID = (int)row["ID"];
                        entry.Name = (string)row["Name"];
                        // A DBNull value, such as an empty Name or Description, fails this cast,
                        // which sends the row to the catch below.
                        entry.Description = (string)row["Description"];
                        entry.Status = (StatusFlag)row["Status"];
                        entry.Urgent = (bool)row["Urgent"];
                        entry.Editor_ID = (int)row["Editor_ID"];
                        entry.Created = (DateTime)row["Created"];

                        int category_id = (int)row["Category_ID"];

                        #region Category holen
                        TeamworkCategoryAccess access = null;

                        try
                        {
                            access = new TeamworkCategoryAccess(CommonCode.FullPathDataSource);
                            // Each row triggers three more lookups (category, solutions and team
                            // assignments), so reading n rows makes 3n extra calls.
                            entry.Category = access.get(category_id);
                        }
                        finally
                        {
                            access = null;
                        }
                        #endregion

                        #region Team Solutions
                        TeamworkSolutionAccess sol = null;

                        try
                        {
                           sol = new TeamworkSolutionAccess(CommonCode.FullPathDataSource);
                           entry.Solutions = sol.get_entry_solutions(entry.ID);
                        }
                        finally
                        {
                            sol = null;
                        }
                        #endregion 
                        
                        #region Team Rechte
                        TeamZuordnungAccess zuordnung = null;

                        try
                        {
                            zuordnung = new TeamZuordnungAccess(CommonCode.FullPathDataSource);
                            entry.Communitys = zuordnung.get(entry.ID);
                        }
                        finally
                        {
                            zuordnung = null;
                        }
                        #endregion
                    }
                    catch (Exception ex)
                    {
                        // The message names the table and the entry.ID value set so far, because
                        // the ID cast may itself be the step that failed.
                        string message =
                            string.Format("Fehler in table '{0}' mit der ID={1}", TABLE_NAME, entry.ID);

                        Handler.HandleException(message, ex, false);
                        // The failing row is reported to the handler and left out, and mapping
                        // continues with the next row.
                        continue;
                    }

                    result_list.Add(entry);
                }
            }
            catch { throw;}

            return result_list;
        }
        #endregion
    }
}
