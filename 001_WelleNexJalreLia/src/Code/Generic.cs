using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace WelleNex.JalreLia.Code
{
   public static class  Generic
   {
      /// <summary>
         /// LibImport: Liest einen Wert aus einer .ini-Datei:
         /// "[Section], Key=Wert" -> Entspricht C#-Rückgabe von "Wert" beim Aufruf für "[Section]" und "Key"
         /// </summary>
         /// <param name="Section">Abschnitt in der .ini-Datei</param>
         /// <param name="Key">Der gesuchte Schlüssel</param>
         /// <param name="DefaultValue">Der Wert, der zurückgeliefert wird, falls der gesuchte Key nicht gefunden wurde.</param>
         /// <param name="StringBuilderToSetResultIn">StringBuilder, in den das Ergebnis gesetzt wird (Verwendung nur intern)</param>
         /// <param name="IntegerToSetSizeOfSBToIn">Ein Integer der die Größe des sb anpasst</param>
         /// <param name="FullPathOfPerferencesIniFile">Pfad der .ini-Datei</param>
         /// <returns>Das Ergebnis als Integer</returns>
         [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
         static extern int GetPrivateProfileString(string Section, string Key, string DefaultValue,
                                                      StringBuilder StringBuilderToSetResultIn,
                                                      int IntegerToSetSizeOfSBToIn,
                                                      String FullPathOfPerferencesIniFile);

         /// <summary>
         /// Diese Funktion liest alle Ordner und Dateien aus, die gesichert oder wiederhergestellt werden sollen.
         /// </summary>
         /// <param name="Application">Name des Programms. zb: WelleNex oder KingNotes</param>
         /// <returns>Eine vollständige Liste der Elemente</returns>
         private static List<BackupElement> GetLocalElements(string Application)
         {
            // Unknown application names yield an empty list. Type and Category are compared later
            // as exact strings ("Folder"/"File", "Data"/"Template").
            List<BackupElement> elements = new List<BackupElement>();

            #region WelleNex

            if ( Application == "WelleNex" )
            {
               elements.Add(new BackupElement("Database", "Folder", "Data"));
               elements.Add(new BackupElement("list", "Folder", "Data"));

               elements.Add(new BackupElement("reports", "Folder", "Template"));
               elements.Add(new BackupElement("templates", "Folder", "Template"));

               elements.Add(new BackupElement("Artikelbilder", "Folder", "Data"));
               elements.Add(new BackupElement("Produkte", "Folder", "Data"));
               elements.Add(new BackupElement("Teamwork", "Folder", "Data"));
               elements.Add(new BackupElement("newsletter", "Folder", "Data"));
               elements.Add(new BackupElement("Eingangsrechnungen", "Folder", "Data"));
               elements.Add(new BackupElement("KingPayments", "Folder", "Data"));

               elements.Add(new BackupElement("settings.ini", "File", "Data"));
               elements.Add(new BackupElement("mandanten.ini", "File", "Data"));
            }

            #endregion

            #region KingNotes

            if ( Application == "KingNotes" )
            {
               elements.Add(new BackupElement("briefe", "Folder", "Data"));
               elements.Add(new BackupElement("textbausteine", "Folder", "Data"));
               elements.Add(new BackupElement("vorlagen", "Folder", "Data"));

               elements.Add(new BackupElement("briefdaten.mdb", "File", "Data"));
            }

            #endregion

            return elements;
         }

      /// <summary>
      /// Diese Funktion liest alle Ordner und Dateien aus, die gesichert oder wiederhergestellt werden sollen.
      /// </summary>
      /// <param name="Application">Name des Programms. zb: WelleNex oder KingNotes</param>
      /// <returns>Eine vollständige Liste der Elemente</returns>
      private static List<BackupElement> GetNetworkElements(string Application)
      {
         // Network elements are a subset of the local ones. Unknown names yield an empty list.
         List<BackupElement> elements = new List<BackupElement>();

         if ( Application == "WelleNex" )
         {
            elements.Add(new BackupElement("Database", "Folder", "Data"));
            elements.Add(new BackupElement("list", "Folder", "Data"));
            elements.Add(new BackupElement("Artikelbilder", "Folder", "Data"));
         }

         if ( Application == "KingNotes" )
         {
            elements.Add(new BackupElement("briefdaten.mdb", "File", "Data"));
         }

         return elements;
      }

         /// <summary>
         /// Diese Funktion erstellt ein Backup, bei dem Fall das KingNotes noch Datenbestände enthält, wird es, fall gewünscht,
         /// auch gesichert.
         /// Dabei ist aus programm-technischen Gründen kein paralleles Sichern möglich. 
         /// Das WelleNex-Backup wird also von diesem sequenziell gesondert aufgerufen
         /// </summary>
         /// <param name="LocalBackupPath">Ausgewhälter Ort für das Backup (lokal)</param>
         /// <param name="BackupKingNotesData">Wenn ja, wird auch wenn vorhanden KingNotes-Datenbestände sichern</param>
         internal static void CreateBackup(string LocalBackupPath, bool BackupKingNotesData)
         {
            DialogResult result = DialogResult.Yes;

            // A non-empty result means at least one target zip already exists, and the text is the
            // question to ask.
            string localZIPView = CheckIfFileAlreadyExist(LocalBackupPath, BackupKingNotesData);

            #region Vorhandenen Datei soll überschrieben werden

            if ( localZIPView != "" )
            {
               result = MessageBox.Show(localZIPView, "Hinweis", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
            }

            #endregion

            // Runs only after consent to overwrite, or when nothing exists, and only for a
            // non-empty path.
            if ( result == DialogResult.Yes && LocalBackupPath != "" )
            {
               string zipError = "";

               #region DefaultVorgabe schreiben

               // The chosen folder is stored only when it differs from the current default. A
               // failed write ends the backup before any control changes.
               if ( LocalBackupPath != DefaultBackupOrder )
               {
                  bool ret = PublicCode.WriteDefaultOrder(LocalBackupPath, "Backup", ConnectionString);

                  zipError = "Falsche Datenbank.";
                  if ( !ret ) return;
                  DefaultBackupOrder = LocalBackupPath;
               }

               #endregion

               mainForm.ManageControls(true, false, false);

               ProgressControlsData(ApplicationTask.Backup, TaskState.InProgress, BackupKingNotesData, "");

               #region WelleNex-Backup

               // WelleNexStruktur initialisieren

            List<BackupElement> localElement, networkElement;

            localElement = GetLocalElements("WelleNex");
            networkElement = GetNetworkElements("WelleNex");

            BackupData bkData = new BackupData("WelleNex");

            bkData.LocalSourcePath = PublicConst.WELLENEX_APP_PATH;
            bkData.NetworkSourcePath = PublicCode.MainInfo.NetworkPath;
            bkData.LocalDestinationPath = LocalBackupPath;
            bkData.ZIPFileName = PublicCode.ZIPFileName;
            bkData.LocalElement = localElement;
            bkData.NetworkElement = networkElement;

            string info;

            // Plain substring check, case-sensitive: a destination inside the WelleNex folder is
            // rejected because the archive would be written into the tree being archived.
            if ( bkData.LocalDestinationPath.Contains(bkData.LocalSourcePath) )
            {
               info = "Bitte wählen Sie einen anderen Ort für Ihr Backup.\r\nDas speichern in das WelleNex Verzeichnis kann zu unerwünschten\r\nMehrfachspeicherungen führen.";
               ProgressControlsData(ApplicationTask.Backup, TaskState.FinishedWithError, BackupKingNotesData, info);
               return;
            }

            // With BackupWelleNexData false the main zip is skipped. A failed CreateZip that
            // leaves ErrorString empty does not stop the backup.
            if ( BackupWelleNexData && !BackupMan.CreateZip(bkData) )
            {
               zipError = BackupMan.ErrorString;

               if ( zipError != "" )
               {
                  ProgressControlsData(ApplicationTask.Backup, TaskState.FinishedWithError, BackupKingNotesData,
                                       zipError);
                  BackupMan.ErrorString = "";

                  return;
               }
            }

            // Mandantenpfade auslesen
            var mandantIni = Path.Combine(PublicConst.WELLENEX_APP_PATH, "mandanten.ini");
            // Mandants are archived only together with WelleNex data.
            var mandants = BackupWelleNexData ? GetMandanten(mandantIni) : new List<Tuple<string, string, string, string>>();
            foreach (var mandant in mandants)
            {
               // BackupData is a struct reused across mandants, so every field the zip step reads
               // is set again here. With id "3" and name "mllerco", Application and PostFix become
               // "Mandant_3_mllerco".
               bkData.Application = "Mandant_" + mandant.Item1 + "_" + mandant.Item2;
               bkData.PostFix = bkData.Application;

               bkData.LocalSourcePath = mandant.Item3;
               // A mandant without an active network path gets "" instead of null.
               bkData.NetworkSourcePath = mandant.Item4 ?? "";
               bkData.LocalDestinationPath = LocalBackupPath;
               bkData.ZIPFileName = PublicCode.ZIPFileName;
               // Mandants reuse the WelleNex element lists, so the same folders and files are
               // archived for each mandant.
               bkData.LocalElement = localElement;
               bkData.NetworkElement = networkElement;

               // Any mandant failure ends the whole backup, including the KingNotes part. This
               // holds even when ErrorString is empty, unlike the main WelleNex zip.
               if ( !BackupMan.CreateZip(bkData) )
               {
                  ProgressControlsData(ApplicationTask.Backup, TaskState.FinishedWithError, BackupKingNotesData, BackupMan.ErrorString);
                  BackupMan.ErrorString = "";

                  return;
               }
            }

            if ( BackupKingNotesData )
            {
               localElement = GetLocalElements("KingNotes");
               networkElement = GetNetworkElements("KingNotes");

               bkData.Application = "KingNotes";
               // Clears the mandant postfix left over in the reused struct.
               bkData.PostFix = "";
               bkData.LocalSourcePath = Path.Combine(GetApplicationPath("KingNotes"), "Daten");
               bkData.NetworkSourcePath = PublicCode.MainInfo.KingNotesNetworkPath;
               bkData.LocalDestinationPath = LocalBackupPath;
               bkData.ZIPFileName = PublicCode.ZIPFileNameKingNotes;
               bkData.LocalElement = localElement;
               bkData.NetworkElement = networkElement;

               if ( !BackupMan.CreateZip(bkData) )
               {
                  zipError = BackupMan.ErrorString;

                  if ( zipError != "" )
                  {
                     ProgressControlsData(ApplicationTask.Backup, TaskState.FinishedWithError, BackupKingNotesData,
                                          zipError);
                     BackupMan.ErrorString = "";

                     return;
                  }
               }
            }

            // For a successful backup the message text is built from the flags, and InfoMessage is
            // not shown.
            ProgressControlsData(ApplicationTask.Backup, TaskState.FinishedWithSuccess, BackupKingNotesData, zipError);

            #endregion
         }
      }

         /// <summary>
         /// Sammele die aktiven Networkpfade für jeden Mandaten und die Pfad IDs
         /// </summary>
         /// <param name="ini">Pfad der .ini-Datei</param>
         /// <returns>
         ///    Das Ergebnis ist ein Liste aus [Tuple] ID, Mandantenname, Pfad, NetworkPath
         /// </returns>
         public static List<Tuple<string, string, string, string>> GetMandanten(string ini)
         {
            // Collects section names from header lines only. "[Mandant_3]" yields "Mandant_3".
            // Lines of two characters or fewer, or with surrounding spaces, are skipped. A missing
            // file yields an empty list.
            var results =
               (from line in File.Exists(ini) ? File.ReadLines(ini) : new string[0]
               where line.Length > 2 && line[0] == '[' && line[line.Length - 1] == ']'
               select line.Substring(1, line.Length - 2)).ToArray();

            var mandants = new List<Tuple<string, string, string, string>>();

            foreach (var m in results)
            {
               if (m.StartsWith("Mandant_"))
               {
                  string id = m.Substring("Mandant_".Length);
                  // The name is lowercased and reduced to a-z and 0-9, so "Müller & Co" becomes
                  // "mllerco". It becomes part of the archive name, so only these characters reach
                  // it.
                  string mandantName = new string(ReadIniValue(m, "name", "", ini).ToLower().Where( c => (c >= 'a' && c <= 'z') || (c >= '0' && c <= '9')).ToArray());
                  // The mandant folder comes from the section id alone, not from a value in the
                  // ini file.
                  string mPath = Path.Combine(PublicConst.WELLENEX_APP_PATH, "Mandanten", id)  ;
                  string mPathIni = Path.Combine(mPath, "settings.ini");
                  string network = null;
                  // The network path is taken only when InUse is exactly "1". Otherwise it stays
                  // null, which callers must handle.
                  if (ReadIniValue("Network", "InUse", "0", mPathIni) == "1")
                  {
                     network = ReadIniValue("Network", "Path", "", mPathIni);
                  }
                  mandants.Add(Tuple.Create(id, mandantName, mPath, network));
               }
            }

            return mandants;
         }

         /// <summary>
         /// LibImport: Liest einen Wert aus einer .ini-Datei:
         /// "[Section], Key=Wert" -> Entspricht C#-Rückgabe von "Wert" beim Aufruf für "[Section]" und "Key"
         /// </summary>
         /// <param name="Section">Abschnitt in der .ini-Datei</param>
         /// <param name="Key">Der gesuchte Schlüssel</param>
         /// <param name="DefaultValue">Der Wert, der zurückgeliefert wird, falls der gesuchte Key nicht gefunden wurde</param>
         /// <param name="FileName">Pfad der .ini-Datei</param>
         /// <returns>Das Ergebnis als String</returns>
         private static string ReadIniValue(string Section, string Key, string DefaultValue, string FileName)
         {
            // The buffer holds 500 characters. GetPrivateProfileString cuts longer values to fit,
            // including the terminating null.
            var sb = new StringBuilder(500);
            Generic.GetPrivateProfileString(Section, Key, DefaultValue, sb, 500, FileName);
            return sb.ToString();
         }

      /// <summary>
      /// Die ausgewählte .zip-Datei wird in den Programmordner entpackt.
      /// Alle Daten werden wiederhergestellt und ggf. Dateien überschrieben.
      /// </summary>
      /// <param name="ZipRecoveryPath">Pfad der .zip-Datei</param>
      /// <param name="Application">Name für die Datensicherung (zb: WelleNex, KingNotes)</param>
      /// <param name="Category">Enthält schlüsselwort welche Datensätze wiederhergestellt werden sollen (zb: Data, Template)</param>
      /// <param name="NetworkCopy">Soll das File auch im Netzpfad wiederhergestellt werden</param>
      /// <param name="LocalDestinationPath">Falls nicht angegeben wird WELLENEX_APP_PATH verwendet</param>
      /// <param name="zipPrefix">Für Mandantenbearbeitung, zb Mandant_1_TW</param>
      internal static void Recovery(string ZipRecoveryPath, string Application, string Category, bool NetworkCopy, string LocalDestinationPath = null, string zipPrefix = "")
      {
         List<BackupElement> localElement = null, networkElement = null;

         // An empty Category leaves localElement null, so nothing is restored locally.
         if ( Category != "" ) localElement = GetLocalElements(Application);

         // Network elements are set only when a network copy was requested. Otherwise the list
         // stays null.
         if ( NetworkCopy ) networkElement = GetNetworkElements(Application);

         #region WelleNex

         if ( Application == "WelleNex" )
         {
            if ( LocalDestinationPath == null ) LocalDestinationPath = PublicConst.WELLENEX_APP_PATH;

            // "All" keeps every element. Any other value keeps only elements whose Category
            // matches exactly, e.g. "Template" keeps reports and templates.
            if ( Category != "All" && Category != "" )
            {
               List<BackupElement> locals = new List<BackupElement>();

               foreach ( BackupElement s in localElement )
               {
                  if ( s.Category == Category ) locals.Add(s);
               }
               localElement = locals;
            }
         }

         #endregion

         #region KingNotes

         if ( Application == "KingNotes" )
         {
            // For KingNotes the passed destination is always replaced by the KingNotes "Daten"
            // folder.
            LocalDestinationPath = Path.Combine(GetApplicationPath("KingNotes"), "Daten");
         }

         #endregion

         BackupData bkData = new BackupData(Application);

         bkData.LocalDestinationPath = LocalDestinationPath;
         bkData.ZIPFileName = ZipRecoveryPath;
         bkData.LocalElement = localElement;
         bkData.NetworkElement = networkElement;

         mainForm.ManageControls(true, false, false);
         ProgressControlsData(ApplicationTask.Recovery, TaskState.InProgress, true, "");

         bool isRecovered = BackupMan.RecoverZip(bkData, zipPrefix);
         string info = "";
         bool isKingNotes = Application == "KingNotes";

         #region Wiederherstellung erfolgreich

         if ( isRecovered )
         {
            bool reportsIsSelected = false;

            // The loop tolerates a null list, which an empty Category produces.
            for ( int i = 0; localElement != null && i < localElement.Count; i++ )
            {
               if ( localElement[i].Category == "Template" && localElement[i].Name == "reports" )
               {
                  reportsIsSelected = true;
                  break;
               }
            }

            #region RptMain-Anpassung an den Rechnernamen

            if ( reportsIsSelected )
            {
               try
               {
                  // Example: base "C:\Prog\WelleNex" on machine "PC01" gives
                  // "C:\Prog\WelleNex\reports\PC01_RptMain_1.lst" and "..._2.lst".
                  const string NEW = @"{0}\reports\{1}_RptMain_{2}.lst";

                  string originalFileName, newFileName;

                  originalFileName = LocalDestinationPath + @"\reports\RptMain.lst";
                  newFileName = string.Format(NEW, LocalDestinationPath, Environment.MachineName, 1);

                  // Copies overwrite existing machine-specific files.
                  File.Copy(originalFileName, newFileName, true);

                  newFileName = string.Format(NEW, LocalDestinationPath, Environment.MachineName, 2);

                  File.Copy(originalFileName, newFileName, true);
               }
               catch (Exception ex )
               {
                  // A failed copy is only written to the console. The recovery still reports
                  // success.
                  Console.WriteLine(ex.Message);
               }
               }

            #endregion

            mainForm.ManageControls(true, false, false);
            info = "Der Vorgang ist abgeschlossen." + Environment.NewLine + Environment.NewLine
                   + "Alle Daten wurden fehlerfrei wiederhergestellt.";

            ProgressControlsData(ApplicationTask.Recovery, TaskState.FinishedWithSuccess, isKingNotes, info);
         }

         #endregion

         #region Fehlermeldung bei Wiederherstellung

         else
         {
            info = "Beim Wiederherstellen der Daten ist ein Fehler aufgeterten." + Environment.NewLine +
                          Environment.NewLine + BackupMan.ErrorString;

            mainForm.ManageControls(true, false, false);
            ProgressControlsData(ApplicationTask.Recovery, TaskState.FinishedWithError, isKingNotes, info);
            BackupMan.ErrorString = "";
         }

         #endregion
      }

      /// <summary>
      /// Diese Funktion führt eine Datenbankoptimierung (WelleNex, KingNotes) durch.
      /// </summary>
      /// <param name="KingNotesExist">Ist KingNotes verfügbar, soll eine Optimierung auch mit KingNotes stattfinden</param>
      public static void OptimizeDatabase(bool KingNotesExist)
      {
         ProgressControlsData(ApplicationTask.Optimize, TaskState.InProgress, KingNotesExist, "");

         #region DB-Strings festlegen

         // Keys are fixed, distinct labels, so Add cannot meet a duplicate. Hashtable enumeration
         // order is not insertion order, so the order of the success list is not fixed.
         Hashtable dbCol = new Hashtable();

         // Two-stage template: the first Format inserts a literal "{0}" so the result is
         // "{0}\Database\main.mdb", which is then filled with a base path, e.g.
         // "C:\Prog\WelleNex\Database\main.mdb".
         string dbString = string.Format(@"{0}\{1}\{2}", @"{0}", "Database", "main.mdb");

         string tmp = string.Format(dbString, PublicConst.WELLENEX_APP_PATH);
         if ( File.Exists(tmp) ) dbCol.Add("WelleNex - Datenbank", tmp);

         if ( PublicCode.MainInfo.NetworkPath != "" )
         {
            tmp = string.Format(dbString, PublicCode.MainInfo.NetworkPath);
            if ( File.Exists(tmp) ) dbCol.Add("WelleNex - Datenbank (Netzwerk)", tmp);
         }

         if ( KingNotesExist )
         {
            dbString = string.Format(@"{0}\{1}\{2}", @"{0}", "Daten", "briefdaten.mdb");

            // Derives the sibling folder of the WelleNex path, e.g. "C:\Prog\WelleNex" gives
            // "C:\Prog\KingNotes". Requires at least one directory separator in the path, because
            // LastIndexOf returning -1 makes Substring throw.
            tmp = PublicConst.WELLENEX_APP_PATH.Substring(0, PublicConst.WELLENEX_APP_PATH.LastIndexOf(Path.DirectorySeparatorChar));
            tmp += @"\KingNotes";
            tmp = string.Format(dbString, tmp );

            if ( File.Exists(tmp) ) dbCol.Add("KingNotes - Datenbank", tmp);

            if ( !string.IsNullOrEmpty(PublicCode.MainInfo.KingNotesNetworkPath) )
            {
               tmp = string.Format(dbString, PublicCode.MainInfo.KingNotesNetworkPath);
               if ( File.Exists(tmp) ) dbCol.Add("KingNotes - Datenbank (Netzwerk)", tmp);
            }
         }

         #endregion

         #region Datenbankoptimierung

         List<string> successList = new List<string>();

         Cursor.Current = Cursors.WaitCursor;

         foreach ( DictionaryEntry de in dbCol )
         {
            string db = de.Value.ToString();

            // Index 0 is the source database and index 1 the temporary target, e.g. "...\main.mdb"
            // and "...\main_temp.mdb". BackupMan.Optimize receives both as one state object.
            string[] cs = new string[]
                             {
                                "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + db,
                                "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + db.Replace(".mdb", "_temp.mdb")
                             };

            WaitCallback wcb = new WaitCallback(BackupMan.Optimize);

            ThreadPool.QueueUserWorkItem(wcb, cs);

            // Waits on the UI thread until the worker sets OptFlag, pumping messages so the form
            // stays responsive. Databases are therefore compacted one at a time, never in
            // parallel.
            while ( !BackupMan.OptFlag )
            {
               System.Windows.Forms.Application.DoEvents();
            }

            // Must be reset before the next database is queued, otherwise the next wait loop would
            // exit at once with the previous result.
            BackupMan.OptFlag = false;
            bool ret = BackupMan.OptSuccess;

            BackupMan.DeleteTempDb(ret, db);

            if ( ret ) successList.Add(de.Key.ToString());
         }

         Cursor.Current = Cursors.Default;

         // ErrorString is read only once, after all databases. An error from any one of them
         // selects the error branch even if others succeeded.
         string info = BackupMan.ErrorString;

         #endregion

         #region Fehlermeldung

         if ( info == "" )
         {
            mainForm.ManageControls(true, false, false);

            if ( successList.Count > 0 )
            {
               info = "Folgende Datenbanken wurden optimiert:" + Environment.NewLine;

               for ( int i = 0; i < successList.Count; i++ )
                  info = info + Environment.NewLine + "-> " + successList[i];

               ProgressControlsData(ApplicationTask.Optimize, TaskState.FinishedWithSuccess, KingNotesExist, info);
            }
               // keine Datenbank hinterlegt
            else
            {
               info = "Es wurde keine Datenbank gefunden!" + Environment.NewLine + Environment.NewLine +
                             "Überprüfen Sie bitte die Datenbanken";

               ProgressControlsData(ApplicationTask.Optimize, TaskState.FinishedWithError, KingNotesExist, info);
            }
         }

            // Fehler beim Öffnen der Datenbank
         else
         {
            mainForm.ManageControls(true, false, false);
            ProgressControlsData(ApplicationTask.Optimize, TaskState.FinishedWithError, KingNotesExist, info);
            BackupMan.ErrorString = "";
         }

         #endregion
      }

      /// <summary>
      /// Starts as finished so that no task counts as running before the first report.
      /// </summary>
      public static TaskState CurrentProgressState = TaskState.FinishedWithSuccess;

      /// <summary>
      /// Enthält die Statusinformationen von JalreLia - setzt abhängige Controls
      /// </summary>
      /// <param name="Task">Inhalt: Backup oder Recovery</param>
      /// <param name="State">Inhalt: Status - inProgress, FinishedWithSuccess, FinishedWithError</param>
      /// <param name="BackupKingNotesData">Faktor ob auch die KingNotes-Daten gesichert werden sollen</param>
      /// <param name="InfoMessage">Sonstige Infos</param>
      internal static void ProgressControlsData(
         ApplicationTask Task, TaskState State, bool BackupKingNotesData, string InfoMessage)
      {
         // The last reported state is kept for other code to query.
         CurrentProgressState = State;

         string pText = "";

         // The three state checks are independent. Each sets its own view and header text.
         if ( State == TaskState.InProgress )
         {
            RefreshFormView(false, false, true);

            switch ( Task )
            {
               case ApplicationTask.Backup:
                  mainForm.lblProgressHeader.Text = "Sicherung wird angelegt";
                  break;
               case ApplicationTask.Optimize:
                  mainForm.lblProgressHeader.Text = "Datenbanken werden optimiert";
                  break;
               case ApplicationTask.Recovery:
                  mainForm.lblProgressHeader.Text = "Daten werden wiederhergestellt";
                  break;
               default:
                  mainForm.lblProgressHeader.Text = "";
                  break;
            }
         }

         if ( State == TaskState.FinishedWithSuccess )
         {
            RefreshFormView(true, false, false);

            switch ( Task )
            {
               case ApplicationTask.Backup:
                  {
                     mainForm.lblProgressHeader.Text = "Backup durchgeführt";

                     pText = "Folgende Sicherungen wurden angelegt:" + Environment.NewLine;

                     // The summary is built from the flags and configured paths, not from the
                     // archives actually written. Network lines appear only when a network path is
                     // set.
                     if ( BackupWelleNexData )
                     {
                        pText = pText + Environment.NewLine + "--> WelleNex-Sicherung LOKAL";

                        if ( PublicCode.MainInfo.NetworkPath != "" )
                           pText = pText + Environment.NewLine + "--> WelleNex-Sicherung NETZWERK";

                        // KingNotes lines are added inside the WelleNex branch only when KingNotes
                        // data was requested. Without WelleNex data, KingNotes is always listed.
                        if ( BackupKingNotesData )
                        {
                           pText = pText + Environment.NewLine + "--> KingNotes-Sicherung LOKAL";
                           if ( PublicCode.MainInfo.KingNotesNetworkPath != "" )
                              pText = pText + Environment.NewLine + "--> KingNotes-Sicherung NETZWERK";
                        }
                     }
                     else
                     {
                        pText = pText + Environment.NewLine + "--> KingNotes-Sicherung LOKAL";
                        if ( PublicCode.MainInfo.KingNotesNetworkPath != "" )
                           pText = pText + Environment.NewLine + "--> KingNotes-Sicherung NETZWERK";
                     }
                  }
                  break;

               case ApplicationTask.Recovery:
                  {
                     mainForm.lblProgressHeader.Text = "Wiederherstellung durchgeführt";

                     pText = "Die Wiederherstellung wurde " + Environment.NewLine
                             + "erfolgreich abgeschlossen!";
                  }
                  break;

               case ApplicationTask.Optimize:
                  {
                     mainForm.lblProgressHeader.Text = "Datenbankoptimierung durchgeführt";

                     pText = InfoMessage;
                  }
                  break;
            }
         }
         if ( State == TaskState.FinishedWithError )
         {
            RefreshFormView(false, true, false);

            mainForm.lblProgressHeader.Text = "Aktion nicht erfolgreich";

            pText = "Hinweis:" + Environment.NewLine + Environment.NewLine + InfoMessage;
         }

         mainForm.lblProgressInfo.Text = pText;
         // Also resets a wait cursor left over from the optimization.
         Cursor.Current = Cursors.Default;
      }

      /// <summary>
      /// Aktualisiert die Ansicht bei Bedarf. Fehlerhinweisbild wird neu angezeigt oder der laufende Prozess wird angezeigt.
      /// </summary>
      /// <param name="showPicSuccess">Erfolgsbild wird angezeigt</param>
      /// <param name="showPicFailure">Fehlerhinweisbild wird angezeigt</param>
      /// <param name="showProgressIndicator">Ladevorgang anzeigen</param>
      private static void RefreshFormView(bool showPicSuccess, bool showPicFailure, bool showProgressIndicator)
      {
         // The close button and info label are visible only in a finished state, success or
         // failure.
         mainForm.btnCloseAll.Visible = (showPicSuccess || showPicFailure);
         mainForm.lblProgressInfo.Visible = (showPicSuccess || showPicFailure);

         mainForm.picFailure.Visible = showPicFailure;
         mainForm.picSuccess.Visible = showPicSuccess;
         mainForm.progressIndicator1.Visible = showProgressIndicator;

         // The indicator is started or stopped to match its visibility.
         if ( showProgressIndicator ) mainForm.progressIndicator1.Start();
         else mainForm.progressIndicator1.Stop();
      }

      /// <summary>
      /// Prüft ob die zu sichernde Datei bereits vorhanden ist, eine entsprechende Suffix wird dafür zurückgegeben (für MsgBox)
      /// </summary>
      /// <param name="LocalBackupPath">Lokaler Backuppfad</param>
      /// <param name="BackupKingNotesData">Wenn ja, wird auch wenn vorhanden KingNotes-Datenbestände sichern</param>
      /// <returns>String, Prüfungsergebnisse</returns>
      private static string CheckIfFileAlreadyExist(string LocalBackupPath, bool BackupKingNotesData)
      {
         // {0} takes the file name(s), {1} the verb ("ist" or "sind"), and {2} the plural ending
         // ("en" gives "Dateien").
         string temp = @"Die Datei '{0}'" + Environment.NewLine
                       + "{1} in diesem Ordner bereits vorhanden!" + Environment.NewLine + Environment.NewLine
                       + "Wollen Sie die vorhandene Datei{2} überschreiben?      ";

         // An empty string means no target file exists, and callers skip the question.
         string ret = "";

         if ( !BackupKingNotesData )
         {
            if ( File.Exists(Path.Combine(LocalBackupPath, PublicCode.ZIPFileName)) )
               ret = String.Format(temp, PublicCode.ZIPFileName, "ist", "");
         }
         else
         {
            int count = 0;
            string dateiNames = "";

            if ( File.Exists(Path.Combine(LocalBackupPath, PublicCode.ZIPFileName)) )
            {
               count++;
               dateiNames = PublicCode.ZIPFileName;
            }

            if ( File.Exists(Path.Combine(LocalBackupPath, PublicCode.ZIPFileNameKingNotes)) )
            {
               if ( count == 0 )
                  dateiNames = PublicCode.ZIPFileNameKingNotes;
               else
                  dateiNames = dateiNames + "'" + Environment.NewLine + "und '" + PublicCode.ZIPFileNameKingNotes;
               count++;

            }

            // With KingNotes data, count is 0, 1 or 2. A count of 0 leaves the result empty.
            if ( count == 1 )
               ret = String.Format(temp, dateiNames, "ist", "");
            else if ( count == 2 )
               ret = String.Format(temp, dateiNames, "sind", "en");
         }

         return ret;
      }

      /// <summary>
      /// Gibt für das übergebene Programm (WelleNex, KingNotes) den lokalen Installationspfad zurück.
      /// </summary>
      /// <param name="Application">WelleNex oder KingNotes</param>
      /// <returns>Lokaler Programmpfad</returns>
      public static string GetApplicationPath(string Application)
      {
         // Unknown application names yield "".
         string ret = "";

         if ( Application == "WelleNex" )
            ret = PublicConst.WELLENEX_APP_PATH;

         if ( Application == "KingNotes" )
            ret = PublicConst.WELLENEX_APP_PATH.Substring(0, PublicConst.WELLENEX_APP_PATH.LastIndexOf(Path.DirectorySeparatorChar)) + Path.DirectorySeparatorChar + "KingNotes";

         return ret;
      }

      public static string DefaultBackupOrder = "";
      public static BackupManager BackupMan;
      public static string ConnectionString;
      public static MainForm mainForm;

      /// <summary>
      /// Wenn false, werden nur die KingNotes-Datensätze (falls vorhanden), gesichert
      /// </summary>
      public static bool BackupWelleNexData;
   }

   /// <summary>
   /// Struktur: Benötigte Daten für BackupManager
   /// </summary>
   public struct BackupData
   {
      /// <summary>
      /// Programmbezeichnung: WelleNex, KingNotes (im Bezug zum Unterordner im LocalPath)
      /// </summary>
      public string Application;

      /// <summary>
      /// Lokaler Quellpfad
      /// </summary>
      public string LocalSourcePath;

      /// <summary>
      /// Netzwerkquellpfad
      /// </summary>
      public string NetworkSourcePath;

      /// <summary>
      /// Zielpfad für das Backup (egal ob neu erstellt oder wiederhergestellt)
      /// </summary>
      public string LocalDestinationPath;

      /// <summary>
      /// Netzzielpfad für das Backup (egal ob neu erstellt oder wiederhergestellt)
      /// </summary>
      public string NetworkDestinationPath;

      /// <summary>
      /// Dateiname des zu erstellenden .zip-Backups
      /// </summary>
      public string ZIPFileName;

      /// <summary>
      /// Ordner/Dateien, welche lokal gesichert/wiederhergestellt werden sollen
      /// </summary>
      public List<BackupElement> LocalElement;

      /// <summary>
      /// Ordner/Dateien, welche im Netzwerk gesichert/wiederhergestellt werden sollen
      /// </summary>
      public List<BackupElement> NetworkElement;

      public string PostFix;

      /// <summary>
      /// Initialisierung der Struktur
      /// </summary>
      /// <param name="application">Für eventuelle Unterordnerstruktur innerhalb des Backup-Ordners</param>
      public BackupData(string application)
      {
         // Strings start as "" rather than null. The element lists stay null until assigned.
         Application = application;
         LocalSourcePath = "";
         NetworkSourcePath = "";
         LocalDestinationPath = "";
         NetworkDestinationPath = "";
         ZIPFileName = "";
         PostFix = "";
         LocalElement = null;
         NetworkElement = null;
      }
   }

   /// <summary>
   /// Enthält die nötigen Daten für das Backup/ die Wiederherstellung
   /// </summary>
   public struct AppInfo
   {
      /// <summary>
      /// .Mdb (jet-Datenbank) für WelleNex ist vorhanden
      /// </summary>
      public bool WelleNexDatabaseExist;

      /// <summary>
      /// Enthält den lokalen Backup-Pfad in Progdata/gespeichert von WelleNex (WelleNex\settings\WelleNex.ini)
      /// </summary>
      public string WelleNexDatabasePath;

      /// <summary>
      /// Enthält den Netzwerk-Backup-Pfad in Progdata/gespeichert von WelleNex (WelleNex\settings\WelleNex.ini) - für KingNotes
      /// </summary>
      public string KingNotesNetworkPath;

      /// <summary>
      /// Enthält den Netzwerk-Pfad in Progdata/gespeichert von WelleNex (WelleNex\settings\WelleNex.ini)
      /// </summary>
      public string NetworkPath;

      /// <summary>
      /// Wird das Netzwerk-Pfad genutzt?
      /// </summary>
      public bool UseNetwork;

      /// <summary>
      /// Initialisierung der Member
      /// </summary>
      /// <param name="networkInUse">Wird das Netzwerk-Pfad genutzt?</param>
      public AppInfo(bool networkInUse)
      {
         UseNetwork = networkInUse;
         NetworkPath = "";
         // The database is assumed to exist until set otherwise.
         WelleNexDatabaseExist = true;
         WelleNexDatabasePath = "";
         KingNotesNetworkPath = "";
      }
   }

   /// <summary>
   /// Struktur für Ordner/Dateien, welche verarbeitet werden
   /// </summary>
   public struct BackupElement
   {
      /// <summary>
      /// Name des Ordners/der Datei, welche verarbeitet wird
      /// </summary>
      public string Name;

      /// <summary>
      /// Datei oder Ordner?
      /// </summary>
      public string Type;

      /// <summary>
      /// Um welche gröbere Kategorie sollte es sich handeln: Data, Template
      /// </summary>
      public string Category;

      /// <summary>
      /// Initialisierung der Member
      /// </summary>
      /// <param name="name">
      /// Name des Ordners/der Datei, welche verarbeitet wird
      /// </param>
      /// <param name="type">
      /// Datei oder Ordner?
      /// </param>
      /// <param name="category">
      /// Um welche gröbere Kategorie sollte es sich handeln: Data, Template
      /// </param>
      public BackupElement(string name, string type, string category)
      {
         Name = name;
         Type = type;
         Category = category;
      }
   }

}
