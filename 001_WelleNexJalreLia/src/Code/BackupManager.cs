/*
 * Packs selected folders and files into one backup ZIP and restores them, using the C1Zip library.
 * CreateZip writes two temporary archives next to the target file, one for local and one for
 * network elements, then stores them as entries inside the backup file and deletes them.
 * RecoverZip reverses this through UnzipEntries. UnzipEntries extracts the matching inner archive
 * into a temporary folder under the application startup path and unpacks the requested elements
 * there. It then checks any restored Access database and only afterwards copies everything to the
 * destination; RecoverZip clears the folder at the end. Caught failures are logged through
 * PublicCode.WriteErrorLog and reported as a false result, a null list or ErrorString.
 */
using C1.C1Zip;
using WelleNex.BusinessLayer.Access.Code;
using System.Windows.Forms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;

namespace WelleNex.JalreLia.Code
{
    /// <summary>
    /// Keeps no archive handles between calls: each method opens its own C1ZipFile, and the only
    /// state shared across calls is the error text and the two flags written by Optimize.
    /// </summary>
    public class BackupManager
    {
        /// <summary>
        /// Module name passed to every WriteErrorLog call in this class, so log entries can be
        /// traced back here.
        /// </summary>
        private const string ModulName = "WelleNex.JalreLia.BackupManager";
        /// <summary>
        /// Last error message. CreateZip, AddFile, UnzipEntries, DeleteTempDb and Optimize
        /// overwrite it, and only RecoverZip clears it, at its start. After other calls it may
        /// still hold an older message.
        /// </summary>
        private string _ErrorString = "";
        /// <summary>
        /// Set to true by Optimize when it finishes, whether compaction worked or not. Nothing in
        /// this class resets it, so a caller polling it has to clear it through OptFlag before
        /// another run.
        /// </summary>
        private bool _OptFlag = false;
        /// <summary>
        /// Result of the last Optimize run. It starts true, so it only has meaning once OptFlag is
        /// true.
        /// </summary>
        private bool _OptSuccess = true;

        /// <summary>
        /// Win32 INI reader used by ReadIniValue. It writes the value, or the given default when
        /// the key is missing, into the buffer, cut to the buffer size.
        /// </summary>
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(
           string section, string key, string def,
           StringBuilder retVal, int size, string filePath);

        public bool OptFlag
        {
            get { return _OptFlag; }
            set { _OptFlag = value; }
        }

        public bool OptSuccess
        {
            get { return _OptSuccess; }
            set { _OptSuccess = value; }
        }

        public string ErrorString
        {
            get { return _ErrorString; }
            set { _ErrorString = value; }
        }

        /// <summary>
        /// Inserts the optional postfix and the network marker before the last four characters,
        /// which are treated as the extension. Example: C:\B\Backup.zip with postfix X gives
        /// C:\B\Backup_X_Netzwerk.zip; with a blank postfix it gives C:\B\Backup_Netzwerk.zip. A
        /// name shorter than four characters makes Insert throw.
        /// </summary>
        private string BuildNetworkName(string ZipFileName, string postfix)
        {
            if (!string.IsNullOrWhiteSpace(postfix))
                postfix = "_" + postfix;

            return ZipFileName.Insert(ZipFileName.Length - 4, postfix + "_Netzwerk");
        }

        /// <summary>
        /// Same scheme as BuildNetworkName with the local marker, so Backup.zip and postfix X give
        /// Backup_X_Lokal.zip. CreateZip, DeleteTempBackupFiles and the containment check all
        /// rebuild names through these two methods, so they must stay in step with the suffix that
        /// UnzipEntries looks for.
        /// </summary>
        private string BuildLocalName(string ZipFileName, string postfix)
        {
            if (!string.IsNullOrWhiteSpace(postfix))
                postfix = "_" + postfix;

            return ZipFileName.Insert(ZipFileName.Length - 4, postfix + "_Lokal");
        }

