using System;
using System.Collections.Generic;
using WelleNex.BusinessLayer.Documents;

namespace WelleNex.BusinessLayer.DokumentLieferschein
{
    /// <summary> Ein Lieferschein (Tabellen DokumentLieferschein und DokumentLieferscheinProdukte), wie er gedruckt wird </summary>
    public class DokumentLieferscheinC
    {
        public DokumentLieferscheinC()
        {
            this.Produkte = new List<DokumentLieferscheinProdukte>();
        }

        public int KundeID { get; set; }

        public short ZeigeLogo { get; set; }

        public short ZeigeSumme { get; set; }

        public DateTime Datum { get; set; }

        public string Waehrung { get; set; }

        public string Betreff { get; set; }

        public string Leistungszeitraum { get; set; }

        public string Bearbeiter { get; set; }

        public string Zahlungsbedingung { get; set; }

        public string ExtraText { get; set; }

        public string Vortext { get; set; }

        public string Schlusstext { get; set; }

        public string Anrede { get; set; }

        public string KundenName { get; set; }

        public string Kontaktperson { get; set; }

        public string Adresse { get; set; }

        public string Plz { get; set; }

        public string Ort { get; set; }

        public string Land { get; set; }

        public string UID { get; set; }

        public string LieferAdresse { get; set; }

        public string Referenz { get; set; }

        /// <summary> Positionen, mit den Pseudo-Positionen Versandkosten (-10), Rabatt (-20) und Abschlag (-30) </summary>
        public List<DokumentLieferscheinProdukte> Produkte { get; set; }
    }

    /// <summary> Eine Position (Tabelle DokumentLieferscheinProdukte) </summary>
    public class DokumentLieferscheinProdukte
    {
        /// <summary> Produkt; -10 Versandkosten, -20 Rabatt, -30 Abschlag </summary>
        public int ProdID { get; set; }

        public string Positionsnummer { get; set; }

        public string HauptGruppe { get; set; }

        public string SubGruppe { get; set; }

        public string Artikelname { get; set; }

        public string Einheit { get; set; }

        public string Beschreibung { get; set; }

        public decimal Menge { get; set; }

        public decimal MwStProzent { get; set; }

        public decimal EinzelpreisNetto { get; set; }

        public decimal RabattProzent { get; set; }

        /// <summary> Positionssumme netto </summary>
        public decimal SummeNetto { get; set; }

        public ProductInfo ProductInfo { get; set; }
    }
}
