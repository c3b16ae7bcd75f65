/*
 * Runs SQL given as text, plus a few fixed queries, against one OleDb data source through a single
 * OleDbDataAccess object kept for the manager's lifetime. Each public method delegates to a
 * private worker and wraps any failure in a plain Exception with the same message, keeping the
 * original as the inner exception. Every worker opens the shared connection, does its work and
 * closes it in a finally block, so no connection stays open between calls. The two list writers
 * replace rather than append: in one transaction they delete the old rows and insert the new
 * values, and on the first error they roll everything back.
 */
#region using

using System;
using System.Data;

using WelleNex.BusinessLayer.Access.Code;

using System.Collections;
using WelleNex.BusinessLayer.Common;
using WelleNex.BusinessLayer.Teamwork;

#endregion

namespace WelleNex.BusinessLayer.Generic
{
    public class GenericManager
    {
        /// <summary>
        /// Shared by every method; each one opens it at the start and closes it in finally, so
        /// calls affect one another only through the database.
        /// </summary>
        private readonly OleDbDataAccess LowDA;

        public GenericManager(string connectionString)
        {
            LowDA = new OleDbDataAccess(connectionString);
        }

        /// <summary>
        /// Callers that catch specific types such as ArgumentNullException find them only as
        /// InnerException, because the catch replaces every error with a plain Exception.
        /// </summary>
        public object GetSingleResult(string SQLQuery)
        {
            try
            {
                return GetObjectValue(SQLQuery);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        public int ExecuteDirectQuery(string QueryString)
        {
            try
            {
                return ExecuteQuery(QueryString);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }


        public DataTable GetGenericData(string SQLQuery)
        {
            try
            {
                return GenericData(SQLQuery);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }



        /// <summary>
        /// Replaces the whole Employees table with the given names; returns the number of rows
        /// inserted, or 0 for a null array.
        /// </summary>
        public int InsertDirectDeployeeCollectionString(string[] Values)
        {
            try
            {
                return InsertEmployeeCollectionString(Values);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Replaces the Lists rows of one section with the given values and returns how many rows
        /// were inserted.
        /// </summary>
        public int InsertDirectCollectionString(string sectionName, string[] Values)
        {
            try
            {
                return InsertCollectionString(sectionName, Values);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Returns a Hashtable with up to three counters, keyed OffenePosten, Mahnungen and
        /// RechnungsWiederholung; a key is left out when its query yields null or DBNull.
        /// </summary>
        public Hashtable GetTaskInfo()
        {
            try
            {
                return SelectTaskInfo();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        private Hashtable SelectTaskInfo() 
        {
            Hashtable res = new Hashtable();
            object scalarResult = null;
            
            try
            {
                // One connection serves all three counting queries and is closed once in finally.
                LowDA.OpenConnection();
                int i = 0;
                
                //Offene Posten
                string sql = "SELECT count(Invoices.ID) FROM Invoices, InRptHeads" +
                             " WHERE InRptHeads.REID = Invoices.ID AND Invoices.Stat = '0'";
                // Counts invoices that have a row in InRptHeads and Stat '0'; the comma join with
                // the REID condition acts as an inner join.
                scalarResult = LowDA.GetSingleResult(sql);
                if (scalarResult != null && scalarResult != DBNull.Value)
                {
                    // If the text does not parse as an int, TryParse sets i to 0, so the key is
                    // still added, with value 0.
                    int.TryParse(scalarResult.ToString(), out i);
                    res.Add("OffenePosten", i);
                }

                //mahnungen
                sql = "SELECT COUNT(ID) FROM Invoices WHERE Stat = '0'" +
                      " AND (NextMahnDatum <= NOW()) AND MahnStatus <> -1 AND MahnStatus < 5";
                // Counts invoices with Stat '0' whose NextMahnDatum is due by now and whose
                // MahnStatus is neither -1 nor 5 or above.
                scalarResult = LowDA.GetSingleResult(sql);
                if (scalarResult != null && scalarResult != DBNull.Value)
                {
                    i = 0;
                    int.TryParse(scalarResult.ToString(), out i);
                    res.Add("Mahnungen", i);
                }

                //repetitions
                sql = "SELECT COUNT(Invoices.ID) FROM Invoices INNER JOIN InRepetitions ON InRepetitions.REID = Invoices.ID" +
                      " WHERE Invoices.WiederholungStatus = 1 AND Invoices.Wiederholung <= Date() AND" +
                      " ((InRepetitions.BisGesamt = 0 AND InRepetitions.TotWiederholung <  InRepetitions.Max) " +
                      " OR (InRepetitions.BisGesamt = 1 AND InRepetitions.DatumBis >  Invoices.Wiederholung))" +
                      " AND NOT Invoices.Stat='2'";

                
                // An invoice counts when its repetition is active (WiederholungStatus 1) and due
                // by today, its Stat is not '2', and it is within its limit: with BisGesamt 0,
                // TotWiederholung must be below Max; with BisGesamt 1, DatumBis must lie after
                // Wiederholung.
                scalarResult = LowDA.GetSingleResult(sql);
                if (scalarResult != null && scalarResult != DBNull.Value)
                {
                    i = 0;
                    int.TryParse(scalarResult.ToString(), out i);
                    res.Add("RechnungsWiederholung", i);
                }

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                LowDA.CloseConnection();
            }

            return res;
        }


        #region Private Methodes
        /// <summary>
        /// Opens the connection around one scalar query and returns the first result value as LowDA
        /// supplies it.
        /// </summary>
        private object GetObjectValue(string SQLQuery)
        {
            // A null or empty query is rejected before the connection is opened.
            if ((SQLQuery == null) || (SQLQuery == "")) throw new ArgumentNullException(SQLQuery, "Die Abfrage ist fehlerhaft oder unvollständig.");
            object retVal = null;
            try
            {
                LowDA.OpenConnection();
                retVal = LowDA.GetSingleResult(SQLQuery);
                if (retVal != DBNull.Value) return retVal;
            }
            catch (Exception ex) 
            { 
                throw new Exception(ex.Message, ex); 
            }
            finally
            {
                LowDA.CloseConnection();
            }
            return retVal;
        }

        /// <summary>
        /// Returns LowDA's ExecuteNonQuery result, the affected row count for statements such as
        /// INSERT, UPDATE or DELETE.
        /// </summary>
        private int ExecuteQuery(string SQLQuery)
        {
            if ((SQLQuery == null) || (SQLQuery == "")) throw new ArgumentNullException(SQLQuery, "Die Abfrage ist fehlerhaft oder unvollständig.");
            int retVal = 0;
            try
            {
                LowDA.OpenConnection();
                retVal = LowDA.ExecuteNonQuery(SQLQuery);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                LowDA.CloseConnection();
            }
            return retVal;
        }

        /// <summary>
        /// The new DataTable is replaced by LowDA's result; if that call throws, the exception
        /// propagates and no table is returned.
        /// </summary>
        private DataTable GenericData(string SQLQuery)
        {
            if ((SQLQuery == null) || (SQLQuery == "")) throw new ArgumentNullException(SQLQuery, "Die Abfrage ist fehlerhaft oder unvollständig.");
            DataTable retVal = new DataTable();
            try
            {
                LowDA.OpenConnection();
                retVal = LowDA.GetDataTable(SQLQuery);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                LowDA.CloseConnection();
            }
            return retVal;
        }

        private int InsertEmployeeCollectionString(string[] Values)
        {
            int insertedRows = 0;
            // A null array returns 0 before anything is opened, so existing Employees rows are
            // kept; an empty array, by contrast, clears the table.
            if (Values == null) return insertedRows;

            try
            {
                LowDA.OpenConnection();
                LowDA.BeginTrans();

                // Runs in the same transaction as the inserts, so a failed insert also restores
                // the deleted rows.
                string SQLQuery = string.Format("DELETE FROM Employees");
                LowDA.ExecuteTransactionNonQuery(SQLQuery);

                // Formatting {0} into itself keeps the placeholder, leaving the template INSERT
                // ... VALUES ('{0}') for the per-name Format below.
                string cmdLine = string.Format("INSERT INTO Employees ([Nachname]) VALUES ('{0}')", @"{0}");
                foreach (string loopval in Values)
                {
                    // Empty names are skipped and not counted; a null element passes this test,
                    // its Replace call throws, and the delete is rolled back too.
                    if (loopval != "")
                    {
                        // Single quotes are doubled for the SQL literal: ab'c is sent as 'ab''c'.
                        SQLQuery = string.Format(cmdLine, loopval.Replace("'", "''"));
                        insertedRows += LowDA.ExecuteTransactionNonQuery(SQLQuery);
                    }
                }
                LowDA.CommitTrans();
            }
            catch (Exception ex)
            {
                LowDA.Rollback();
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                LowDA.CloseConnection();
            }

            return insertedRows;
        }

        private int InsertCollectionString(string sectionName, string[] Values)
        {
            int insertedRows = 0;
            // sectionName is checked before Values, so a bad name throws even when Values is null.
            if ((sectionName == null) || (sectionName == "")) throw new ArgumentNullException(sectionName, "Die Abfrage ist fehlerhaft oder unvollständig.");
            if (Values == null) return insertedRows;
            
            try
            {
                LowDA.OpenConnection();
                LowDA.BeginTrans();

                //delete all
                string SQLQuery = string.Format("DELETE FROM Lists WHERE [Section] = '{0}'", sectionName.Replace("'", "''"));
                LowDA.ExecuteTransactionNonQuery(SQLQuery);

                string cmdLine = "INSERT INTO Lists ([Section], [Val]) VALUES ('{0}', '{1}')";
                
                // Unlike the employee list, empty strings are inserted here as rows; a null
                // element throws and rolls back the section's delete.
                foreach (string loopval in Values)
                {
                    SQLQuery = string.Format(cmdLine, sectionName.Replace("'", "''"), loopval.Replace("'", "''"));

                    insertedRows += LowDA.ExecuteTransactionNonQuery(SQLQuery);
                }
                LowDA.CommitTrans();
            }
            catch (Exception ex)
            {
                LowDA.Rollback();
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                LowDA.CloseConnection();
            }
            
            return insertedRows;
        }

        private string GetSQLDate(DateTime dt)
        {
            // Builds month/day/year without zero padding: month 3, day 5 gives 3/5/ followed by
            // the year.
            return string.Format("{0}/{1}/{2}", dt.Month, dt.Day, dt.Year);
        }

        #endregion

    }
}
