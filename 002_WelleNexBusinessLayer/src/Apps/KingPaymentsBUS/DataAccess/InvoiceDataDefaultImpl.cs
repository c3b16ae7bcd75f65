using System;
using System.Data;
using WelleNex.BusinessLayer.Common;
using WelleNex.BusinessLayer.Access.Code;

namespace WelleNex.BusinessLayer.Apps.KingPaymentsBUS.DataAccess
{
    using Invoice = WelleNex.BusinessLayer.Apps.KingPaymentsBUS.Class.Invoice;

    public class InvoiceDataDefaultImpl : IInvoiceData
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

        /// <summary>
        /// Schreibt offenen Betrag und Status der Rechnung; liefert die Anzahl geänderter Zeilen
        /// </summary>
        public int UpdateInvoice(Invoice invoice)
        {
            string SQLString = "UPDATE Invoices SET OffeneBetrag = " + invoice.OffeneBetrag.CleanSql() +
                               ", Stat = '" + invoice.Stat.CleanSql() + "' WHERE ID = " + invoice.ID;

            try
            {
                OpenConnection();

                return LowDA.ExecuteNonQuery(SQLString);
            }
            catch (Exception ex)
            {
                PublicCode.WriteErrorLog(ex.Message, ModulName, "UpdateInvoice");
                throw new Exception(ex.Message);
            }
            finally
            {
                LowDA.CloseConnection();
            }
        }

        /// <summary>
        /// Zahlungsstand einer Rechnung; null, wenn es die ID nicht gibt
        /// </summary>
        public Invoice GetInvoiceByID(int InvoiceID)
        {
            string SQLString = "SELECT ID, GesamtBetrag, OffeneBetrag, Stat FROM Invoices WHERE ID = " + InvoiceID;

            try
            {
                OpenConnection();

                DataTable Result = LowDA.GetDataTable(SQLString);
                if (Result.Rows.Count == 0) return null;

                DataRow Row = Result.Rows[0];
                return new Invoice
                {
                    ID = Row["ID"].DBNullInt32(),
                    GesamtBetrag = Row["GesamtBetrag"].DBNullDecimal(),
                    OffeneBetrag = Row["OffeneBetrag"].DBNullDecimal(),
                    Stat = Row["Stat"].DBNullStr()
                };
            }
            catch (Exception ex)
            {
                PublicCode.WriteErrorLog(ex.Message, ModulName, "GetInvoiceByID");
                throw new Exception(ex.Message);
            }
            finally
            {
                LowDA.CloseConnection();
            }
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
