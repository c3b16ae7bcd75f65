using System;

namespace WelleNex.BusinessLayer.Apps.KingReminderBUS.Class
{
    /// <summary>
    /// Eine verschickte Mahnung (Tabelle ReminderLogs)
    /// </summary>
    public class ReminderLog
    {
        public int ID { get; set; }

        /// <summary>
        /// ID der Rechnung (Spalte REID)
        /// </summary>
        public int RechnungID { get; set; }

        public int KundeID { get; set; }

        public DateTime Datum { get; set; }

        public string Betreff { get; set; }

        public string Bezeichnung { get; set; }

        public string Kommentar { get; set; }

        public string Variablen { get; set; }

        public string Felder { get; set; }

        /// <summary>
        /// z.B. Brief, E-Mail
        /// </summary>
        public string Versandtyp { get; set; }

        /// <summary>
        /// Mahnstufe der verschickten Mahnung
        /// </summary>
        public int Status { get; set; }
    }
}
