/*
 * Data-access contract for the reminder module, grouped into credits, reminders, reminder logs, a
 * work-table check and miscellaneous helpers. Besides lookups by ID, the FromRow methods map a
 * single DataRow onto a Credit or ReminderLog object.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;

using WelleNex.BusinessLayer.Apps.KingReminderBUS.Class;

namespace WelleNex.BusinessLayer.Apps.KingReminderBUS.DataAccess
{
    public interface ICreditData
    {
        #region CreditClass
        Credit GetCreditByID(int InvoiceID);
        Credit GetCreditFromRow(DataRow row);

        bool UpdateCredit(Credit credit);

        DataTable GetAllCredits(string Filter);
        #endregion

        #region Reminder
        List<Reminder> GetAllReminders();
        int UpdateAllReminders(List<Reminder> reminders);
        #endregion

        #region RemiderLog
        Hashtable GetAppInfo(int InvoiceID);
        DataTable GetPayments(int InvoiceID);

        int SaveReminderLog(ReminderLog reminderLog);
        int UpdateReminderLog(ReminderLog reminderLog);
        ReminderLog GetReminderLogByID(int ID);
        /// <summary>
        /// Takes an ID beside the row, which GetCreditFromRow does not.
        /// </summary>
        ReminderLog GetRemLogFromRow(DataRow row, int ID);
        List<ReminderLog> GetAllReminderLog();
        DataTable GetReminderLogData();
        #endregion

        #region Exortable
        bool CheckWorkTable();
        #endregion

        #region Misc
        /// <summary>
        /// Takes raw SQL text and returns one untyped value, so callers must cast the result.
        /// </summary>
        object GetSingleResult(string SQLString);
        int DeleteReminderLog(ReminderLog log);
        #endregion
    }
}