        /// <summary>
        /// Returns true only if every selected element reached its temporary archive and the
        /// temporary archives were stored in the backup file. On an exception it logs, sets
        /// ErrorString and returns false.
        /// </summary>
        public bool CreateZip(BackupData BackData)
        {
            bool Success = true;

            try
            {
                // Create zip file name for local and network components
                string ZipFileName = System.IO.Path.Combine(BackData.LocalDestinationPath, BackData.ZIPFileName);

                // Create zip file for local components
                C1ZipFile TempZipLocal = new C1ZipFile();
                // Progress events pump window messages through ZipProgress while large folders are
                // compressed.
                TempZipLocal.Progress += new ZipProgressEventHandler(ZipProgress);

                // Example: destination D:\Sich, ZIPFileName Backup.zip and postfix X create
                // D:\Sich\Backup_X_Lokal.zip.
                TempZipLocal.Create(BuildLocalName(ZipFileName, BackData.PostFix));

                // Add files to zip file for local components
                // and check if files are zipped
                int EntryCount = AddEntries(BackData.LocalSourcePath, ref TempZipLocal, BackData.LocalElement);
                // AddEntries counts every folder and existing file it tried to add, including
                // those that AddFile failed on. A single failed add therefore leaves Entries.Count
                // lower, and the backup is cancelled.
                bool FilesOK = (EntryCount == TempZipLocal.Entries.Count);
                // Closed before the result is acted on, so the file is released and
                // DeleteTempBackupFiles can remove it.
                TempZipLocal.Close();

                // Cancel if there is a problem
                if (!FilesOK)
                {
                    // Removes both temporary archives; the backup file itself has not been opened
                    // yet at this point.
                    DeleteTempBackupFiles(ZipFileName, BackData.PostFix);
                    return false;
                }

                // Only do this if there are network elements
                if (BackData.NetworkSourcePath != "")
                {
                    // Create zip file for network components
                    C1ZipFile TempZipNetwork = new C1ZipFile();
                    TempZipNetwork.Progress += new ZipProgressEventHandler(ZipProgress);
                    TempZipNetwork.Create(BuildNetworkName(ZipFileName, BackData.PostFix));

                    // Add files to zip file for network components
                    // and check if files are zipped
                    int NetworkCount = AddEntries(BackData.NetworkSourcePath, ref TempZipNetwork, BackData.NetworkElement);
                    // Same count check as for the local archive.
                    FilesOK = (NetworkCount == TempZipNetwork.Entries.Count);
                    TempZipNetwork.Close();

                    // Cancel if there is a problem
                    if (!FilesOK)
                    {
                        // Also deletes the local temporary archive that was already written above.
                        DeleteTempBackupFiles(ZipFileName, BackData.PostFix);
                        return false;
                    }
                }

                // Open zip file and add source components
                C1ZipFile TempZipOut = new C1ZipFile();

                // An existing backup file is opened, and the temporary archives are appended to it
                // instead of replacing its contents.
                if (!File.Exists(ZipFileName))
                    TempZipOut.Create(ZipFileName);
                else
                    TempZipOut.Open(ZipFileName);

                // Only do this if there are network elements
                if (BackData.NetworkSourcePath != "")
                    TempZipOut.Entries.Add(BuildNetworkName(ZipFileName, BackData.PostFix));

                // The entries are added from their full temporary paths, while the check below
                // looks them up by bare file name.
                TempZipOut.Entries.Add(BuildLocalName(ZipFileName, BackData.PostFix));

                // Check if everything was zipped correctly
                FilesOK = TempZipOut.Entries.Contains(Path.GetFileName(BuildLocalName(ZipFileName, BackData.PostFix)))
                    && (BackData.NetworkSourcePath == "" || TempZipOut.Entries.Contains(Path.GetFileName(BuildNetworkName(ZipFileName, BackData.PostFix))));
                TempZipOut.Close();

                // Temporary archives are deleted whether or not the check passed: their content is
                // now in the backup file, or the run has failed anyway.
                DeleteTempBackupFiles(ZipFileName, BackData.PostFix);

                if (!FilesOK)
                    Success = false;
            }
            catch (Exception e)
            {
                Success = false;
                _ErrorString = e.Message;
                PublicCode.WriteErrorLog(e.Message, ModulName, "CreateZip");
            }
            return Success;
        }

