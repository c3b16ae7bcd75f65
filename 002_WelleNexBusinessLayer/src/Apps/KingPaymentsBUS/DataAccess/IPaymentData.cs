/*
 * Payment data-access contract: load one payment, save or delete it together with its invoice, and
 * list payments as a DataTable keyed by a string ID.
 */
using System.Data;

using WelleNex.BusinessLayer.Apps.KingPaymentsBUS.Class;

namespace WelleNex.BusinessLayer.Apps.KingPaymentsBUS.DataAccess
{
    using Invoice = WelleNex.BusinessLayer.Apps.KingPaymentsBUS.Class.Invoice;
    public interface IPaymentData
    {
        Payment GetPaymentByID(int PaymentID);

        bool SavePayment(Payment payment, Invoice invoice);
        bool DeletePayment(int PaymentID, Invoice invoice);

        DataTable GetAllPayments(string InvoiceID);
    }
}
