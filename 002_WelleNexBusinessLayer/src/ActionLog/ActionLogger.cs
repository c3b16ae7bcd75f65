/*
 * Records and reads links between documents in an ActionLog table: each row says a task led from
 * one document (type and ID) to another at a given time. Each public method builds SQL text with
 * string.Format, opens the inherited LowDA connection, runs the statement and closes the
 * connection in finally. The catch blocks pass errors to Handler.HandleException and do not
 * rethrow, so after that call returns the caller gets null, a partial or empty list, or false. The
 * list queries share the private Get(string) row mapper. Verfolge walks links backwards
 * recursively and collects them in Result, which lives as long as the instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelleNex.BusinessLayer.Common;
using WelleNex.BusinessLayer.ExceptionHandler;

namespace WelleNex.BusinessLayer.ActionLog
{
    public class ActionLogger : BaseManager
    {
        #region child classes

        /// <summary>
        /// Stored as its int value in the Task column, so reordering or inserting members changes
        /// the meaning of rows already written.
        /// </summary>
        public enum Task
        {
            None,
            Print,
            Copy,
            Buchung,
        }

        /// <summary>
        /// Stored as its int value in the FromTyp and ToTyp columns, so member order must stay
        /// stable for existing rows to read back correctly.
        /// </summary>
        public enum DocumentTyp
        {
            None,
            Invoice,
            Offer,
            Contract,
            DeliveryNote,
            CreditNote,
            Order,
            Wareneingang,
            Mahnung
        }
        #endregion

        #region member

        /// <summary>
        /// Filled only by Verfolge and never cleared here, so later calls add to earlier results
        /// and skip IDs already collected.
        /// </summary>
        private readonly List<ActionLog> _result = new List<ActionLog>();

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ActionLogger"/> class.
        /// </summary>
        /// <param name="dbPath">The db path.</param>
        public ActionLogger(string dbPath)
            : base(dbPath)
        {
        }

        #endregion

        #region properties

        public List<ActionLog> Result
        {
            get { return _result; }
        }
        #endregion

        #region methods

        /// <summary>
        /// fromID and toID are placed into the SQL in their default text form, and actionTime is
        /// written through the ToSQLDateLong extension.
        /// </summary>
        public void Log(Task task, DocumentTyp fromTyp, object fromID, DocumentTyp toTyp, object toID, DateTime actionTime)
        {
            try
            {
                const string query = "insert into ActionLog "
                                         + "(Task,FromTyp,FromID,ToTyp,ToID,ActionTime) values "
                                         + "({0},{1},{2},{3},{4},{5})";
                // Enums are cast to int so the values match the int-to-enum casts in the Get
                // methods.
                string sql = string.Format(query, (int)task, (int)fromTyp, fromID, (int)toTyp, toID, actionTime.ToSQLDateLong());

                LowDA.OpenConnection();
                LowDA.ExecuteNonQuery(sql);
            }
            catch (Exception exp)
            {
                Handler.HandleException("Exception in ActionLogger.Log(" +
                                        "Task task, DocumentTyp fromTyp, object fromID, " +
                                        "DocumentTyp toTyp, object toID, DateTime actionTime" +
                                        ")", exp, false);
            }
            finally
            {
                LowDA.CloseConnection();
            }
        }

        /// <summary>
        /// Returns null when no row has the ID or when the query fails.
        /// </summary>
        public ActionLog Get(int id)
        {
            ActionLog actionLog = null;
            string query = string.Format("select * from ActionLog where id={0}", id);
            try
            {
                LowDA.OpenConnection();
                System.Data.DataTable tab = LowDA.GetDataTable(query);
                if (tab.Rows.Count > 0)
                {
                    System.Data.DataRow row = tab.Rows[0];
                    // The object is created before the casts, so a cast failure on a later column
                    // returns a partly filled entry rather than null.
                    actionLog = new ActionLog();
                    actionLog.ID = (int)row["ID"];
                    actionLog.Task = (Task)row["Task"];
                    actionLog.FromTyp = (DocumentTyp)row["FromTyp"];
                    actionLog.FromID = (int)row["FromID"];
                    actionLog.ToTyp = (DocumentTyp)row["ToTyp"];
                    actionLog.ToID = (int)row["ToID"];
                    actionLog.ActionTime = (DateTime)row["ActionTime"];
                }
            }
            catch (Exception exp)
            {
                Handler.HandleException("Exception in ActionLogger.Get(int)", exp, false);
            }
            finally
            {
                LowDA.CloseConnection();
            }
            return actionLog;
        }

        public List<ActionLog> GetFrom(DocumentTyp document, int fromID)
        {
            string query = string.Format("select * from ActionLog where FromTyp={0} AND FromID={1}", (int)document, fromID);
            return Get(query);
        }
        
        /// <summary>
        /// Finds entries whose target is the given document, which is what Verfolge needs to step
        /// back to a document's sources.
        /// </summary>
        public List<ActionLog> GetTo(DocumentTyp document, int toID)
        {
            string query = string.Format("select * from ActionLog where ToTyp={0} AND ToID={1}", (int)document, toID);
            return Get(query);
        }

        /// <summary>
        /// Follows links backwards from log's source document, adding each entry found to Result
        /// and recursing on it. Example: with A = Offer 5 to Order 7 and B = Order 7 to Invoice 9,
        /// Verfolge(B) calls GetTo(Order, 7), adds A, then looks for entries ending at Offer 5. The
        /// starting entry itself is not added.
        /// </summary>
        public void Verfolge(ActionLog log)
        {
            List<ActionLog> found = GetTo(log.FromTyp, log.FromID);
            for (int i = 0; i < found.Count; i++)
            {
                ActionLog current = found[i];
                // The ID check stops a cycle of links from recursing forever and keeps duplicates
                // out of Result.
                if (!Result.Any(l => l.ID == current.ID))
                {
                    Result.Add(current);
                    Verfolge(current);
                }
            }
        }

        public List<ActionLog> Get()
        {
            const string query = "select * from ActionLog";
            return Get(query);
        }

        /// <summary>
        /// Matches entries where the document is either source or target; placeholder {0} is the ID
        /// and {1} the type, each used twice.
        /// </summary>
        public List<ActionLog> Get(DocumentTyp document, int documentID)
        {
            const string query = "select * from ActionLog "
                                       + "where (ToID={0} AND ToTyp={1}) "
                                       + "OR (FromID={0} AND FromTyp={1})";
            string sql = string.Format(query, documentID, (int)document);
            return Get(sql);
        }

        /// <summary>
        /// If a row fails a cast, the loop stops and the returned list holds only the rows mapped
        /// before it.
        /// </summary>
        private List<ActionLog> Get(string query)
        {
            var list = new List<ActionLog>();
            try
            {
                LowDA.OpenConnection();
                System.Data.DataTable table = LowDA.GetDataTable(query);
                foreach (System.Data.DataRow row in table.Rows)
                {
                    var actionLog = new ActionLog();
                    actionLog.ID = (int)row["ID"];
                    actionLog.Task = (Task)row["Task"];
                    actionLog.FromTyp = (DocumentTyp)row["FromTyp"];
                    actionLog.FromID = (int)row["FromID"];
                    actionLog.ToTyp = (DocumentTyp)row["ToTyp"];
                    actionLog.ToID = (int)row["ToID"];
                    actionLog.ActionTime = (DateTime)row["ActionTime"];
                    list.Add(actionLog);
                }
            }
            catch (Exception exp)
            {
                Handler.HandleException("Exception in ActionLogger.Get(string query)", exp, false);
            }
            finally
            {
                LowDA.CloseConnection();
            }
            return list;
        }

        /// <summary>
        /// Removes every entry in the table.
        /// </summary>
        public void Clear()
        {
            const string query = "delete from ActionLog";
            try
            {
                LowDA.OpenConnection();
                LowDA.ExecuteNonQuery(query);
            }
            catch (Exception exp)
            {
                Handler.HandleException("Exception in Clear()", exp, false);
            }
            finally
            {
                LowDA.CloseConnection();
            }
        }

        /// <summary>
        /// Returns true whenever the statement ran without an exception, even if no row had that
        /// ID.
        /// </summary>
        public bool Delete(int id)
        {
            string query = string.Format("delete from ActionLog where id={0}", id);
            try
            {
                LowDA.OpenConnection();
                LowDA.ExecuteNonQuery(query);
                return true;
            }
            catch (Exception exp)
            {
                Handler.HandleException("Exception in ActionLogger.Delete(int id)", exp, false);
                return false;
            }
            finally
            {
                LowDA.CloseConnection();
            }
        }

        /// <summary>
        /// Deletes every entry that has the document as source or target, one row at a time, and
        /// returns how many of those deletes reported success. Get and each Delete(int) open and
        /// close their own connections.
        /// </summary>
        public int Delete(DocumentTyp typ, int document_id)
        {
            List<ActionLog> list = null;
            int n = 0;
            try
            {
                list = Get(typ, document_id);
                foreach (ActionLog item in list)
                {
                    bool done = Delete(item.ID);
                    if(done)
                        n++;
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                list = null;
            }
            return n;
        }
        #endregion
    }
}
