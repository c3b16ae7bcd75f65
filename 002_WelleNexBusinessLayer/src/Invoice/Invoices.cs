using System;
using System.Collections.Generic;
using WelleNex.BusinessLayer.Documents;

namespace WelleNex.BusinessLayer.Invoice
{
    /// <summary> Eine Rechnung im alten Modell (Tabellen Invoices, InRptHeads und InRptDetails), wie sie gedruckt wird </summary>
    public class Invoices
    {
        public Invoices()
        {
            this.ItemList = new List<InRptDetails>();
            this.DocumentData = new InRptHeads();
            this.DocumentTexts = new InRptTexts();
        }

        public int ID { get; set; }

        public int KundeID { get; set; }

        /// <summary> Währung </summary>
        public string CurCode { get; set; }

        /// <summary> Fälligkeit / nächstes Mahndatum </summary>
        public DateTime NextMahnDatum { get; set; }

        /// <summary> Nettosumme ohne Versandkosten </summary>
        public decimal GesSumNetto { get; set; }

        /// <summary> MwSt-Summe ohne die MwSt der Versandkosten </summary>
        public decimal TotMwst { get; set; }

        /// <summary> Gesamtbetrag (brutto) ohne Versandkosten </summary>
        public decimal GesamtBetrag { get; set; }

        public decimal OffeneBetrag { get; set; }

        /// <summary> Kopf der Rechnung (InRptHeads) </summary>
        public InRptHeads DocumentData { get; set; }

        /// <summary> Texte der Rechnung </summary>
        public InRptTexts DocumentTexts { get; set; }

        /// <summary> Positionen, mit den Pseudo-Positionen Versandkosten (-10), Rabatt (-20) und Abschlag (-30) </summary>
        public List<InRptDetails> ItemList { get; set; }
    }

    /// <summary> Kopf einer Rechnung (Tabelle InRptHeads) </summary>
    public class InRptHeads
    {
        public short ZeigeLogo { get; set; }

        public short ZeigeSumme { get; set; }

        /// <summary> 1 = Fälligkeitsdatum drucken </summary>
        public int ZeigeFaelligkeit { get; set; }

        public DateTime Datum { get; set; }

        public string Betreff { get; set; }

        /// <summary> Leistungszeitraum </summary>
        public string Lstzeitraum { get; set; }

        public string Bearbeiter { get; set; }

        public string Anrede { get; set; }

        public string KndFirma { get; set; }

        public string KontaktPers { get; set; }

        public string KndAdrr { get; set; }

        public string KndPlz { get; set; }

        public string KndOrt { get; set; }

        public string KndLand { get; set; }

        public string UID { get; set; }

        public string LieferAdresse { get; set; }

        public string KndNr { get; set; }

        /// <summary> Referenz </summary>
        public string ExtraConditionsText { get; set; }
    }

    /// <summary> Texte einer Rechnung </summary>
    public class InRptTexts
    {
        /// <summary> Zahlungsbedingung </summary>
        public string ZahlBeding { get; set; }

        public string ExtraText { get; set; }

        public string KopfText { get; set; }

        public string FussZeile { get; set; }
    }

    /// <summary> Eine Position einer Rechnung (Tabelle InRptDetails) </summary>
    public class InRptDetails : RptDetails
    {
        public int ID { get; set; }
    }
}
