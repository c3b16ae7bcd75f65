using System;

namespace WelleNex.BusinessLayer.Apps.KingPaymentsBUS.Class
{
    /// <summary>
    /// Zahlungseingang zu einer Rechnung (Tabelle Payments); ID 0 = noch nicht gespeichert
    /// </summary>
    public class Payment
    {
        public int ID { get; set; }

        /// <summary>
        /// ID der Rechnung (Invoices.ID)
        /// </summary>
        public int REID { get; set; }

        public DateTime Datum { get; set; }

        public decimal Betrag { get; set; }

        public decimal Skonto { get; set; }

        public string Bemerkungen { get; set; }
    }
}
