/*
 * Holds shared constants with no behaviour. CredentialType enumerates a base tier (Smart, Plus,
 * Premium) combined with add-ons, encoded in fixed arithmetic blocks, and PublicConst gathers
 * string constants used as status codes, folder names, setting keys, document text keys and file
 * names. Callers compare or look up against these values, so changing a string or the enum order
 * changes what that code matches.
 */
namespace WelleNex.BusinessLayer.Common
{
    #region PublicConstants

    /// <summary>
    /// Only Free, NoSet, Demo and Smart have explicit values; every later member is numbered by
    /// position, so the order is the encoding. Inserting or moving a member shifts all following
    /// values, and any stored or compared number would then name a different member.
    /// </summary>
    public enum CredentialType
    {
        /// <summary>
        /// Free and NoSet are negative and Demo is zero, all outside the numbered tier blocks that
        /// start at Smart = 1.
        /// </summary>
        Free = -2,
        NoSet = -1,

        Demo = 0,

        /// <summary>
        /// Each block of ten runs Smart, Plus, Premium, then seven Statistik and Lager
        /// combinations; here that gives 1 to 10, ending with PremiumStatistikLager = 10. Smart
        /// appears only with Statistik, never with Lager.
        /// </summary>
        Smart = 1,
        Plus,
        Premium,

        SmartStatistik,
        PlusStatistik,
        PlusLager,
        PlusStatistikLager,
        PremiumStatistik,
        PremiumLager,
        PremiumStatistikLager,

        /// <summary>
        /// Teamwork adds 10 to the base value: SmartTeamwork = 1 + 10 = 11,
        /// PremiumStatistikLagerTeamwork = 10 + 10 = 20.
        /// </summary>
        SmartTeamwork,
        PlusTeamwork,
        PremiumTeamwork,

        SmartStatistikTeamwork,
        PlusStatistikTeamwork,
        PlusLagerTeamwork,
        PlusStatistikLagerTeamwork,
        PremiumStatistikTeamwork,
        PremiumLagerTeamwork,
        PremiumStatistikLagerTeamwork,

        /// <summary>
        /// Kassenbuch adds 20, and this block repeats the Teamwork variants, so it spans 21 to 40;
        /// for example PremiumLagerTeamworkKassenbuch = 9 + 10 + 20 = 39.
        /// </summary>
        SmartKassenbuch,
        PlusKassenbuch,
        PremiumKassenbuch,

        SmartStatistikKassenbuch,
        PlusStatistikKassenbuch,
        PlusLagerKassenbuch,
        PlusStatistikLagerKassenbuch,
        PremiumStatistikKassenbuch,
        PremiumLagerKassenbuch,
        PremiumStatistikLagerKassenbuch,
        SmartTeamworkKassenbuch,
        PlusTeamworkKassenbuch,
        PremiumTeamworkKassenbuch,
        SmartStatistikTeamworkKassenbuch,
        PlusStatistikTeamworkKassenbuch,
        PlusLagerTeamworkKassenbuch,
        PlusStatistikLagerTeamworkKassenbuch,
        PremiumStatistikTeamworkKassenbuch,
        PremiumLagerTeamworkKassenbuch,
        PremiumStatistikLagerTeamworkKassenbuch,

        /// <summary>
        /// Eingangsrechnungen adds 40 and repeats all earlier combinations, spanning 41 to 80; for
        /// example PlusStatistikKassenbuchEingangsrechnungen = 5 + 20 + 40 = 65.
        /// </summary>
        SmartEingangsrechnungen,
        PlusEingangsrechnungen,
        PremiumEingangsrechnungen,

        SmartStatistikEingangsrechnungen,
        PlusStatistikEingangsrechnungen,
        PlusLagerEingangsrechnungen,
        PlusStatistikLagerEingangsrechnungen,
        PremiumStatistikEingangsrechnungen,
        PremiumLagerEingangsrechnungen,
        PremiumStatistikLagerEingangsrechnungen,

        SmartTeamworkEingangsrechnungen,
        PlusTeamworkEingangsrechnungen,
        PremiumTeamworkEingangsrechnungen,

        SmartStatistikTeamworkEingangsrechnungen,
        PlusStatistikTeamworkEingangsrechnungen,
        PlusLagerTeamworkEingangsrechnungen,
        PlusStatistikLagerTeamworkEingangsrechnungen,
        PremiumStatistikTeamworkEingangsrechnungen,
        PremiumLagerTeamworkEingangsrechnungen,
        PremiumStatistikLagerTeamworkEingangsrechnungen,

        SmartKassenbuchEingangsrechnungen,
        PlusKassenbuchEingangsrechnungen,
        PremiumKassenbuchEingangsrechnungen,

        SmartStatistikKassenbuchEingangsrechnungen,
        PlusStatistikKassenbuchEingangsrechnungen,
        PlusLagerKassenbuchEingangsrechnungen,
        PlusStatistikLagerKassenbuchEingangsrechnungen,
        PremiumStatistikKassenbuchEingangsrechnungen,
        PremiumLagerKassenbuchEingangsrechnungen,
        PremiumStatistikLagerKassenbuchEingangsrechnungen,

