/*
 * Locates the WelleNex database and log folders from INI files and the startup path, and stores
 * the result in shared static state. It also reads or writes folder settings in the database's
 * Settings table. SetApplicationInfos drives startup: SetApplicationLevel may first rewrite
 * PublicConst paths, then CheckDatabases resolves the database path through
 * GetWelleNexDatabasePath and fills MainInfo. GetDefaultOrder and WriteDefaultOrder share one
 * static OleDbDataAccess instance, overwrite its connection string on each call and close the
 * connection in a finally block. Failures go to a log file under the application folder, or to a
 * message box when that write fails too.
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using WelleNex.BusinessLayer.Access.Code;


namespace WelleNex.JalreLia.Code
{
    public static class PublicCode
    {
        #region Ini Zeugs

        /// <summary>
        /// Win32 INI reader: fills retVal with at most size characters of the key's value, or with
        /// def when the key or file is missing.
        /// </summary>
        [DllImport("kernel32")]
        public static extern int GetPrivateProfileString(string section, string key,
        	string def, StringBuilder retVal, int size, string filePath);
        [DllImport("kernel32")]
        private static extern int WritePrivateProfileString(string section, string key,
        	string val, string filePath);

        #endregion

        /// <summary>
        /// Appends one pipe-separated line (product version, current time, message, module,
        /// function) to the log file. The path is built on each call, so it follows later changes
        /// to WELLENEX_APP_PATH or APPLICATION_FOLDER.
        /// </summary>
        public static void WriteErrorLog(string Message, string Modul, string Function)
        {
            string AnyErrorMessage = string.Format("{0} | {1} | {2} | {3} | {4}",
                Application.ProductVersion, DateTime.Now, Message, Modul, Function);

            string LogFilePath = PublicConst.WELLENEX_APP_PATH + "\\" + PublicConst.APPLICATION_FOLDER + "\\" + PublicConst.APPLICATION_LOG_FILE;

            try
            {
                if (!File.Exists(LogFilePath))
                    Directory.CreateDirectory(PublicConst.WELLENEX_APP_PATH + "\\" + PublicConst.APPLICATION_FOLDER);

                File.AppendAllText(LogFilePath, AnyErrorMessage + Environment.NewLine);
            }
            catch (Exception ex)
            {
                // The log cannot be written here, so the failure is only reported to the user and
                // no exception leaves this method.
                string Caption = "Error Manager";
                string Message1 = "Achtung, in die log datei konnte nicht gespeichert werden: ";
                string Message2 = "Bitte kontaktieren Sie unser Support.";
                MessageBox.Show(Message1 + ex.Message + Message2, Caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        public const string ModulName = "WelleNex.JalreLia.PublicCode";
        public static string ApplicationLevel = "0";
        public static bool NetworkInUse = false;
        /// <summary>
        /// Built during type initialization, while NetworkInUse still holds its initial false;
        /// later changes to NetworkInUse reach MainInfo only through CheckDatabases.
        /// </summary>
        public static AppInfo MainInfo = new AppInfo(NetworkInUse);
        private static readonly OleDbDataAccess LowDA = new OleDbDataAccess();

        #region Infos fuer Zip Datei

        /// <summary>
        /// Static initializers run once, so the date in these backup names is the day the class was
        /// first used, not the day a backup is made.
        /// </summary>
        public static string ZIPFileName = "WelleNex-Sicherung_" + DateTime.Now.ToString("yyyy_MM_dd") + ".zip";
        public static string ZIPFileNameKingNotes = "KingNotes-Sicherung_" + DateTime.Now.ToString("yyyy_MM_dd") + ".zip";

        #endregion

        #region Ini Pfad

        /// <summary>
        /// Returns the network database folder when the INI has InUse=1 under Network; for example,
        /// Path \\server\share gives \\server\share\Database. Returns empty when the network is
        /// off, or when the INI is missing, in which case an empty message is also logged.
        /// </summary>
        private static string NetworkPathInUse(string WelleNexIniFileName)
        {
            if (!File.Exists(WelleNexIniFileName))
            {
                WriteErrorLog("", ModulName, "NetworkPathInUse");
                return "";
            }

            string NetworkPathInUse = "";

            string NetworkInUse = GetIniValue("Network", "InUse", WelleNexIniFileName);
            if (NetworkInUse == "1")
                NetworkPathInUse = Path.Combine(GetIniValue("Network", "Path", WelleNexIniFileName), PublicConst.WELLENEX_DATABASE_FOLDER);

            return NetworkPathInUse;
        }

        public static string GetIniValue(string Section, string Key, string IniFile)
        {
            try
            {
                // The 255-character buffer cuts off longer values; surrounding whitespace is
                // trimmed, and any exception yields an empty string.
                StringBuilder temp = new StringBuilder(255);
                GetPrivateProfileString(Section, Key, "", temp, 255, IniFile);

                return temp.ToString().Trim();
            }
            catch { return ""; }
        }

        /// <summary>
        /// An empty result from NetworkPathInUse selects the local AppPath\Database folder. A
        /// non-empty one also sets NetworkInUse, which CheckDatabases copies into MainInfo. With an
        /// empty WELLENEX_APP_PATH no INI is read and the result is empty.
        /// </summary>
        public static string GetWelleNexDatabasePath()
        {
            string AmOrdnerpfad = PublicConst.WELLENEX_APP_PATH;
            string WelleNexDatabasePath;

            if (!string.IsNullOrEmpty(AmOrdnerpfad))
            {
                //Pfad wird aus der Ini gelesen
                string WelleNexIniFilePath = Path.Combine(AmOrdnerpfad, PublicConst.WELLENEX_INI_FILE);
                WelleNexDatabasePath = NetworkPathInUse(WelleNexIniFilePath);

                if (string.IsNullOrEmpty(WelleNexDatabasePath))
                    //lokale Installation
                    WelleNexDatabasePath = Path.Combine(AmOrdnerpfad, PublicConst.WELLENEX_DATABASE_FOLDER);
                else
                    NetworkInUse = true;

                return WelleNexDatabasePath;
            }
            else
            {
                return "";
            }
        }

        #endregion

        public static void SetApplicationInfos(string[] ExtraApplications)
        {
            // Order matters: SetApplicationLevel may change WELLENEX_APP_PATH and
            // APPLICATION_FOLDER, which CheckDatabases and the log path then use.
            SetApplicationLevel();
            CheckDatabases();

            // ValneRia Infos holen und in die Klasse einfügen
            foreach (string item in ExtraApplications)
            {
                // KingNotes is looked up as a sibling folder of the application path. For
                // C:\Apps\WelleNex, the INI read is C:\Apps\KingNotes\settings.ini, and its Path
                // key under KingNotesNetwork becomes the network path.
                if (item == "KingNotes")
                {
                    // ValneRia Verzeichnis
                    string KingNotesPath = PublicConst.WELLENEX_APP_PATH.Substring(0, PublicConst.WELLENEX_APP_PATH.LastIndexOf(Path.DirectorySeparatorChar) + 1) + "KingNotes";

                    MainInfo.KingNotesNetworkPath = GetIniValue("KingNotesNetwork", "Path", Path.Combine(KingNotesPath, PublicConst.WELLENEX_INI_FILE));
                }
            }
        }

        private static void CheckDatabases()
        {
            // pfad zur Datenbank holen und schauen ob die Datenbank vorhanden ist
            MainInfo.WelleNexDatabasePath = GetWelleNexDatabasePath();
            // WelleNexDatabaseExist is only cleared here and never set to true, so on success it
            // keeps whatever MainInfo already holds.
            if (!File.Exists(MainInfo.WelleNexDatabasePath + @"\" + PublicConst.WELLENEX_DATABASE))
            {
                WriteErrorLog("WelleNex-Datenbank nicht gefunden.", ModulName, "CheckDatabases");
                MainInfo.WelleNexDatabaseExist = false;
            }

            // Daten zum Netzwerk holen
            MainInfo.UseNetwork = NetworkInUse;
            // NetworkPath is the database path with the Database folder removed, e.g.
            // \\server\share\Database becomes \\server\share.
            if (MainInfo.UseNetwork)
                MainInfo.NetworkPath = MainInfo.WelleNexDatabasePath.Replace(Path.DirectorySeparatorChar + PublicConst.WELLENEX_DATABASE_FOLDER, "");
        }

        /// <summary>
        /// Without settings.ini next to the executable, the level becomes 1 and the app path moves
        /// one folder up, e.g. C:\Apps\WelleNex\Bin becomes C:\Apps\WelleNex. With the INI present,
        /// a non-empty Folder key replaces APPLICATION_FOLDER.
        /// </summary>
        private static void SetApplicationLevel()
        {
            string ini_Folder = "";

            // INI von WelleNex holen
            string WelleNexIniFilePath = Path.Combine(Application.StartupPath, PublicConst.WELLENEX_INI_FILE);
            if (File.Exists(WelleNexIniFilePath))
                ini_Folder = GetIniValue(PublicConst.APPLICATION_FOLDER, "Folder", WelleNexIniFilePath);
            else
                ApplicationLevel = "1";

            if (ApplicationLevel == "0")
            {
                if (!string.IsNullOrEmpty(ini_Folder))
                    PublicConst.APPLICATION_FOLDER = ini_Folder;
            }
            else
            {
                PublicConst.WELLENEX_APP_PATH = Application.StartupPath.Substring(0, Application.StartupPath.LastIndexOf(Path.DirectorySeparatorChar));
            }
        }

        /// <summary>
        /// Doubles single quotes so that a value stays inside its SQL string literal, e.g. O'Neil
        /// becomes O''Neil; null passes through, and string.Format then writes it as empty.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        public static string GetDefaultOrder(string OrderType, string ConnectionString)
        {
            string errorMsg = "";

            try
            {
                LowDA.ConnString = ConnectionString;

                string errMsg = LowDA.OpenConnection();
                if (errMsg.Length > 0)
                    throw new Exception(errMsg);

                errorMsg = LowDA.ErrorString;

                if (errorMsg == string.Empty)
                {
                    #region Read Sicherung Ordner

                    string sql = string.Format("SELECT [Val] FROM Settings WHERE [Section] = 'Folder' AND [Key] = '{0}'", EscapeSql(OrderType));

                    // A missing row gives null, which is returned as an empty string; a database
                    // error is logged and also ends in the empty string below.
                    string FolderResult = (string)LowDA.GetSingleResult(sql);
                    errorMsg = LowDA.ErrorString;

                    if (errorMsg == string.Empty)
                        return (FolderResult == null) ? "" : FolderResult;
                    else
                        WriteErrorLog(errorMsg, ModulName, "GetDefaultOrder : " + OrderType);

                    #endregion
                }
            }
            catch (Exception ex)
            {
                WriteErrorLog(ex.Message, ModulName, "GetDefaultOrder : " + OrderType);
            }
            finally
            {
                LowDA.CloseConnection();
            }

            return "";
        }

        public static bool WriteDefaultOrder(string NewValue, string OrderType, string ConnectionString)
        {
            string errorMsg = "";

            try
            {
                LowDA.ConnString = ConnectionString;

                string errMsg = LowDA.OpenConnection();
                if (errMsg.Length > 0)
                    throw new Exception(errMsg);

                // pruefen obs eine kompatible Datenbank ist
                errorMsg = LowDA.ErrorString;

                string sql;
                int ReturnInt;
                try
                {
                    // Probes for the DokumentAuftrag table. Any failure here shows a message box
                    // and returns false, and the finally block still closes the connection.
                    sql = "SELECT count(*) from DokumentAuftrag";
                    ReturnInt = (int)LowDA.GetSingleResult(sql);
                }
                catch (Exception)
                {
                    MessageBox.Show("Sie versuchen eine Datensicherung mit einer Vorgängerversion.\nDies ist leider NICHT möglich. Es können nur WelleNex 2011 Datensicherungen erstellt werden.");
                    return false;
                }

                if (errorMsg == string.Empty)
                {
                    #region Write Sicherung Ordner

                    // Updates first and inserts only when no row matched, so each OrderType keeps
                    // a single Folder row. True means either the update touched a row or the
                    // insert succeeded without an error string.
                    sql = string.Format("UPDATE Settings SET Val = '{0}' WHERE [Section] = 'Folder' AND [Key] = '{1}'", EscapeSql(NewValue), EscapeSql(OrderType));

                    int Count = LowDA.UpdateData(sql);
                    errorMsg = LowDA.ErrorString;

                    if (errorMsg == string.Empty)
                    {
                        if (Count == 0)
                        {
                            sql = string.Format("INSERT INTO Settings ([Val], [Section], [Key]) VALUES ('{0}', 'Folder', '{1}')", EscapeSql(NewValue), EscapeSql(OrderType));

                            Count = LowDA.UpdateData(sql);
                            errorMsg = LowDA.ErrorString;

                            if (Count != 0 && errorMsg == string.Empty)
                                return true;
                            else
                                WriteErrorLog(errorMsg, ModulName, "WriteDefaultOrder : " + OrderType);
                        }
                        else
                            return true;
                    }
                    else
                        WriteErrorLog(errorMsg, ModulName, "WriteDefaultOrder : " + OrderType);

                    #endregion
                }
            }
            catch (Exception ex)
            {
                WriteErrorLog(ex.Message, ModulName, "WriteDefaultOrder : " + OrderType);
            }
            finally
            {
                LowDA.CloseConnection();
            }

            return false;
        }
    }

}
