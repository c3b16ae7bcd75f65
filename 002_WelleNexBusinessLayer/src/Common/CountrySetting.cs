namespace WelleNex.BusinessLayer.Common
{
    /// <summary>
    /// Länderspezifische Einstellungen: Mehrwertsteuersätze, Währung und Kultur
    /// </summary>
    public class CountrySetting
    {
        /// <summary>
        /// Mehrwertsteuersätze, Index 1 bis 3 (VAT-Val1 .. VAT-Val3)
        /// </summary>
        public decimal[] Vat { get; private set; }

        /// <summary>
        /// Standard-Mehrwertsteuersatz
        /// </summary>
        public decimal DefaultVat { get; set; }

        /// <summary>
        /// Währung, z.B. EUR
        /// </summary>
        public string CurrencyCode { get; set; }

        /// <summary>
        /// Name der Kultur, z.B. de-AT
        /// </summary>
        public string CultureName { get; private set; }

        public CountrySetting(string cultureName, string currencyCode)
        {
            Vat = new decimal[4];
            CultureName = cultureName;
            CurrencyCode = currencyCode;
        }
    }
}
