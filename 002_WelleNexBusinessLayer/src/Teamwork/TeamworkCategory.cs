using System;

namespace WelleNex.BusinessLayer.Teamwork
{
    /// <summary>
    /// Kategorie einer Aufgabe (Tabelle TeamworkCategory)
    /// </summary>
    [Serializable]
    public class TeamworkCategory
    {
        public int ID { get; set; }

        public string Name { get; set; }

        /// <summary> Reihenfolge </summary>
        public int Index { get; set; }

        public TeamworkIcon Icon { get; set; }
    }
}
