namespace WelleNex.BusinessLayer.Product
{
    /// <summary>
    /// Produkt eines Wareneingangs (Tabelle WareneingangProdukte)
    /// </summary>
    public class WareneingangProdukt
    {
        public int ID { get; set; }

        public int Wareneingang_ID { get; set; }

        public int Produkt_ID { get; set; }

        public decimal Menge { get; set; }
    }
}
