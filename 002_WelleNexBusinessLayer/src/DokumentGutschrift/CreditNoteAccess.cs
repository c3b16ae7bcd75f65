using WelleNex.BusinessLayer.Common;
using WelleNex.BusinessLayer.Document;

namespace WelleNex.BusinessLayer.DokumentGutschrift
{
    /// <summary> Datenzugriff auf eine Gutschrift (Tabellen DokumentGutschrift und DokumentGutschriftProdukte) </summary>
    public class CreditNoteAccess : BaseManager
    {
        public CreditNoteAccess(string database) : base(database) { }

        /// <summary> Liest eine Gutschrift mit den Positionen und berechnet den Bruttobetrag; null, wenn es die ID nicht gibt </summary>
        public Document.Document GetCreditNoteById(int id)
        {
            var doc = new Document.Document();
            if (DocumentReader.Read(LowDA, doc, "DokumentGutschrift", string.Format(DocumentReader.PRODUKTE_QUERY, "DokumentGutschriftProdukte"), id) == null) return null;

            doc.Calculate();
            return doc;
        }
    }
}
