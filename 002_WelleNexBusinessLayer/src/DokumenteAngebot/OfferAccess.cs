using WelleNex.BusinessLayer.Common;
using WelleNex.BusinessLayer.Document;

namespace WelleNex.BusinessLayer.DokumenteAngebot
{
    /// <summary> Datenzugriff auf ein Angebot (Tabellen Offers und OffRptDetails) </summary>
    public class OfferAccess : BaseManager
    {
        public OfferAccess(string database) : base(database) { }

        /// <summary> Liest ein Angebot mit den Positionen und berechnet den Bruttobetrag; null, wenn es die ID nicht gibt </summary>
        public Document.Document GetOfferByID(int id)
        {
            var doc = new Document.Document();
            if (DocumentReader.Read(LowDA, doc, "Offers", string.Format(DocumentReader.DETAILS_QUERY, "OffRptDetails", "KVID"), id) == null) return null;

            doc.Calculate();
            return doc;
        }
    }
}
