/*
 * Holds the file and folder names the application builds its paths from. WELLENEX_APP_PATH and
 * APPLICATION_FOLDER are mutable static fields that SetApplicationLevel can overwrite at startup.
 */
namespace WelleNex.JalreLia.Code
{
    public static class PublicConst
    {
        public const string WELLENEX_DATABASE = "main.mdb";
        public const string WELLENEX_DATABASE_FOLDER = "Database";

        public const string VALNERIA_DATABASE = "briefdaten.mdb";
        public const string VALNERIA_DATABASE_FOLDER = "Daten";

        public const string WELLENEX_INI_FILE = "settings.ini";

        public static string WELLENEX_APP_PATH = System.Windows.Forms.Application.StartupPath;
        /// <summary>
        /// Connection-string format whose {0} takes the full path of the .mdb file.
        /// </summary>
        public static string WELLENEX_DB_PROVIDER = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Persist Security Info=False";

        public static string APPLICATION_FOLDER = "JalreLia";
        public static string RECOVERY_TEMP_FOLDER = "Temp";

        public static string APPLICATION_SETTINGS_FILE = "IniJalreLia.ini";
        public static string APPLICATION_LOG_FILE = "LogJalreLia.log";
    }
}
