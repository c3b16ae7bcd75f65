using System;

namespace WelleNex.BusinessLayer.Teamwork
{
    /// <summary>
    /// Arbeitszeit, die auf eine Aufgabe gebucht ist (Tabelle TeamworkTimePerEntry)
    /// </summary>
    [Serializable]
    public class TeamworkTimePerEntry
    {
        public int ID { get; set; }

        public int Entry_ID { get; set; }

        public int Employee_ID { get; set; }

        public DateTime Date { get; set; }

        /// <summary> Dauer (Spalte Period) </summary>
        public TimeSpan Peroid { get; set; }

        public string Work { get; set; }

        /// <summary> Abgerechnet </summary>
        public bool Cleared { get; set; }

        /// <summary> Rechnung, -1 = keine </summary>
        public int Bill_ID { get; set; }

        public TeamworkTimePerEntry()
        {
            Bill_ID = -1;
        }
    }
}
