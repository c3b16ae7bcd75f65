using System.Collections;
using System.Data;

namespace WelleNex.BusinessLayer.Apps.KingPaymentsBUS.DataAccess
{
    public class OutstandingPaymentManager
    {
        private readonly IOutstandingPaymentData OutstandingPaymentData;

        public OutstandingPaymentManager(IOutstandingPaymentData outstandingPaymentData)
        {
            OutstandingPaymentData = outstandingPaymentData;
        }

        public DataTable GetData(Hashtable Filters)
        {
            return OutstandingPaymentData.GetData(Filters);
        }

        public float GetTotalOutstanding(Hashtable Filters)
        {
            return OutstandingPaymentData.GetTotalOutstanding(Filters);
        }
    }
}
