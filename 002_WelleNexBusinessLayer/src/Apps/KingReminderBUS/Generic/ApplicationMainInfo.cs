/*
 * Plain value struct holding a currency symbol and two float VAT percentages.
 */
namespace WelleNex.BusinessLayer.Apps.KingReminderBUS.Generic
{
    public struct ApplicationMainInfo
    {
        public string CurrencySymbol;
        public float VATPercentage1;
        public float VATPercentage2;
    }
}
