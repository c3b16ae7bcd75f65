namespace WelleNex.BusinessLayer.StandardTexts
{
    /// <summary>
    /// Ein Standardtext (Tabelle StandardTexts): Kategorie, Name (Key) und Text (Val)
    /// </summary>
    public class StandardTexts
    {
        public int ID { get; set; }

        public string Category { get; set; }

        public string Key { get; set; }

        public string Val { get; set; }

        /// <summary>
        /// Schlüssel im Format Category-Key
        /// </summary>
        public string FullKey
        {
            get { return Category + "-" + Key; }
        }
    }
}