        /// <summary>
        /// Adds each listed element below DataLocation, a Folder element recursively and a File
        /// element singly. Other types and paths that do not exist are skipped and not counted, and
        /// an empty list returns 0. The return value is the number of entries attempted, which
        /// CreateZip compares with the archive's entry count.
        /// </summary>
        private int AddEntries(string DataLocation, ref C1ZipFile TempZip, List<BackupElement> TempElements)
        {
            int ZipCount = 0;

            if (TempElements.Count > 0)
            {
                foreach (BackupElement be in TempElements)
                {
                    switch (be.Type)
                    {
                        case "Folder":
                            string CurrentFolder = System.IO.Path.Combine(DataLocation, be.Name);

                            if (!Directory.Exists(CurrentFolder))
                                continue;

                            // The path level starts at 0 here and rises by one per folder depth in
                            // AddEntriesRecursive, so stored names begin with the element's folder
                            // name. UnzipEntries matches element names against that start.
                            int AddCount = AddEntriesRecursive(ref TempZip, CurrentFolder, 0);
                            ZipCount = ZipCount + AddCount;
                            break;
                        case "File":
                            string CurrentFile = System.IO.Path.Combine(DataLocation, be.Name);

                            if (File.Exists(CurrentFile))
                            {
                                bool FilesAddOK = true;
                                // The flag is new for each file, so every failed file element is
                                // logged. The count still rises, which lets CreateZip detect the
                                // gap.
                                AddFile(CurrentFile, 0, ref TempZip, ref FilesAddOK);
                                ZipCount++;
                            }
                            break;
                    }
                }
            }
            return ZipCount;
        }

        /// <summary>
        /// Adds the folder itself, then its files one level deeper, then recurses into subfolders
        /// at that deeper level. Failed file adds are counted too. If listing a folder throws, the
        /// error is logged and the count reached so far is returned.
        /// </summary>
        private int AddEntriesRecursive(ref C1ZipFile TempZip, string CurFolder, int PathLevel)
        {
            int CurCount = 0;
            // Shared only by the files of this folder, so just the first failure per folder is
            // logged and written to ErrorString; each subfolder gets its own flag.
            bool FilesAddOK = true;

            try
            {
                TempZip.Entries.Add(CurFolder, PathLevel);
                CurCount++;
                PathLevel++;

                string[] fp = Directory.GetFiles(CurFolder);
                foreach (string f in fp)
                {
                    AddFile(f, PathLevel, ref TempZip, ref FilesAddOK);
                    CurCount++;
                }

                string[] dp = Directory.GetDirectories(CurFolder);
                for (int i = 0; i < dp.Length; i++)
                {
                    int ChildCount = AddEntriesRecursive(ref TempZip, dp[i], PathLevel);
                    CurCount = CurCount + ChildCount;
                }
            }
            catch (Exception e)
            {
                PublicCode.WriteErrorLog(e.Message, ModulName, "AddEntriesRec");
            }

            return CurCount;
        }

        /// <summary>
        /// Adds one file at the given path level and swallows any failure, so one failing file does
        /// not stop the backup. The count check in CreateZip is what turns such a failure into a
        /// failed backup.
        /// </summary>
        private void AddFile(string file, int pathLevel, ref C1ZipFile TempZip, ref bool FilesAddOK)
        {
            try
            {
                TempZip.Entries.Add(file, pathLevel);
            }
            catch (Exception ex)
            {
                // Only the first failure for a given flag is reported; later failures sharing that
                // flag stay silent.
                if (FilesAddOK)
                {
                    FilesAddOK = false;
                    _ErrorString = "Folgende Datei konnte nicht gesichert werden: " + file;
                    PublicCode.WriteErrorLog(ex.Message + "; Datei: " + file, ModulName, "AddFile");
                }
            }
        }

        /// <summary>
        /// Processes pending window messages on each progress event, so the form keeps repainting
        /// during compression.
        /// </summary>
        private void ZipProgress(object sender, ZipProgressEventArgs e)
        {
            Application.DoEvents();
        }

