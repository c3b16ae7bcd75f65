using System;

namespace WelleNex.BusinessLayer.Teamwork
{
    /// <summary>
    /// Lösung zu einer Aufgabe (Tabelle TeamworkSolution)
    /// </summary>
    [Serializable]
    public class TeamworkSolution
    {
        public int ID { get; set; }

        public int Entry_ID { get; set; }

        public string Description { get; set; }
    }
}
