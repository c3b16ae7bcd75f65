using System;
using System.Collections.Generic;

namespace WelleNex.BusinessLayer.Documents
{
    /// <summary>
    /// Was Auftragsbestätigung, Gutschrift und Lieferschein zum Drucken gemeinsam haben:
    /// der Kopf mit Kunde und Texten, und die Positionen (TProdukt)
    /// </summary>
    public abstract class DokumentKopf<TProdukt>
    {
        protected DokumentKopf()
        {
            this.Produkte = new List<TProdukt>();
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
        public List<TProdukt> Produkte { get; set; }
    }

    /// <summary> Eine Position eines Dokuments (Tabellen Dokument...Produkte) </summary>
    public abstract class DokumentPosition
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

        public ProductInfo ProductInfo { get; set; }
    }
}
