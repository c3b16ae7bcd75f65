using System.Data;

using WelleNex.BusinessLayer.Apps.KingPaymentsBUS.Class;

namespace WelleNex.BusinessLayer.Apps.KingPaymentsBUS.DataAccess
{
    public interface IInvoiceData
    {
        DataTable GetPayments(int InvoiceID);

        int UpdateInvoice(Invoice invoice);

        Invoice GetInvoiceByID(int InvoiceID);
    }
}