        /// <summary>
        /// Deletes both possible temporary archives for this backup name and skips any that is
        /// missing. If a delete throws, it logs, stops and returns false, which leaves the second
        /// file in place.
        /// </summary>
        private bool DeleteTempBackupFiles(string Path, string postfix)
        {
            bool Success = true;

            try
            {
                // Delete temporary backup files
                string[] TempFiles = { BuildLocalName(Path, postfix), BuildNetworkName(Path, postfix) };

                foreach (string s in TempFiles)
                {
                    FileInfo fInfo = new FileInfo(s);

                    if (fInfo.Exists)
                        fInfo.Delete();
                }
            }
            catch (Exception e)
            {
                Success = false;
                PublicCode.WriteErrorLog(e.Message, ModulName, "DeleteTempFiles");
            }

            return Success;
        }

        /// <summary>
        /// Builds one label per entry of the backup file, cut from the entry name. Returns null if
        /// the file cannot be opened or any entry name cannot be cut.
        /// </summary>
        public List<string> CheckInternalZips(string Path)
        {
            List<string> ReturnValue = new List<string>();

            try
            {
                C1ZipFile TempZip = new C1ZipFile();
                TempZip.Open(Path);

                for (int i = 0; i < TempZip.Entries.Count; i++)
                {
                    var tempValue = TempZip.Entries[i].FileName;
                    // Keeps the text from 12 characters after the first underscore up to 4
                    // characters before the end. Example: with the first underscore at index 6 in
                    // a 30-character name, start is 18 and length is 30-6-16=8, so characters 18
                    // to 25 are kept.
                    tempValue = tempValue.Substring(tempValue.IndexOf('_') + 12, tempValue.Length - tempValue.IndexOf('_') - 16);
                    ReturnValue.Add(tempValue);
                }
            }
            catch (Exception e)
            {
                PublicCode.WriteErrorLog(e.Message, ModulName, "CheckInternalZips");
                return null;
            }

            return ReturnValue;
        }

        /// <summary>
        /// Restores local elements first, and network elements only if that worked. The prefix goes
        /// before the Lokal or Netzwerk marker, so prefix X_ selects Backup_X_Lokal.zip, the name
        /// that BuildLocalName makes for postfix X.
        /// </summary>
        public bool RecoverZip(BackupData BackData, String prefix = "")
        {
            string strLocal = "Lokal";
            string strNetwork = "Netzwerk";
            bool Success = true;

            // Cleared up front so that a message left by an earlier call is not mistaken for a
            // failure of this restore.
            _ErrorString = "";

            // Check if there are local elements to be recovered
            if (BackData.LocalElement != null)
            {
                // A null LocalElement skips the local step and leaves Success true.
                Success = UnzipEntries(BackData.ZIPFileName, BackData.LocalDestinationPath, BackData.LocalElement, prefix + strLocal);
            }

            // Check if there are network elements to be recovered
            if (Success && BackData.NetworkElement != null)
            {
                // Stays empty for any application value other than the two handled below.
                // UnzipEntries then resolves the entry names against the current working
                // directory.
                string NetworkPath = "";

                // Retrieve information from the application settings
                if (BackData.Application == "KingNotes")
                    NetworkPath = PublicCode.MainInfo.KingNotesNetworkPath;

                // Read after the local restore, so it sees any settings.ini just copied into the
                // local destination. ReadIniValue returns an empty string when the key is missing.
                if (BackData.Application == "WelleNex")
                    NetworkPath = ReadIniValue("Network", "Path", "", System.IO.Path.Combine(BackData.LocalDestinationPath, "settings.ini"));

                // Unzip the network path entries
                Success = UnzipEntries(BackData.ZIPFileName, NetworkPath, BackData.NetworkElement, prefix + strNetwork);
            }

            // Finally delete temporary recovery files
            String tempExtractionPath = System.IO.Path.Combine(Application.StartupPath + "\\" + PublicConst.APPLICATION_FOLDER, PublicConst.RECOVERY_TEMP_FOLDER);
            // Runs after both steps whatever their result, so leftovers of a failed step are
            // removed as well.
            DeleteTempRecoveryFiles(tempExtractionPath);
            return Success;
        }

