using System;
using System.Data;
using WelleNex.BusinessLayer.Common;
using WelleNex.BusinessLayer.Access.Code;

namespace WelleNex.BusinessLayer.Apps.KingPaymentsBUS.DataAccess
{
    public class InvoiceDataDefaultImpl
    {
        #region private / protected stuff 

        private string _ConnectionString;

        private readonly OleDbDataAccess LowDA = new OleDbDataAccess();
        private string ModulName = "InvoiceDataDefaultImpl";

        #endregion

        #region Constructors

        public InvoiceDataDefaultImpl(string connectionString)
        {
            _ConnectionString = connectionString;
        }

        #endregion

        #region IInvoiceData Members

        /// <summary>
        /// Zahlungseingänge einer Rechnung (Tabelle Payments): Datum, Betrag, Skonto, Bemerkungen, nach Datum sortiert
        /// </summary>
        public DataTable GetPayments(int InvoiceID)
        {
            DataTable Result = null;
            string SQLString = "SELECT Payments.Datum, Payments.Betrag, Payments.Skonto, Payments.Bemerkungen FROM Payments" +
                               " WHERE Payments.REID = " + InvoiceID + " ORDER BY Payments.Datum, Payments.ID";

            try
            {
                OpenConnection();

                LowDA.TableName = "Payments";
                Result = LowDA.GetDataTable(SQLString);
            }
            catch (Exception ex)
            {
                PublicCode.WriteErrorLog(ex.Message, ModulName, "GetPayments");
                throw new Exception(ex.Message);
            }
            finally
            {
                LowDA.CloseConnection();
            }

            return Result;
        }

        #endregion

        #region private methods

        private void OpenConnection()
        {
            LowDA.ConnString = _ConnectionString;
            string Result = LowDA.OpenConnection();

            if (Result.Length != 0)
            {
                PublicCode.WriteErrorLog(Result, ModulName, "OpenConnection");
            }
        }

        #endregion
    }
}
