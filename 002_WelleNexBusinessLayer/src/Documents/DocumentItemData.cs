namespace WelleNex.BusinessLayer.Documents
{
    /// <summary> Eine Position eines Dokuments, wie sie in die Positionstabelle des Drucks kommt </summary>
    public class DocumentItemData
    {
        public string PosNr { get; set; }

        /// <summary> Hauptgruppe </summary>
        public string Category { get; set; }

        /// <summary> Untergruppe </summary>
        public string SubCategory { get; set; }

        /// <summary> Artikelname </summary>
        public string Name { get; set; }

        public string Description { get; set; }

        public decimal Quantity { get; set; }

        public string Unit { get; set; }

        /// <summary> Einzelpreis (netto oder brutto) </summary>
        public decimal Price { get; set; }

        public decimal VatPercent { get; set; }

        public int VatID { get; set; }

        public decimal DiscountPercent { get; set; }

        /// <summary> Menge * Einzelpreis </summary>
        public decimal TotalPrice { get; set; }

        /// <summary> Rabattbetrag </summary>
        public decimal DiscountValue { get; set; }

        /// <summary> Gesamtpreis abzüglich Rabatt </summary>
        public decimal TotalAmount { get; set; }

        /// <summary> MwSt-Betrag </summary>
        public decimal VatValue { get; set; }

        public int ProductID { get; set; }

        public string ProdPicturePath { get; set; }

        public string ProdBarCodeNr { get; set; }

        public string ProdCodeNr { get; set; }

        public string ProdComment { get; set; }
    }
}