        /// <summary>
        /// Resolves EntryName against BasePath and throws IOException unless the result lies inside
        /// BasePath. A trailing separator is added before the prefix test. So D:\tmp\a passes under
        /// D:\tmp, D:\tmpX is rejected, and ..\x.txt is rejected because it resolves to D:\x.txt.
        /// An empty or null BasePath means the current directory, and the comparison ignores case.
        /// </summary>
        private static string CombineInFolder(string BasePath, string EntryName)
        {
            string separator = System.IO.Path.DirectorySeparatorChar.ToString();
            string root = System.IO.Path.GetFullPath(string.IsNullOrEmpty(BasePath) ? "." : BasePath);
            if (!root.EndsWith(separator))
                root += separator;

            string target = System.IO.Path.GetFullPath(System.IO.Path.Combine(BasePath ?? "", EntryName));
            string targetCheck = target.TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar) + separator;

            if (!targetCheck.StartsWith(root, StringComparison.OrdinalIgnoreCase))
                throw new IOException("Ungültiger Pfad im Archiv: " + EntryName);

            return target;
        }

        /// <summary>
        /// Reads one value from an INI file into a 500-character buffer; longer values come back
        /// cut, and def is returned when the key or file is missing.
        /// </summary>
        private static string ReadIniValue(string section, string key, string def, string file)
        {
            StringBuilder temp = new StringBuilder(500);
            GetPrivateProfileString(section, key, def, temp, 500, file);
            return temp.ToString();
        }

