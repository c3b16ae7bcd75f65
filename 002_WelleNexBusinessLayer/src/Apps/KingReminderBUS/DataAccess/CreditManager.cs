using System.Collections.Generic;
using System.Data;
using WelleNex.BusinessLayer.Apps.KingReminderBUS.Class;

namespace WelleNex.BusinessLayer.Apps.KingReminderBUS.DataAccess
{
    public class CreditManager
    {
        private readonly ICreditData CreditData;

        public CreditManager(ICreditData creditData)
        {
            CreditData = creditData;
        }

        public bool UpdateCredit(Credit credit)
        {
            return CreditData.UpdateCredit(credit);
        }

        public int UpdateAllReminders(List<Reminder> reminders)
        {
            return CreditData.UpdateAllReminders(reminders);
        }

        public DataTable GetReminderLogData()
        {
            return CreditData.GetReminderLogData();
        }
    }
}
