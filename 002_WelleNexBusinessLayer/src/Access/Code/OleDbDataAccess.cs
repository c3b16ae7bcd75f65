/*
 * Runs raw SQL strings against a Jet database over OleDb and returns scalars, DataSets,
 * DataTables, readers, affected-row counts or new identity values. Every query method builds its
 * command on the shared Conn field, so OpenConnection must run first and CloseConnection ends the
 * session. BeginTrans starts a transaction on that same connection and prepares the shared
 * CmdTrans command. The transactional methods only swap CmdTrans's CommandText, so they need
 * BeginTrans beforehand and CommitTrans or Rollback afterwards. Errors are mostly rethrown as
 * GenericDalException carrying the message and the query text, while table_exist works on a
 * connection of its own.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Linq;

namespace WelleNex.BusinessLayer.Access.Code
{
    public class OleDbDataAccess
    {
        /// <summary>
        /// The {0} placeholder takes the database file path through string.Format, as the
        /// WareneingangDal constructor does.
        /// </summary>
        public const string CONNECTION_STRING_TEMPLATE = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Persist Security Info=False";
        private string _connectionString = string.Empty;
        /// <summary>
        /// Created by BeginTrans and bound to Trans; each transactional method reuses this one
        /// command and only replaces its CommandText.
        /// </summary>
        private OleDbCommand CmdTrans;
        /// <summary>
        /// Null until OpenConnection runs, and replaced by a new object on each call to it.
        /// </summary>
        private OleDbConnection Conn;
        private string _errorString = string.Empty;
        private string _tableName = string.Empty;
        private OleDbTransaction Trans;
        public OleDbDataAccess()
        {
        }

        public OleDbDataAccess(string connectionString)
        {
            _connectionString = connectionString;
        }

        public string ConnString
        {
            get
            {
                return _connectionString;
            }
            set
            {
                _connectionString = value;
            }
        }

        public string ErrorString
        {
            get
            {
                return _errorString;
            }
            set
            {
                _errorString = value;
            }
        }

        public string TableName
        {
            get
            {
                return _tableName;
            }
            set
            {
                _tableName = value;
            }
        }

        /// <summary>
        /// ExecuteScalar yields the first column of the first row, or null when no row comes back;
        /// ErrorString is cleared first so an old message does not outlive a successful call.
        /// </summary>
        public object GetSingleResult(string Query)
        {
            _errorString = string.Empty;
            try
            {
                var Commando = new OleDbCommand(Query, Conn);
                return Commando.ExecuteScalar();
            }
            catch (Exception ex)
            {
                _errorString = ex.Message;
                throw new GenericDalException(ex.Message, Query);
            }
        }

        public DataSet GetDataSet(string Query)
        {
            _errorString = string.Empty;
            var ds = new DataSet();
            try
            {
                var adapter = new OleDbDataAdapter(Query, Conn);
                adapter.Fill(ds);
            }
            catch (Exception ex)
            {
                _errorString = ex.Message;
                throw new GenericDalException(ex.Message, Query);
            }
            return ds;
        }

        /// <summary>
        /// Goes through GetDataSet and returns its first table; a failure there is already a
        /// GenericDalException and is wrapped once more here with the same message and query.
        /// </summary>
        public DataTable GetDataTable(string Query)
        {
            _errorString = string.Empty;
            
                try
                {
                    DataSet ds = GetDataSet(Query);
                    return ds.Tables[0];
                }
                catch (Exception ex)
                {
                    _errorString = ex.Message;
                    throw new GenericDalException(ex.Message, Query);
                }
           
        }

        /// <summary>
        /// The reader is returned open on the shared connection, and closing it is left to the
        /// caller.
        /// </summary>
        public OleDbDataReader GetDataReader(string Query)
        {
            OleDbDataReader dr = null;
            
                try
                {
                    var cmd = new OleDbCommand(Query, Conn);
                    dr = cmd.ExecuteReader();
                }
                catch (Exception ex)
                {
                    throw new GenericDalException(ex.Message, Query);
                }
                return dr;
            
        }

        public OleDbDataReader GetDataReaderSingleResult(string Query)
        {
            OleDbDataReader dr = null;
            try
            {
                var cmd = new OleDbCommand(Query, Conn);
                dr = cmd.ExecuteReader(CommandBehavior.SingleResult);
            }
            catch (Exception ex)
            {
                throw new GenericDalException(ex.Message, Query);
            }
            return dr;
        }

        /// <summary>
        /// The reader is advanced once before it is returned, so the caller finds it already on the
        /// first row; the result of Read is dropped, so the return value alone does not tell
        /// whether a row was found.
        /// </summary>
        public OleDbDataReader GetDataReaderSingleRowReaded(string Query)
        {
            OleDbDataReader dr = null;
            try
            {
                var cmd = new OleDbCommand(Query, Conn);
                dr = cmd.ExecuteReader(CommandBehavior.SingleRow);
                dr.Read();
            }
            catch (Exception ex)
            {
                throw new GenericDalException(ex.Message, Query);
            }
            return dr;
        }

        public int InsertDataAndGetIdentity(string Query)
        {
                try
                {
                    
                    var Command = new OleDbCommand(Query, Conn);
                    int rowsAffected = Command.ExecuteNonQuery();
                    if (rowsAffected < 1)
                        throw new GenericDalException( "Einfügen der Zeile gescheitert.",Query);

                    Command.CommandText = "select @@identity";
                    // The unboxing cast needs an Int32; any other type throws
                    // InvalidCastException, which the catch turns into a GenericDalException.
                    return (int)Command.ExecuteScalar();
                }
                catch (Exception ex)
                {
                    
                    throw new GenericDalException(ex.Message, Query);
                }
            
        }

        public int ExecuteNonQuery(string Query)
        {
            int iNum = 0;
            try
            {
                var cmd = new OleDbCommand(Query, Conn);
                iNum = cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new GenericDalException(ex.Message, Query);
            }
            return iNum;
        }

        /// <summary>
        /// Needs BeginTrans on an open connection, because CmdTrans is null until then and using it
        /// throws, which the catch wraps.
        /// </summary>
        public int ExecuteTransactionNonQuery(string Query)
        {
            int iNum = 0;

            try
            {
                CmdTrans.CommandText = Query;
                iNum = CmdTrans.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new GenericDalException(ex.Message, Query);
            }
            return iNum;
        }

        /// <summary>
        /// Both statements run through CmdTrans, so the identity is read inside the same
        /// uncommitted transaction.
        /// </summary>
        public int InsertTransactionDataAndGetIdentity(string Query)
        {
            try
            {
               
                CmdTrans.CommandText = Query;
                int rowsAffected = CmdTrans.ExecuteNonQuery();
                if (rowsAffected < 1)
                    throw new GenericDalException( "Einfügen der Zeile gescheitert.",Query);

                CmdTrans.CommandText = "select @@identity";
                return (int)CmdTrans.ExecuteScalar();
            }
            catch (Exception ex)
            {
                throw new GenericDalException(ex.Message, Query);
            }
        }

        /// <summary>
        /// Exceptions from either branch are already GenericDalException and are wrapped a second
        /// time here.
        /// </summary>
        public int ExecuteQuery(string Query, bool TransactionMode)
        {
            int iNum = 0;
            try
            {
                if (TransactionMode)
                    iNum = ExecuteTransactionNonQuery(Query);
                else
                    iNum = ExecuteNonQuery(Query);
            }
            catch (Exception ex)
            {
                throw new GenericDalException(ex.Message, Query);
            }
            return iNum;
        }

        /// <summary>
        /// Builds a new connection from the current ConnString on every call and stores it in Conn;
        /// success returns an empty string, since a failed Open throws GenericDalException instead
        /// of returning its message.
        /// </summary>
        public string OpenConnection()
        {
            string ErrorMessage = string.Empty;
            Conn = new OleDbConnection(_connectionString);
            try
            {
                Conn.Open();
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
                throw new GenericDalException(ex.Message);
            }
            return ErrorMessage;
        }

        /// <summary>
        /// Does nothing when Conn is null; otherwise closes the connection if it is not already
        /// closed and disposes it, leaving the disposed object in Conn until the next
        /// OpenConnection replaces it.
        /// </summary>
        public void CloseConnection()
        {
            if (Conn != null)
            {
                if (Conn.State != ConnectionState.Closed)
                    Conn.Close();
                Conn.Dispose();
            }
        }

        /// <summary>
        /// With no connection opened it does nothing, and Trans and CmdTrans keep their previous
        /// values.
        /// </summary>
        public void BeginTrans()
        {
            if (Conn != null)
            {
                Trans = Conn.BeginTransaction();
                CmdTrans = Conn.CreateCommand();
                CmdTrans.Transaction = Trans;
            }
        }

        /// <summary>
        /// Does nothing when no transaction was ever begun; Trans is not cleared after the commit.
        /// </summary>
        public void CommitTrans()
        {
            if (Trans != null)
                Trans.Commit();
        }

        public void Rollback()
        {
            if (Trans != null)
                Trans.Rollback();
        }

        public int UpdateData(string Query)
        {
            int iRow = 0;
            try
            {
                var myCmd = new OleDbCommand(Query, Conn);
                iRow = myCmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new GenericDalException(ex.Message, Query);
            }
            return iRow;
        }

        public int UpdateDataGetID(string Query)
        {
            int iRow = 0;
            
            try
            {
                var Command = new OleDbCommand(Query, Conn);
                iRow = Command.ExecuteNonQuery();
                if (iRow < 1)
                    throw new GenericDalException( "Einfügen der Zeile gescheitert.",Query);

                Command.CommandText = "select @@identity";
                return (int)Command.ExecuteScalar();
            }
            catch (Exception ex)
            {
                throw new GenericDalException(ex.Message, Query);
            }
        }

        /// <summary>
        /// Unlike ExecuteTransactionNonQuery it also records the message in ErrorString before
        /// wrapping.
        /// </summary>
        public int InsertTransactionData(string Query)
        {
            int iRow = 0;
            try
            {
                CmdTrans.CommandText = Query;
                iRow = CmdTrans.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                ErrorString = ex.Message;
                throw new GenericDalException(ex.Message, Query);
            }
            return iRow;
        }

        /// <summary>
        /// Opens a separate connection from ConnString, so it works without OpenConnection and
        /// leaves Conn untouched. The restriction array filters the schema rows to type TABLE,
        /// leaving out views and system tables, and the name match is exact and case-sensitive. The
        /// finally block closes that connection whether the lookup returns or throws.
        /// </summary>
        public bool table_exist(string tablename)
        {
            OleDbConnection conn = null;
            try
            {
                conn = new OleDbConnection(_connectionString);
                conn.Open();
                DataTable dt = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });

                DataRow dr= dt.Rows.Cast<DataRow>().Where(r => r["TABLE_NAME"].ToString() == tablename).FirstOrDefault();
                if (dr != null)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                    conn.Dispose();
                    conn = null;
                }
            }
        }
    }
}