        /// <summary>
        /// Restores TempElements from one inner archive of the backup file, with Extension naming
        /// its suffix, such as Lokal. Files are unpacked into the temporary folder first. They are
        /// copied to DestinationPath only if every extraction succeeded, so a failed extraction
        /// leaves the destination untouched. The temporary folder is not emptied here; RecoverZip
        /// does that.
        /// </summary>
        public bool UnzipEntries(string ZipRecoveryPath, string DestinationPath, List<BackupElement> TempElements, string Extension)
        {
            bool Success = true;
            // Build unzip log string
            StringBuilder LogContent = new StringBuilder();

            //Local temporary extraction folder for the recovery
            String tempExtractionPath = System.IO.Path.Combine(Application.StartupPath + "\\" + PublicConst.APPLICATION_FOLDER, PublicConst.RECOVERY_TEMP_FOLDER);

            try
            {
                //Declare temporary strings
                String tempFileNameExt;
                String tempFileName;
                String tempSourceFile;

                //Open recovery file
                C1ZipFile TempZipExtract = new C1ZipFile();
                // Lets extraction overwrite read-only files left in the temporary folder by an
                // earlier run.
                TempZipExtract.OverwriteReadOnly = true;
                TempZipExtract.Progress += new ZipProgressEventHandler(ExtractProgress);
                TempZipExtract.Open(ZipRecoveryPath);

                // Create extraction directory
                if (!Directory.Exists(tempExtractionPath))
                    Directory.CreateDirectory(tempExtractionPath);

                #region Extract Elements Into Temporary Folder
                for (int i = 0; i < TempZipExtract.Entries.Count; i++)
                {
                    // Compares everything from 11 characters after the first underscore with
                    // _Extension.zip, so the character at that position must itself be an
                    // underscore. Each matching inner archive is extracted under its own entry
                    // name.
                    if (TempZipExtract.Entries[i].FileName.Substring(TempZipExtract.Entries[i].FileName.IndexOf('_') + 11) == "_" + Extension + ".zip")
                    {
                        tempFileNameExt = TempZipExtract.Entries[i].FileName;

                        TempZipExtract.Entries.Extract(tempFileNameExt,
                            CombineInFolder(tempExtractionPath, tempFileNameExt));
                    }
                }
                // Closed so the same C1ZipFile object can be reopened below on the extracted inner
                // archive.
                TempZipExtract.Close();
                #endregion

                #region Extract Local and Network Elements
                // Rebuilds the inner archive name from the backup file name: D:\Sich\Backup.zip
                // with Extension Lokal gives Backup_Lokal.zip in the temporary folder.
                tempFileName = ZipRecoveryPath.Substring(ZipRecoveryPath.LastIndexOf(System.IO.Path.DirectorySeparatorChar) + 1);
                tempFileName = tempFileName.Substring(0, tempFileName.Length - 4) + "_" + Extension + ".zip";

                tempFileName = System.IO.Path.Combine(tempExtractionPath, tempFileName);
                TempZipExtract.Open(tempFileName);

                // Relative entry names collected for the copy step, so that nothing reaches
                // DestinationPath before the database check and the success test.
                List<String> fileList = new List<string>();
                List<String> directoryList = new List<string>();

                String LogRow = "";

                for (int i = 0; i < TempElements.Count; i++)
                {
                    // j advances only past entries left in the archive. Each file entry is removed
                    // after its extraction attempt, which shifts the next entry into slot j.
                    // Removal also keeps a file that matches two element names from being
                    // extracted twice.
                    for (int j = 0; j < TempZipExtract.Entries.Count; )
                    {
                        C1ZipEntry tempEntry = TempZipExtract.Entries[j];

                        // A prefix match that ignores case, so element Doc also matches entries
                        // under Docs.
                        if (tempEntry.FileName.ToLower().StartsWith(TempElements[i].Name.ToLower()))
                        {
                            // Directory entries are recognised by the Directory flag in their
                            // attribute text and are only recreated as empty folders; their files
                            // come as separate entries.
                            if (tempEntry.Attributes.ToString().Contains(System.IO.FileAttributes.Directory.ToString()))
                            {
                                tempSourceFile = CombineInFolder(tempExtractionPath, tempEntry.FileName);
                                if (!Directory.Exists(tempSourceFile))
                                    Directory.CreateDirectory(tempSourceFile);

                                directoryList.Add(tempEntry.FileName);

                                j++; //Continue with next, because no more information is needed in a folder
                            }
                            else
                            {
                                tempFileName = tempEntry.FileName;

                                try
                                {
                                    TempZipExtract.Entries.Extract(tempEntry.FileName,
                                        CombineInFolder(tempExtractionPath, tempEntry.FileName));

                                    fileList.Add(tempEntry.FileName);
                                    LogRow = tempFileName + " --> Unzip OK";
                                }
                                catch (Exception ex)
                                {
                                    // One failed file marks the whole run as failed, but the loop
                                    // continues, so every entry still gets a log row.
                                    Success = false;
                                    LogRow = tempFileName + " --> Unzip ERROR (" + ex.Message + ")";
                                }

                                // Removal changes only the extracted temporary inner archive, not
                                // the backup file.
                                TempZipExtract.Entries.Remove(tempEntry.FileName);

                                LogContent.AppendLine(LogRow);
                            }

                        }
                        else
                            j++;
                    }
                }

                TempZipExtract.Close();
                #endregion

                // Test if the database comes from a supported version
                #region Check Database Version
                string tempFile = System.IO.Path.Combine(tempExtractionPath, "Database\\main.mdb");
                // A failed query for DokumentAuftrag is taken to mean a backup from an unsupported
                // older version. The temporary folder is cleared only by RecoverZip, so a database
                // restored in the local step is checked again during the network step.
                if (File.Exists(tempFile))
                {
                    OleDbDataAccess TempDataAccess = new OleDbDataAccess();
                    try
                    {
                        TempDataAccess.ConnString = String.Format(PublicConst.WELLENEX_DB_PROVIDER, tempFile);
                        TempDataAccess.OpenConnection();
                        TempDataAccess.GetSingleResult("SELECT count(*) from DokumentAuftrag");
                    }
                    catch (Exception)
                    {
                        // Returns false without setting ErrorString; the message box is the only
                        // report.
                        MessageBox.Show("Sie versuchen eine Datensicherung aus einer Vorgängerversion von WelleNex wiederherzustellen.\nDies ist leider NICHT möglich. Es können nur WelleNex 2011 Datensicherungen wiederhergestellt werden.");
                        return false;
                    }
                    finally
                    {
                        // Also runs before the return in the catch, so the connection is closed
                        // either way.
                        TempDataAccess.CloseConnection();
                    }
                }
                #endregion

               

                #region Copy Files From Temporary Location To Original Location
                if (Success)
                {
                    //Create directories first so that files are not copied
                    //into the wrong directions
                    for (int i = 0; i < directoryList.Count; i++)
                    {
                        // Folders are created first so that File.Copy finds every target
                        // directory. A name that resolves outside DestinationPath is rejected by
                        // CombineInFolder.
                        tempSourceFile = CombineInFolder(DestinationPath, directoryList[i]);
                        if (!Directory.Exists(tempSourceFile))
                            Directory.CreateDirectory(tempSourceFile);
                    }

                    for (int i = 0; i < fileList.Count; i++)
                    {
                        tempFileName = CombineInFolder(tempExtractionPath, fileList[i]);
                        tempSourceFile = CombineInFolder(DestinationPath, fileList[i]);

                        // Overwrites existing files at the destination.
                        File.Copy(tempFileName, tempSourceFile, true);
                    }
                }
                else
                {
                    _ErrorString = "Beim Wiederherstellen konnten eine oder mehrerer Dateien nicht entpackt werden.";
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Any exception ends here, including a path rejected by CombineInFolder or a
                // failed copy. Files already copied stay in place.
                PublicCode.WriteErrorLog(ex.Message, ModulName, "UnzipEntries");
                _ErrorString = ex.Message;
                Success = false;
            }

            return Success;
        }

        /// <summary>
        /// Empties the temporary recovery folder but keeps the folder itself. A missing folder, or
        /// a file that cannot be deleted, is logged and stops the cleanup at that point.
        /// </summary>
        private void DeleteTempRecoveryFiles(string DeletionPath)
        {
            try
            {
                String[] tempFilePaths = Directory.GetFiles(DeletionPath);

                foreach (String filePath in tempFilePaths)
                {
                    File.Delete(filePath);
                }

                String[] tempDirectoryPaths = Directory.GetDirectories(DeletionPath);

                foreach (String directoryPath in tempDirectoryPaths)
                {
                    Directory.Delete(directoryPath, true);
                }
            }
            catch (Exception ex)
            {
                PublicCode.WriteErrorLog(ex.Message, ModulName, "DeleteTempRecoveryFiles");
            }
        }

        /// <summary>
        /// Same message pumping as ZipProgress, used during extraction.
        /// </summary>
        private void ExtractProgress(object sender, ZipProgressEventArgs e)
        {
            Application.DoEvents();
        }

        /// <summary>
        /// Swaps in the temporary database, whose name is Database with .mdb replaced by _temp.mdb,
        /// so C:\D\main.mdb pairs with C:\D\main_temp.mdb. On Success the original is deleted,
        /// after its read-only flag is cleared, and the temporary copy is copied into its place.
        /// The temporary file is deleted in either case.
        /// </summary>
        public void DeleteTempDb(bool Success, string Database)
        {
            try
            {
                // Get temporary database information
                FileInfo fInfoTemp = new FileInfo(Database.Replace(".mdb", "_temp.mdb"));

                // Copy temporary database to original location if Backup has not failed
                if (Success)
                {
                    FileInfo fInfo = new FileInfo(Database);

                    if (fInfo.Exists)
                    {
                        if (fInfo.IsReadOnly)
                            fInfo.Attributes = FileAttributes.Normal;

                        fInfo.Delete();
                    }
                    if (fInfoTemp.Exists)
                        fInfoTemp.CopyTo(Database);
                }

                // Delete temporary database if it exists
                if (fInfoTemp.Exists)
                    fInfoTemp.Delete();
            }
            catch (Exception ex)
            {
                _ErrorString = ex.Message;
                PublicCode.WriteErrorLog(ex.Message, ModulName, "DeleteTempDb");
            }
        }

        /// <summary>
        /// Compacts a Jet database through JRO. ThreadData must be a string array whose first two
        /// elements are the source and destination that CompactDatabase takes. The object parameter
        /// fits ParameterizedThreadStart, so this can run on its own thread; a bad cast or a short
        /// array is caught like any other failure.
        /// </summary>
        public void Optimize(object ThreadData)
        {
            try
            {
                string[] Option = (string[])ThreadData;

                JRO.JetEngine jro = new JRO.JetEngine();
                jro.CompactDatabase(Option[0], Option[1]);

                _OptSuccess = true;
            }
            catch (Exception ex)
            {
                _ErrorString = ex.Message;
                PublicCode.WriteErrorLog(ex.Message, ModulName, "Optimize");
                _OptSuccess = false;
            }

            // Set last on both paths, after OptSuccess and ErrorString, so a caller that sees
            // OptFlag true can read the result of this run.
            _OptFlag = true;
        }
    }
}
