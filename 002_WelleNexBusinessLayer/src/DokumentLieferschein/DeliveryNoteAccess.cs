using WelleNex.BusinessLayer.Common;
using WelleNex.BusinessLayer.Document;

namespace WelleNex.BusinessLayer.DokumentLieferschein
{
    /// <summary> Datenzugriff auf einen Lieferschein (Tabellen DokumentLieferschein und DokumentLieferscheinProdukte) </summary>
    public class DeliveryNoteAccess : BaseManager
    {
        public DeliveryNoteAccess(string database) : base(database) { }

        /// <summary> Liest einen Lieferschein mit den Positionen und berechnet den Bruttobetrag; null, wenn es die ID nicht gibt </summary>
        public Document.Document GetDeliveryNoteById(int id)
        {
            var doc = new Document.Document();
            if (DocumentReader.Read(LowDA, doc, "DokumentLieferschein", string.Format(DocumentReader.PRODUKTE_QUERY, "DokumentLieferscheinProdukte"), id) == null) return null;

            doc.Calculate();
            return doc;
        }
    }
}
