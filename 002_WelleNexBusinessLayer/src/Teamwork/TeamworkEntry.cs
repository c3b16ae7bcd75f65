using System;
using System.Collections.Generic;

namespace WelleNex.BusinessLayer.Teamwork
{
    /// <summary>
    /// Aufgabe (Tabelle TeamworkEntry) samt Kategorie, Lösungen und Team Zuordnungen
    /// </summary>
    [Serializable]
    public class TeamworkEntry
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public StatusFlag Status { get; set; }

        public TeamworkCategory Category { get; set; }

        /// <summary> Dringend </summary>
        public bool Urgent { get; set; }

        /// <summary> Bearbeiter </summary>
        public int Editor_ID { get; set; }

        public DateTime Created { get; set; }

        public List<TeamworkSolution> Solutions { get; set; }

        public List<Communitys> Communitys { get; set; }

        public TeamworkEntry()
        {
            Category = new TeamworkCategory();
        }
    }
}
