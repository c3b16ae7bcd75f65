using System;

namespace WelleNex.BusinessLayer.Access.Classes
{
    /// <summary>
    /// Eine Kasse des Kassenbuchs (Tabelle BuchhaltungKassenbuchKasse)
    /// </summary>
    public class KassenbuchKasse
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public int ResetStyle { get; set; }

        public decimal Anfangssaldo { get; set; }
    }

    /// <summary>
    /// Eine Buchung des Kassenbuchs (Tabelle BuchhaltungKassenbuchEintrag)
    /// </summary>
    public class KassenbuchEintrag
    {
        public int ID { get; set; }

        public DateTime Datum { get; set; }

        public string Nummer { get; set; }

        /// <summary> Kasse (BuchhaltungKassenbuchKasse.ID) </summary>
        public int Kasse { get; set; }

        public string Buchungstext { get; set; }

        public string Bearbeiter { get; set; }

        public decimal Einnahmen { get; set; }

        public decimal Ausgaben { get; set; }

        public decimal Umsatzsteuer { get; set; }
    }
}
