/*
 * Builds SQL text for the Invoices and InRptHeads tables from a Hashtable of filter values, then
 * returns either a table of invoice rows or a summed outstanding amount. GetData runs the row
 * query and, on the same open connection, also computes the total into _TotalOutstandingPayment,
 * which callers can read afterwards through the property. GetTotalOutstanding opens its own
 * connection and recomputes only the total. Both paths share one filter builder whose fragment
 * starts with " AND", so it is appended after the join condition in the select string. Errors are
 * logged and rethrown as a plain Exception carrying only the message.
 */
using System;
using System.Data;
using System.Collections;
using WelleNex.BusinessLayer.Common;
using WelleNex.BusinessLayer.Access.Code;
using WelleNex.BusinessLayer.Apps.KingPaymentsBUS.Code;

namespace WelleNex.BusinessLayer.Apps.KingPaymentsBUS.DataAccess
{
    public class OutstandingPaymentDataDefaultImpl : IOutstandingPaymentData
    {
        #region private / protected stuff 

        /// <summary>
        /// Write-only; the value reaches LowDA only inside OpenConnection, so a new string takes
        /// effect on the next query.
        /// </summary>
        private string _ConnectionString;
        /// <summary>
        /// Reset to 0 before each total query and left at 0 when the SUM yields null or DBNull (no
        /// matching rows) or the query fails.
        /// </summary>
        private float _TotalOutstandingPayment;

        public string ConnectionString
        {
            set { _ConnectionString = value; }
        }

        public float TotalOutstandingPayment
        {
            get { return _TotalOutstandingPayment; }
            set { _TotalOutstandingPayment = value; }
        }

        /// <summary>
        /// A single data-access object is shared by every method; GetPaymentData opens it and
        /// SetTotalOutstanding reuses that open connection when told not to open its own.
        /// </summary>
        private readonly OleDbDataAccess LowDA = new OleDbDataAccess();
        private string ModulName = "OutstandingPaymentDataDefaultImpl";

        #endregion

        #region Constructors

        public OutstandingPaymentDataDefaultImpl(string connectionString)
        {
            _ConnectionString = connectionString;
        }

        #endregion

        #region IOutstandingPaymentData Members

        public DataTable GetData(Hashtable Filters)
        {
            return GetPaymentData(Filters);
        }

        public float GetTotalOutstanding(Hashtable Filters)
        {
            // With null filters nothing is queried and the total from the last run is returned
            // unchanged.
            if (Filters != null) SetTotalOutstanding(Filters, "", true);
            return _TotalOutstandingPayment;
        }

        #endregion

        #region private mehods

        private DataTable GetPaymentData(Hashtable Filters)
        {
            DataTable Result = null;

            string SelectString = GetSelectSQLString(Subject.Invoice);
            string FilterString = GetFilterSQLString(Filters);
            // The ORDER BY has to come after the filter fragment, which itself continues the WHERE
            // clause.
            string SQLString = SelectString + FilterString + " ORDER BY Invoices.ReNr DESC";

            try
            {
                OpenConnection();

                LowDA.TableName = "SetOfData";
                Result = LowDA.GetDataTable(SQLString);
                // Passing false keeps the total on the connection opened above, which the finally
                // block closes; an empty FilterString makes the callee rebuild it from Filters,
                // giving the same empty result.
                SetTotalOutstanding(Filters, FilterString, false);

            }
            catch (Exception ex)
            {
                PublicCode.WriteErrorLog(ex.Message , ModulName, "GetRecordset");
                // Callers get a new Exception with the same message; the original exception type
                // is not kept.
                throw new Exception(ex.Message);
            }
            finally
            {
                LowDA.CloseConnection();
            }

            return Result;
        }

        private void SetTotalOutstanding(Hashtable Filters, string SQLFilter, bool OpenConn)
        {
            _TotalOutstandingPayment = 0;

            string FilterString = SQLFilter;
            string SelectSQLString = GetSelectSQLString(Subject.Outstanding);

            // An empty fragment means "not yet built" here, so it is rebuilt from Filters.
            if (string.IsNullOrEmpty(SQLFilter))
                FilterString = GetFilterSQLString(Filters);

            string SQLString = SelectSQLString + FilterString;

            try
            {
                // True only from GetTotalOutstanding; when false the connection belongs to the
                // caller and is not closed here.
                if (OpenConn) OpenConnection();
                
                object Result = LowDA.GetSingleResult(SQLString);

                if (Result != null && Result != System.DBNull.Value)
                    _TotalOutstandingPayment = Convert.ToSingle(Result);

            }
            catch (Exception ex)
            {
                PublicCode.WriteErrorLog(ex.Message , ModulName, "SetTotalOutstanding");
                throw new Exception(ex.Message);
            }
            finally
            {
                if (OpenConn) LowDA.CloseConnection();
            }
        }

