namespace WelleNex.BusinessLayer.Apps.KingPaymentsBUS.Class
{
    /// <summary>
    /// Zahlungsstand einer Rechnung (Tabelle Invoices)
    /// </summary>
    public class Invoice
    {
        public int ID { get; set; }

        public decimal GesamtBetrag { get; set; }

        public decimal OffeneBetrag { get; set; }

        /// <summary>
        /// '0' unbezahlt, '1' bezahlt (PublicConst.RechnungStatus...)
        /// </summary>
        public string Stat { get; set; }
    }
}
