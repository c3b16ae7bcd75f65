using System;
using System.Globalization;
using System.Linq;
using WelleNex.BusinessLayer.Setting;

namespace WelleNex.BusinessLayer.Common
{
    /// <summary>
    /// Werte, die das aufrufende Programm für die gesamte Business-Schicht setzt,
    /// und die daraus abgeleiteten gemeinsamen Objekte.
    /// </summary>
    public static class CommonCode
    {
        #region Variables

        private static string _fullPathDataSource;
        private static SettingManager2 _settingsCache;

        #endregion Variables

        #region Vom Programm gesetzte Werte

        /// <summary>
        /// Voller Pfad der Datenbank main.mdb; ein neuer Pfad verwirft den SettingsCache.
        /// </summary>
        public static string FullPathDataSource
        {
            get { return _fullPathDataSource; }
            set
            {
                _fullPathDataSource = value;
                _settingsCache = null;
            }
        }

        /// <summary>
        /// Voller Pfad der settings.ini
        /// </summary>
        public static string WELLENEX_INI_PATH { get; set; }

        /// <summary>
        /// Ordner der Log-Dateien (log.txt)
        /// </summary>
        public static string WELLENEX_LOGFILES_FOLDER { get; set; }

        /// <summary>
        /// Standard-Druckvorlage (.lst)
        /// </summary>
        public static string MAIN_REPORT_FILE { get; set; }

        /// <summary>
        /// Das Programm läuft als Remote-Client
        /// </summary>
        public static bool IS_REMOTE { get; set; }

        #endregion Vom Programm gesetzte Werte

        #region Dokumente

        /// <summary>
        /// Namen der Dokumente in der Reihenfolge von ActionLogger.DocumentTyp;
        /// die Settings-Sektion der Standardtexte ist "Document" + Name.
        /// </summary>
        public static readonly string[] ImplementedDocumentName =
        {
            "",
            "Rechnung",
            "Angebot",
            "Auftragsbestätigung",
            "Lieferschein",
            "Gutschrift",
            "Bestellung"
        };

        #endregion Dokumente

        #region Einstellungen

        /// <summary>
        /// Zwischenspeicher aller Einstellungen der Datenbank FullPathDataSource
        /// </summary>
        public static SettingManager2 SettingsCache
        {
            get { return _settingsCache ?? (_settingsCache = new SettingManager2(FullPathDataSource)); }
        }

        /// <summary>
        /// Ländereinstellung der Anwendung (Application-Country) mit MwSt-Sätzen und Währung aus den Settings
        /// </summary>
        public static CountrySetting ApplicationCountrySetting
        {
            get
            {
                var cs = GetCountrySetting("");
                new SettingManager(FullPathDataSource).CheckVatValuesAndCurrency(ref cs);
                return cs;
            }
        }

        /// <summary>
        /// Liefert die Ländereinstellung zu einem Land, angegeben als Kultur (de-AT),
        /// als Ländercode (AT) oder als Ländername (Österreich, Austria).
        /// </summary>
        public static CountrySetting GetCountrySetting(string country)
        {
            country = (country ?? "").Trim();
            if (country != "")
            {
                // deutschsprachige Kulturen zuerst, damit "AT" de-AT und nicht en-AT liefert
                var cultures = CultureInfo.GetCultures(CultureTypes.SpecificCultures)
                    .OrderBy(c => c.TwoLetterISOLanguageName == "de" ? 0 : 1);
                foreach (var culture in cultures)
                {
                    var region = new RegionInfo(culture.Name);
                    if (String.Equals(culture.Name, country, StringComparison.OrdinalIgnoreCase)
                        || String.Equals(region.TwoLetterISORegionName, country, StringComparison.OrdinalIgnoreCase)
                        || String.Equals(region.NativeName, country, StringComparison.OrdinalIgnoreCase)
                        || String.Equals(region.EnglishName, country, StringComparison.OrdinalIgnoreCase))
                    {
                        return new CountrySetting(culture.Name, region.ISOCurrencySymbol);
                    }
                }
            }

            return new CountrySetting(country, "");
        }

        #endregion Einstellungen
    }
}
