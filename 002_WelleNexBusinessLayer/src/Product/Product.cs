using System.Runtime.Serialization;

namespace WelleNex.BusinessLayer.Product
{
    /// <summary>
    /// Produkt (Tabelle Products); wird für die tiefe Kopie im StockManager serialisiert
    /// </summary>
    [DataContract]
    public class Product
    {
        [DataMember]
        public int ID { get; set; }

        /// <summary>
        /// Lagerbestand
        /// </summary>
        [DataMember]
        public decimal StockTot { get; set; }

        /// <summary>
        /// Lagerbestand wird geführt
        /// </summary>
        [DataMember]
        public bool UseStock { get; set; }
    }
}
