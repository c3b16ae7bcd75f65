using System;
using System.Collections.Generic;

namespace WelleNex.BusinessLayer.Product
{
    /// <summary>
    /// Wareneingang (Kopf) mit seinen Produkten (Tabelle Wareneingang)
    /// </summary>
    public class Wareneingang
    {
        public Wareneingang()
        {
            Datum = DateTime.Now;
            Produkte = new List<WareneingangProdukt>();
        }

        public int ID { get; set; }

        public int Bestellung_ID { get; set; }

        public DateTime Datum { get; set; }

        public string Kommentar { get; set; }

        public string Lieferant { get; set; }

        public List<WareneingangProdukt> Produkte { get; set; }
    }
}
