/*
 * Declares the invoice data-access contract: read an invoice by ID, write it back, and fetch its
 * payments as a DataTable.
 */
using System.Data;

using WelleNex.BusinessLayer.Apps.KingPaymentsBUS.Class;

namespace WelleNex.BusinessLayer.Apps.KingPaymentsBUS.DataAccess
{
    using Invoice = WelleNex.BusinessLayer.Apps.KingPaymentsBUS.Class.Invoice;
    public interface IInvoiceData
    {
        DataTable GetPayments(int InvoiceID);

        int UpdateInvoice(Invoice invoice);

        Invoice GetInvoiceByID(int InvoiceID);
    }
}
