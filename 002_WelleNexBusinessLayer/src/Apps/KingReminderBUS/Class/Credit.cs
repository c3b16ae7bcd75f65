using System;

namespace WelleNex.BusinessLayer.Apps.KingReminderBUS.Class
{
    /// <summary>
    /// Eine offene Rechnung im Mahnwesen (Tabelle Invoices)
    /// </summary>
    public class Credit
    {
        public int InvoiceID { get; set; }

        /// <summary>
        /// -1 keine Mahnung, 0..4 Mahnstufe, darüber die ECP-Aktnummer
        /// </summary>
        public int InvoiceMahnStatus { get; set; }

        /// <summary>
        /// Datum der nächsten Mahnung; DateTime.MinValue = keines
        /// </summary>
        public DateTime InvoiceNextMahnDatum { get; set; }

        public decimal InvoiceOffeneBetrag { get; set; }
    }
}
