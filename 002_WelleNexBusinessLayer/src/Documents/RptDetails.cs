namespace WelleNex.BusinessLayer.Documents
{
    /// <summary> Was eine Position von Rechnung (InRptDetails) und Angebot (OffRptDetails) zum Drucken gemeinsam hat </summary>
    public abstract class RptDetails
    {
        /// <summary> Produkt; -10 Versandkosten, -20 Rabatt, -30 Abschlag </summary>
        public int ProdID { get; set; }

        /// <summary> Positionsnummer </summary>
        public string AllPos { get; set; }

        public string HauptGruppe { get; set; }

        public string SubGruppe { get; set; }

        public string Artikel { get; set; }

        public string Einheit { get; set; }

        public string Beschreibung { get; set; }

        public decimal Menge { get; set; }

        /// <summary> Einzelpreis netto </summary>
        public decimal Betrag { get; set; }

        /// <summary> Positionssumme (brutto bei Bruttopreisen) </summary>
        public decimal Summe { get; set; }

        public decimal ProdMwSt { get; set; }

        /// <summary> Rabatt in Prozent </summary>
        public decimal PerRabatt { get; set; }

        public ProductInfo ProductInfo { get; set; }
    }
}
