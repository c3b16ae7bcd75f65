/*
 * Contract returning outstanding payments and their float total, both narrowed by one Hashtable of
 * filters.
 */
using System.Collections;
using System.Data;

namespace WelleNex.BusinessLayer.Apps.KingPaymentsBUS.DataAccess
{
    public interface IOutstandingPaymentData
    {
        DataTable GetData(Hashtable Filters);
        float GetTotalOutstanding(Hashtable Filters);
    }
}
