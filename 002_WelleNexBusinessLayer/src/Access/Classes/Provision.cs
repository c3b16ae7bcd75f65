namespace WelleNex.BusinessLayer.Access.Classes
{
    /// <summary>
    /// Provision eines Mitarbeiters für eine Rechnungsposition (Tabelle TeamworkProvision)
    /// </summary>
    public class Provision
    {
        public int ID { get; set; }

        /// <summary> Rechnung (Invoices.ID) </summary>
        public int InvoiceId { get; set; }

        /// <summary> Rechnungsposition (InRptDetails.ID) </summary>
        public int InRptDetailId { get; set; }

        /// <summary> Provision in Prozent der Positionssumme </summary>
        public decimal Prozent { get; set; }

        public decimal Provisionsbetrag { get; set; }

        /// <summary> 0 = vom Nettobetrag </summary>
        public int ProvisionTyp { get; set; }

        public bool Verrechnet { get; set; }
    }
}
