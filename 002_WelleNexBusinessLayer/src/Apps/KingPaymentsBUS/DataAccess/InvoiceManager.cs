using System.Data;

namespace WelleNex.BusinessLayer.Apps.KingPaymentsBUS.DataAccess
{
    public class InvoiceManager
    {
        private readonly IInvoiceData InvoiceData;

        public InvoiceManager(IInvoiceData invoiceData)
        {
            InvoiceData = invoiceData;
        }

        public DataTable GetPayments(int InvoiceID)
        {
            return InvoiceData.GetPayments(InvoiceID);
        }

        public int UpdateInvoice(WelleNex.BusinessLayer.Apps.KingPaymentsBUS.Class.Invoice invoice)
        {
            return InvoiceData.UpdateInvoice(invoice);
        }

        public WelleNex.BusinessLayer.Apps.KingPaymentsBUS.Class.Invoice GetInvoiceByID(int InvoiceID)
        {
            return InvoiceData.GetInvoiceByID(InvoiceID);
        }
    }
}