        SmartTeamworkKassenbuchEingangsrechnungen,
        PlusTeamworkKassenbuchEingangsrechnungen,
        PremiumTeamworkKassenbuchEingangsrechnungen,

        SmartStatistikTeamworkKassenbuchEingangsrechnungen,
        PlusStatistikTeamworkKassenbuchEingangsrechnungen,
        PlusLagerTeamworkKassenbuchEingangsrechnungen,
        PlusStatistikLagerTeamworkKassenbuchEingangsrechnungen,
        PremiumStatistikTeamworkKassenbuchEingangsrechnungen,
        PremiumLagerTeamworkKassenbuchEingangsrechnungen,
        /// <summary>
        /// The last member carries every add-on: 10 + 10 + 20 + 40 = 80.
        /// </summary>
        PremiumStatistikLagerTeamworkKassenbuchEingangsrechnungen
    }

    /// <summary>
    /// Used only as a holder of const strings; const members are read through the type name, never
    /// through an instance.
    /// </summary>
    public struct PublicConst
    {
        /// <summary>
        /// These status codes are the strings "0" and "1", so compare them as text, not as numbers.
        /// </summary>
        public const string RechnungStatusUnbezahlt = "0";
        public const string RechnungStatusBezahlt = "1";

        public const string FULL_APP_NAME = "WelleNex 2013";

        public const string WELLENEX_FOLDERNAME = "WelleNex GmbH";
        public const string KINGNOTES_FOLDERNAME = "KingNotes";

        /// <summary>
        /// Keys for settings; the part before the hyphen groups them, as in VAT-Val1 to VAT-Val3
        /// plus VAT-Default.
        /// </summary>
        public const string SETTINGS_MAIN_CURRENCY = "Currency-standard";
        public const string SETTINGS_MAIN_VAT1 = "VAT-Val1";
        public const string SETTINGS_MAIN_VAT2 = "VAT-Val2";
        public const string SETTINGS_MAIN_VAT3 = "VAT-Val3";
        public const string SETTINGS_MAIN_DEFAULTVAT = "VAT-Default";
        public const string SETTINGS_MAIN_NETTGROSS = "Document-NettGross";
        public const string SETTINGS_MAIN_DECIMALPLACES = "Format-DecimalPlaces";

        public const string SETTINGS_MAIN_MICROENTERPRICE = "Extra-MicroEnterprice";
        public const string SETTINGS_MAIN_ROUNDER5 = "Extra-Round5";

        /// <summary>
        /// Each document kind has a pair of keys, a subject and a start number, following the same
        /// Document- pattern.
        /// </summary>
        public const string SETTINGS_MAIN_BESTELLUNG_SUBJECT = "Document-BestellungSubject";
        public const string SETTINGS_MAIN_BESTELLUNG_STARTNR = "Document-StartBestellungNr";

        public const string SETTINGS_MAIN_INVOICESUBJECT = "Document-InvoiceSubject";
        public const string SETTINGS_MAIN_INVOICESTARTNR = "Document-StartInvoiceNr";

        public const string SETTINGS_MAIN_OFFERSUBJECT = "Document-OfferSubject";
        public const string SETTINGS_MAIN_OFFERSTARTNR = "Document-StartOfferNr";

        public const string SETTINGS_MAIN_ORDERSUBJECT = "Document-OrderSubject";
        public const string SETTINGS_MAIN_ORDERSTARTNR = "Document-StartOrderNr";

        public const string SETTINGS_MAIN_DELIVERYNOTESUBJECT = "Document-DeliveryNoteSubject";
        public const string SETTINGS_MAIN_DELIVERYNOTESTARTNR = "Document-StartDeliveryNoteNr";

        public const string SETTINGS_MAIN_CREDITNOTESUBJECT = "Document-CreditNoteSubject";
        public const string SETTINGS_MAIN_CREDITNOTESTARTNR = "Document-StartCreditNoteNr";

        public const string SETTINGS_MAIN_USEREXTRATEXT = "Application-UserExtraText";

        /// <summary>
        /// Unlike its neighbours, this key uses the UserVariables- prefix rather than Application-.
        /// </summary>
        public const string SETTINGS_MAIN_EEXTRATEXTNAME = "UserVariables-ExtraText";
        public const string SETTINGS_MAIN_APPCOUNTRY = "Application-Country";

        public const string SETTINGS_MAIN_VIEWERZOOMFACTOR = "Viewer-ZoomFactor";

        /// <summary>
        /// Keys for text blocks on documents, without the hyphenated prefix the setting keys use.
        /// </summary>
        public const string TEXT_DOCUMENTS_PAYCONDITION = "PayCondition";
        public const string TEXT_DOCUMENTS_EXTRATEXT = "ExtraText";
        public const string TEXT_DOCUMENTS_SHORTTEXT = "ShortText";
        public const string TEXT_DOCUMENTS_ENDTEXT = "EndText";

        /// <summary>
        /// Bare file names, with no directory part.
        /// </summary>
        public const string WEBSHOP_XML_SETTING_FILENAME = "KingWebS.xml";
        public const string WEBSHOP_CSV_FILENAME = "shop.csv";
    }
    #endregion
}
