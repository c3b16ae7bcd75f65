using WelleNex.BusinessLayer.Common;
using WelleNex.BusinessLayer.Document;

namespace WelleNex.BusinessLayer.DokumenteAuftrag
{
    /// <summary> Datenzugriff auf einen Auftrag (Tabellen DokumentAuftrag und DokumentAuftragProdukte) </summary>
    public class ContractAccess : BaseManager
    {
        public ContractAccess(string database) : base(database) { }

        /// <summary> Liest einen Auftrag mit den Positionen und berechnet den Bruttobetrag; null, wenn es die ID nicht gibt </summary>
        public Document.Document GetContractById(int id)
        {
            var doc = new Document.Document();
            if (DocumentReader.Read(LowDA, doc, "DokumentAuftrag", string.Format(DocumentReader.PRODUKTE_QUERY, "DokumentAuftragProdukte"), id) == null) return null;

            doc.Calculate();
            return doc;
        }
    }
}
