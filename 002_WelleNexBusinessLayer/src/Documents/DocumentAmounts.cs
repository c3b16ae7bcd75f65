using System.Collections.Generic;
using System.Linq;

namespace WelleNex.BusinessLayer.Documents
{
    /// <summary> Summen eines Dokuments: Netto, Rabatt, Gesamtbetrag und MwSt je Satz </summary>
    public class DocumentAmounts
    {
        public DocumentAmounts()
        {
            this.VatInfo = new List<Vat>();
        }

        /// <summary> Die MwSt-Summe ist die Summe der MwSt-Beträge aller Sätze </summary>
        public DocumentAmounts(decimal pTotalPrice, decimal pTotalDiscount, decimal pTotalAmount, List<Vat> pVatInfo)
        {
            this.TotalPrice = pTotalPrice;
            this.TotalDiscount = pTotalDiscount;
            this.TotalAmount = pTotalAmount;
            this.VatInfo = pVatInfo;
            this.TotalVat = pVatInfo.Sum(x => x.Value);
        }

        /// <summary> Nettosumme </summary>
        public decimal TotalPrice { get; set; }

        /// <summary> Summe der Rabatte </summary>
        public decimal TotalDiscount { get; set; }

        /// <summary> Gesamtbetrag </summary>
        public decimal TotalAmount { get; set; }

        /// <summary> MwSt-Summe </summary>
        public decimal TotalVat { get; set; }

        /// <summary> MwSt je Satz, aufsteigend nach Prozent </summary>
        public List<Vat> VatInfo { get; set; }
    }

    /// <summary> MwSt eines Satzes: Prozent, Betrag und die Summe, auf die er berechnet wird </summary>
    public class Vat
    {
        public int Id { get; set; }

        public decimal Percent { get; set; }

        public decimal Value { get; set; }

        public decimal FromAmount { get; set; }
    }
}
