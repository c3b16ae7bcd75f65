namespace WelleNex.BusinessLayer.Ansprechpartner
{
    /// <summary>
    /// Ansprechpartner eines Lieferanten, Spediteurs oder Kunden (Tabelle Ansprechpartner)
    /// </summary>
    public class Ansprechpartner
    {
        public int ID { get; set; }

        /// <summary>
        /// ID des Lieferanten, Spediteurs oder Kunden (siehe FremdIdTyp)
        /// </summary>
        public int FremdID { get; set; }

        /// <summary>
        /// Typ der FremdID (siehe AnspechpartnerTyp)
        /// </summary>
        public int FremdIdTyp { get; set; }

        public string Vorname { get; set; }

        public string Nachname { get; set; }

        public string Funktion { get; set; }

        public string Telefon { get; set; }

        public string Mobil { get; set; }

        public string Email { get; set; }

        public string Adresse { get; set; }

        public int PLZ { get; set; }

        public string Ort { get; set; }

        public string Firma { get; set; }
    }
}
