using System;
using System.Collections.Generic;

namespace WelleNex.BusinessLayer.Document
{
    /// <summary> Ein Dokument (Rechnung, Angebot, Auftrag, Gutschrift, Lieferschein, Bestellung) mit seinen Positionen </summary>
    [Serializable]
    public class Document
    {
        public Document()
        {
            this.Items = new List<DocumentItem>();
        }

        public int ID { get; set; }

        public List<DocumentItem> Items { get; set; }

        /// <summary> Bruttobetrag des Dokuments (wird von Calculate berechnet) </summary>
        public decimal Brutto { get; set; }

        /// <summary>
        /// Berechnet den Bruttobetrag aus den Positionen: Menge * Einzelpreis netto, abzüglich Rabatt, zuzüglich MwSt.
        /// </summary>
        public void Calculate()
        {
            decimal brutto = 0;

            foreach (DocumentItem item in this.Items)
            {
                decimal netto = item.Quantitiy * item.Price * (1 - item.DiscountPercent / 100);
                brutto += netto * (1 + item.VatPercent / 100);
            }

            this.Brutto = Math.Round(brutto, 2, MidpointRounding.AwayFromZero);
        }
    }
}
