using System;

namespace WelleNex.BusinessLayer.Teamwork
{
    /// <summary>
    /// Arbeitstag eines Mitarbeiters (Tabelle TeamworkTime)
    /// </summary>
    [Serializable]
    public class TeamworkTime
    {
        public int ID { get; set; }

        public int Employee_ID { get; set; }

        public DateTime Date { get; set; }

        public TeamworkTimeCategory Category { get; set; }

        public DateTime Start { get; set; }

        public DateTime End { get; set; }

        /// <summary> Pause </summary>
        public TimeSpan Break { get; set; }

        public string Work { get; set; }
    }
}
