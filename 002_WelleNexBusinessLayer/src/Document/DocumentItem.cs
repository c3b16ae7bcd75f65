using System;

namespace WelleNex.BusinessLayer.Document
{
    /// <summary> Eine Position eines Dokuments </summary>
    [Serializable]
    public class DocumentItem
    {
        public int ProductID { get; set; }

        public decimal Quantitiy { get; set; }

        /// <summary> Einzelpreis netto </summary>
        public decimal Price { get; set; }

        /// <summary> Rabatt in Prozent </summary>
        public decimal DiscountPercent { get; set; }

        /// <summary> MwSt in Prozent </summary>
        public decimal VatPercent { get; set; }
    }
}
