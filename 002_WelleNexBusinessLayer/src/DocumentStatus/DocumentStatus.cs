using System;

namespace WelleNex.BusinessLayer.DocumentStatus
{
    /// <summary> Ein Eintrag im Statusjournal eines Dokuments (Tabelle DocumentStatus) </summary>
    public class DocumentStatus
    {
        public DocumentStatus()
        {
            this.Comment = string.Empty;
            this.CreateTime = DateTime.Now;
            this.RememberDate = DateTime.Now;
        }

        public int ID { get; set; }

        public int DocumentID { get; set; }

        public DocumentFlag DocumentType { get; set; }

        public string Comment { get; set; }

        public DateTime CreateTime { get; set; }

        /// <summary> Erinnerung aktiv </summary>
        public bool RememberMe { get; set; }

        /// <summary> Datum der Erinnerung </summary>
        public DateTime RememberDate { get; set; }
    }
}
