using System.Data;

namespace WelleNex.BusinessLayer.Apps.KingPaymentsBUS.DataAccess
{
    public class PaymentManager
    {
        private readonly IPaymentData PaymentData;

        public PaymentManager(IPaymentData paymentData)
        {
            PaymentData = paymentData;
        }

        public WelleNex.BusinessLayer.Apps.KingPaymentsBUS.Class.Payment GetPaymentByID(int PaymentID)
        {
            return PaymentData.GetPaymentByID(PaymentID);
        }

        public bool SavePayment(WelleNex.BusinessLayer.Apps.KingPaymentsBUS.Class.Payment payment, WelleNex.BusinessLayer.Apps.KingPaymentsBUS.Class.Invoice invoice)
        {
            return PaymentData.SavePayment(payment, invoice);
        }

        public bool DeletePayment(int PaymentID, WelleNex.BusinessLayer.Apps.KingPaymentsBUS.Class.Invoice invoice)
        {
            return PaymentData.DeletePayment(PaymentID, invoice);
        }

        public DataTable GetAllPayments(string InvoiceID)
        {
            return PaymentData.GetAllPayments(InvoiceID);
        }
    }
}