        private string GetFilterSQLString(Hashtable Filters)
        {
            string SQLResult = "";

            // A missing "ToSearch" key throws on ToString, while the other missing keys convert to
            // false, 0 or DateTime.MinValue.
            string txtSearch = Filters["ToSearch"].ToString();
            bool chkShowAll = Convert.ToBoolean(Filters["AllData"]);
            int cbYears = Convert.ToInt32(Filters["SelectedYear"]);
            bool chkFilterPeriod = Convert.ToBoolean(Filters["PeriodFilter"]);
            DateTime dtFrom = Convert.ToDateTime(Filters["FromDate"]);
            DateTime dtTo = Convert.ToDateTime(Filters["ToDate"]);

            // Dates are written as month/day/year between # signs, independent of the current
            // culture.
            string dtFromStr = string.Format("#{0}/{1}/{2}#", dtFrom.Month, dtFrom.Day, dtFrom.Year);
            string dtToStr = string.Format("#{0}/{1}/{2}#", dtTo.Month, dtTo.Day, dtTo.Year);

            string SQLFilter = "";

            if (!string.IsNullOrEmpty(txtSearch))
            {
                int SearchNr = 0;
                // Text that is not a whole number, or is "0", leaves SearchNr at 0 and takes the
                // text-search path.
                int.TryParse(txtSearch, out SearchNr);

                if (SearchNr != 0)
                {
                    txtSearch = txtSearch.Replace(",", "");
                    SQLFilter = " (Invoices.ReNr = ??? OR Invoices.KundeName LIKE '%???%' OR ";
                }
                else
                {
                    // Single quotes are doubled and double quotes dropped because the text goes
                    // inside quoted literals.
                    txtSearch = txtSearch.Replace("'", "''");
                    txtSearch = txtSearch.Replace("\"", "");

                    SQLFilter = " (Invoices.KundeName LIKE '%???%' OR ";
                }

                SQLFilter += "Invoices.ID IN (SELECT InRptHeads.ReID FROM InRptHeads WHERE InRptHeads.Betreff LIKE '%???%') OR Invoices.KundeID IN (SELECT Customers.ID FROM Customers WHERE Customers.Nummer LIKE '%???%'))";
                // Every placeholder gets the same text, e.g. "abc" gives KundeName LIKE '%abc%'
                // and Nummer LIKE '%abc%'.
                SQLFilter = SQLFilter.Replace("???", txtSearch);
            }

            if (!chkShowAll) SQLResult += " AND Invoices.Stat = '0'";

            // A period filter overrides the year; a year of 0 means no year restriction.
            if (!chkFilterPeriod)
            {
                if (cbYears != 0)
                    SQLResult += " AND YEAR(InRptHeads.Datum) = " + cbYears;
            }
            else
                SQLResult += " AND InRptHeads.Datum BETWEEN " + dtFromStr + " AND " + dtToStr;

            // The search clause is added last and is already in parentheses, so its ORs stay
            // inside one AND term.
            if (!string.IsNullOrEmpty(SQLFilter))
                SQLResult += " AND " + SQLFilter;
            
            return SQLResult;
        }

        private string GetSelectSQLString(Subject DataType)
        {
            string SQLResult = "";

            if (DataType == Subject.Outstanding)
            {
                // This query always restricts to Stat '0', so AllData set to true does not widen
                // the total.
                SQLResult = "SELECT SUM(Invoices.OffeneBetrag) AS Outstanding FROM Invoices, InRptHeads WHERE InRptHeads.REID = Invoices.ID AND Invoices.Stat = '0'";
            }
            else if (DataType == Subject.Invoice)
            {
                // IIF returns NextMahnDatum only when MahnStatus is above -1, otherwise NULL;
                // Eingang is GesamtBetrag minus OffeneBetrag.
                SQLResult = "SELECT Invoices.MahnStatus, Invoices.ID, InRptHeads.Betreff, InRptHeads.Datum, " +
                       "IIF(Invoices.MahnStatus > -1, Invoices.NextMahnDatum, NULL) AS Fälligkeitsdatum, " +
                       "Invoices.KundeName, (SELECT Customers.Nummer FROM Customers WHERE Customers.ID = Invoices.KundeID) AS KundeNr, " +
                       "Invoices.GesSumNetto, Invoices.TotMwst, Invoices.GesamtBetrag, " +
                       "(Invoices.GesamtBetrag - Invoices.OffeneBetrag) AS Eingang, Invoices.OffeneBetrag, Invoices.Stat " +
                       "FROM Invoices, InRptHeads WHERE InRptHeads.REID = Invoices.ID";
            }

            // Any other Subject value yields an empty string.
            return SQLResult;
        }

        private void OpenConnection()
        {
            LowDA.ConnString = _ConnectionString;
            string Result = LowDA.OpenConnection();

            // A non-empty result is treated as an error message; it is only logged, and execution
            // continues to the query.
            if (Result.Length != 0)
            {
                PublicCode.WriteErrorLog(Result , ModulName, "OpenConnection");
            }
        }

        #endregion
    }
}
