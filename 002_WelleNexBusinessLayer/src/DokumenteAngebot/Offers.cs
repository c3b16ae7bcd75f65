using System;
using System.Collections.Generic;
using WelleNex.BusinessLayer.Documents;

namespace WelleNex.BusinessLayer.DokumenteAngebot
{
    /// <summary> Ein Angebot im alten Modell (Tabellen Offers und OffRptDetails), wie es gedruckt wird </summary>
    public class Offers
    {
        public Offers()
        {
            this.ItemList = new List<OffRptDetails>();
        }

        public int KundeID { get; set; }

        public short ZeigeLogo { get; set; }

        public short ZeigeSumme { get; set; }

        public DateTime Datum { get; set; }

        /// <summary> Währung </summary>
        public string CurCode { get; set; }

        public string Betreff { get; set; }

        /// <summary> Leistungszeitraum </summary>
        public string Lstzeitraum { get; set; }

        public string Bearbeiter { get; set; }

        /// <summary> Zahlungsbedingung </summary>
        public string ZahlBeding { get; set; }

        public string ExtraText { get; set; }

        public string KopfText { get; set; }

        public string FussZeile { get; set; }

        public string Anrede { get; set; }

        public string KndFirma { get; set; }

        public string KontaktPers { get; set; }

        public string KndAdrr { get; set; }

        public string KndPlz { get; set; }

        public string KndOrt { get; set; }

        public string KndLand { get; set; }

        public string UID { get; set; }

        public string LieferAdresse { get; set; }

        /// <summary> Referenz </summary>
        public string ExtraConditionsText { get; set; }

        public decimal GesSumNetto { get; set; }

        /// <summary> Positionen, mit den Pseudo-Positionen Versandkosten (-10), Rabatt (-20) und Abschlag (-30) </summary>
        public List<OffRptDetails> ItemList { get; set; }
    }

    /// <summary> Eine Position eines Angebots (Tabelle OffRptDetails) </summary>
    public class OffRptDetails : RptDetails
    {
    }
}
