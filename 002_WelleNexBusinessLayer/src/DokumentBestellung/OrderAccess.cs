using WelleNex.BusinessLayer.Common;
using WelleNex.BusinessLayer.Document;

namespace WelleNex.BusinessLayer.DokumentBestellung
{
    /// <summary> Datenzugriff auf eine Bestellung (Tabellen DokumentBestellung und DokumentBestellungProdukte) </summary>
    public class OrderAccess : BaseManager
    {
        public OrderAccess(string database) : base(database) { }

        /// <summary> Liest eine Bestellung mit den Positionen und berechnet den Bruttobetrag; null, wenn es die ID nicht gibt </summary>
        public Document.Document GetOrderById(int id)
        {
            var doc = new Document.Document();
            if (DocumentReader.Read(LowDA, doc, "DokumentBestellung", string.Format(DocumentReader.PRODUKTE_QUERY, "DokumentBestellungProdukte"), id) == null) return null;

            doc.Calculate();
            return doc;
        }
    }
}
