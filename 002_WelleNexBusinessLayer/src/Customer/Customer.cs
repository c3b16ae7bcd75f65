namespace WelleNex.BusinessLayer.Customer
{
    /// <summary> Ein Kunde (Tabelle Customers) </summary>
    public class Customer
    {
        public int ID { get; set; }

        public string Nummer { get; set; }

        public string Salutation { get; set; }

        public string Company { get; set; }

        /// <summary> Kontaktperson </summary>
        public string Receiver { get; set; }

        public string Address { get; set; }

        public string PostCode { get; set; }

        public string City { get; set; }

        public string Country { get; set; }

        public string UIDNr { get; set; }

        public string DeliveryAddress { get; set; }

        public string SteuerNr { get; set; }

        public string Email { get; set; }

        public string Telefon { get; set; }

        public string Telefax { get; set; }

        public string TelefonPrivat { get; set; }

        public string TelefonHandy { get; set; }
    }
}
