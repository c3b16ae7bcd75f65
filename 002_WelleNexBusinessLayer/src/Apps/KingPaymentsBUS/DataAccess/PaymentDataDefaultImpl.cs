using System;
using System.Data;
using WelleNex.BusinessLayer.Common;
using WelleNex.BusinessLayer.Access.Code;
using WelleNex.BusinessLayer.Apps.KingPaymentsBUS.Class;

namespace WelleNex.BusinessLayer.Apps.KingPaymentsBUS.DataAccess
{
    using Invoice = WelleNex.BusinessLayer.Apps.KingPaymentsBUS.Class.Invoice;

    public class PaymentDataDefaultImpl : IPaymentData
    {
        #region private / protected stuff 

        private string _ConnectionString;

        private readonly OleDbDataAccess LowDA = new OleDbDataAccess();
        private string ModulName = "PaymentDataDefaultImpl";

        private const string SelectSQLString = "SELECT Payments.ID, Payments.REID, Payments.Datum, Payments.Betrag, Payments.Skonto, Payments.Bemerkungen FROM Payments";

        #endregion

        #region Constructors

        public PaymentDataDefaultImpl(string connectionString)
        {
            _ConnectionString = connectionString;
        }

        #endregion

        #region IPaymentData Members

        /// <summary>
        /// Zahlungseingang nach ID; null, wenn es die ID nicht gibt
        /// </summary>
        public Payment GetPaymentByID(int PaymentID)
        {
            try
            {
                OpenConnection();

                DataTable Result = LowDA.GetDataTable(SelectSQLString + " WHERE Payments.ID = " + PaymentID);
                if (Result.Rows.Count == 0) return null;

                DataRow Row = Result.Rows[0];
                return new Payment
                {
                    ID = Row["ID"].DBNullInt32(),
                    REID = Row["REID"].DBNullInt32(),
                    Datum = Row["Datum"].DBNullDate(),
                    Betrag = Row["Betrag"].DBNullDecimal(),
                    Skonto = Row["Skonto"].DBNullDecimal(),
                    Bemerkungen = Row["Bemerkungen"].DBNullStr()
                };
            }
            catch (Exception ex)
            {
                PublicCode.WriteErrorLog(ex.Message, ModulName, "GetPaymentByID");
                throw new Exception(ex.Message);
            }
            finally
            {
                LowDA.CloseConnection();
            }
        }

        /// <summary>
        /// Bucht die Zahlung auf die Rechnung (ID 0: neu, sonst ändern) und setzt offenen Betrag und Status der Rechnung neu
        /// </summary>
        public bool SavePayment(Payment payment, Invoice invoice)
        {
            payment.REID = invoice.ID;
            string InsertSQLString = string.Format("INSERT INTO Payments (REID, Datum, Betrag, Skonto, Bemerkungen) VALUES ({0}, {1}, {2}, {3}, '{4}')",
                payment.REID, payment.Datum.ToSQLDateLong(), payment.Betrag.CleanSql(), payment.Skonto.CleanSql(), payment.Bemerkungen.CleanSql());
            string UpdateSQLString = string.Format("UPDATE Payments SET REID = {0}, Datum = {1}, Betrag = {2}, Skonto = {3}, Bemerkungen = '{4}' WHERE ID = {5}",
                payment.REID, payment.Datum.ToSQLDateLong(), payment.Betrag.CleanSql(), payment.Skonto.CleanSql(), payment.Bemerkungen.CleanSql(), payment.ID);

            try
            {
                OpenConnection();

                if (payment.ID == 0)
                    payment.ID = LowDA.InsertDataAndGetIdentity(InsertSQLString);
                else
                    LowDA.ExecuteNonQuery(UpdateSQLString);

                SetInvoiceState(invoice);
                return true;
            }
            catch (Exception ex)
            {
                PublicCode.WriteErrorLog(ex.Message, ModulName, "SavePayment");
                return false;
            }
            finally
            {
                LowDA.CloseConnection();
            }
        }

        /// <summary>
        /// Löscht die Zahlung und setzt offenen Betrag und Status der Rechnung neu; false, wenn es die Zahlung nicht gibt
        /// </summary>
        public bool DeletePayment(int PaymentID, Invoice invoice)
        {
            try
            {
                OpenConnection();

                if (LowDA.ExecuteNonQuery("DELETE FROM Payments WHERE ID = " + PaymentID) == 0) return false;

                SetInvoiceState(invoice);
                return true;
            }
            catch (Exception ex)
            {
                PublicCode.WriteErrorLog(ex.Message, ModulName, "DeletePayment");
                return false;
            }
            finally
            {
                LowDA.CloseConnection();
            }
        }

        /// <summary>
        /// Alle Zahlungseingänge einer Rechnung, nach Datum sortiert
        /// </summary>
        public DataTable GetAllPayments(string InvoiceID)
        {
            string SQLString = SelectSQLString + " WHERE Payments.REID = " + Convert.ToInt32(InvoiceID) + " ORDER BY Payments.Datum, Payments.ID";

            try
            {
                OpenConnection();

                LowDA.TableName = "Payments";
                return LowDA.GetDataTable(SQLString);
            }
            catch (Exception ex)
            {
                PublicCode.WriteErrorLog(ex.Message, ModulName, "GetAllPayments");
                throw new Exception(ex.Message);
            }
            finally
            {
                LowDA.CloseConnection();
            }
        }

        #endregion

        #region private methods

        /// <summary>
        /// Offener Betrag = Gesamtbetrag - (Zahlungen + Skonto); bei 0 oder weniger ist die Rechnung bezahlt ('1'), sonst unbezahlt ('0')
        /// </summary>
        private void SetInvoiceState(Invoice invoice)
        {
            DataRow Sums = LowDA.GetDataTable("SELECT SUM(Betrag) AS Betrag, SUM(Skonto) AS Skonto FROM Payments WHERE REID = " + invoice.ID).Rows[0];

            invoice.OffeneBetrag = invoice.GesamtBetrag - Sums["Betrag"].DBNullDecimal() - Sums["Skonto"].DBNullDecimal();
            invoice.Stat = invoice.OffeneBetrag > 0 ? PublicConst.RechnungStatusUnbezahlt : PublicConst.RechnungStatusBezahlt;

            LowDA.ExecuteNonQuery("UPDATE Invoices SET OffeneBetrag = " + invoice.OffeneBetrag.CleanSql() + ", Stat = '" + invoice.Stat + "' WHERE ID = " + invoice.ID);
        }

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
