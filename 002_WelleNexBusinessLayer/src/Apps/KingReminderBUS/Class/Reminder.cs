namespace WelleNex.BusinessLayer.Apps.KingReminderBUS.Class
{
    /// <summary>
    /// Eine Mahnstufe (Tabelle Reminders); die Stufe ist der Index in der Liste der Mahnstufen
    /// </summary>
    public class Reminder
    {
        public string Bezeichnung { get; set; }

        public string Betreff { get; set; }

        public string Mahntext { get; set; }

        /// <summary>
        /// Tage bis zur nächsten Mahnstufe
        /// </summary>
        public int Frist { get; set; }

        public decimal Gebuehr { get; set; }
    }
}
