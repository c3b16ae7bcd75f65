using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using WelleNex.JalreLia;
using WelleNex.JalreLia.Code;
using Xunit;

namespace WelleNex.Tests
{
    /// <summary>
    /// "Wiederherstellen": a temporary installation (WelleNex with Mandant 01, KingNotes beside it) is backed up with
    /// Generic.CreateBackup, changed, and restored through Generic.Recovery as btnNextRecovery_Click calls it,
    /// joined to the MainForm and a BackupManager as MainForm.CallTask does. Needs MONO_IOMAP=all (test.runsettings).
    /// </summary>
    [Collection("JalreLia")]
    public class RestoreTests : IDisposable
    {
        private readonly TestDatabase db = new TestDatabase();
        private readonly string wellenex, kingNotes, target, appPath = PublicConst.WELLENEX_APP_PATH;
        private readonly MainForm form = new MainForm("");
        private readonly string temp = Path.Combine(Application.StartupPath, PublicConst.APPLICATION_FOLDER, PublicConst.RECOVERY_TEMP_FOLDER);

        public RestoreTests()
        {
            wellenex = Path.Combine(db.Folder, "WelleNex");
            kingNotes = Path.Combine(db.Folder, "KingNotes", "Daten");
            target = Path.Combine(db.Folder, "Sicherung");
            TestDatabase.WriteFile(wellenex, "settings.ini", "[JalreLia]\r\nFolder=JalreLia\r\n");
            TestDatabase.WriteFile(wellenex, "mandanten.ini", "[Mandant_01]\r\nname=Demo GmbH\r\n");
            TestDatabase.WriteFile(wellenex, "list/ProdUnit.set", "Stk");
            TestDatabase.WriteFile(wellenex, "reports/RptMain.lst", "[Project]\r\nName=RptMain\r\n");
            TestDatabase.WriteFile(wellenex, "templates/Brief.txt", "Sehr geehrte Damen und Herren");
            TestDatabase.WriteFile(wellenex, "Mandanten/01/settings.ini", "[Network]\r\nInUse=0\r\n");
            TestDatabase.WriteFile(wellenex, "Mandanten/01/list/CustCountry.set", "AT;Österreich");
            TestDatabase.WriteFile(kingNotes, "briefe/Brief1.txt", "Brief");
            TestDatabase.WriteFile(kingNotes, "briefdaten.mdb", "KingNotes");
            Directory.CreateDirectory(Path.Combine(wellenex, "Mandanten/01/Database"));
            Directory.CreateDirectory(Path.Combine(wellenex, "Database"));
            File.Copy(db.MdbPath, Path.Combine(wellenex, "Database/main.mdb"));
            File.Copy(db.MdbPath, Path.Combine(wellenex, "Mandanten/01/Database/main.mdb"));
            Directory.CreateDirectory(target);

            PublicConst.WELLENEX_APP_PATH = wellenex;
            Generic.BackupMan = new BackupManager();
            Generic.ConnectionString = string.Format(PublicConst.WELLENEX_DB_PROVIDER, Path.Combine(wellenex, "Database", "main.mdb"));
            Generic.mainForm = form;
            Generic.BackupWelleNexData = true;
        }

        public void Dispose()
        {
            PublicConst.WELLENEX_APP_PATH = appPath;
            form.Dispose();
            db.Dispose();
        }

        /// <summary>"/relative/name:bytes" of all files below the folder (JalreLia's log aside), those below the excluded folders left out.</summary>
        private static string[] Files(string folder, params string[] excluded)
        {
            return Directory.GetFiles(folder, "*", SearchOption.AllDirectories).Select(f => f.Substring(folder.Length).Replace('\\', '/') + ":" + Convert.ToBase64String(File.ReadAllBytes(f)))
                .Where(f => !excluded.Concat(new[] { "JalreLia" }).Any(x => f.StartsWith("/" + x + "/"))).OrderBy(f => f, StringComparer.Ordinal).ToArray();
        }

        private string Zip(string product)
        {
            return Path.Combine(target, product + "-Sicherung_" + DateTime.Now.ToString("yyyy_MM_dd") + ".zip");
        }

        [Fact]
        public void Recovery_DataTemplateMandantKingNotes_ChangedFilesAreBackByteForByte()
        {
            Generic.CreateBackup(target, true);
            string[] saved = Files(wellenex), savedMandant = Files(Path.Combine(wellenex, "Mandanten", "01")), savedKingNotes = Files(kingNotes);
            File.WriteAllText(Path.Combine(wellenex, "Database/main.mdb"), "geändert");
            File.Delete(Path.Combine(wellenex, "list/ProdUnit.set"));
            File.AppendAllText(Path.Combine(wellenex, "reports/RptMain.lst"), "geändert");
            File.Delete(Path.Combine(wellenex, "templates/Brief.txt"));
            File.AppendAllText(Path.Combine(wellenex, "Mandanten/01/Database/main.mdb"), "geändert");
            File.Delete(Path.Combine(wellenex, "Mandanten/01/list/CustCountry.set"));
            File.Delete(Path.Combine(kingNotes, "briefe/Brief1.txt"));
            File.WriteAllText(Path.Combine(kingNotes, "briefdaten.mdb"), "geändert");

            // the inner zips as ChooseRecoveryFiles reads them first (the zip is not locked for the restore)
            Assert.Equal(new[] { "Lokal", "Mandant_01_demogmbh_Lokal" }, Generic.BackupMan.CheckInternalZips(Zip("WelleNex")));
            Assert.Equal(new[] { "Lokal" }, Generic.BackupMan.CheckInternalZips(Zip("KingNotes")));

            // only "Daten": Database and list are back, reports and templates stay as they are
            Generic.Recovery(Zip("WelleNex"), "WelleNex", "Data", false, null, "");
            Assert.Equal("Wiederherstellung durchgeführt", form.lblProgressHeader.Text);
            Assert.Empty(Directory.GetFileSystemEntries(temp));
            Assert.Equal(saved.Where(f => !f.StartsWith("/reports/") && !f.StartsWith("/templates/") && !f.StartsWith("/Mandanten/")), Files(wellenex, "reports", "templates", "Mandanten"));
            Assert.False(File.Exists(Path.Combine(wellenex, "templates/Brief.txt")));
            Assert.EndsWith("geändert", File.ReadAllText(Path.Combine(wellenex, "reports/RptMain.lst")));

            // only "Druckvorlage": now everything is back, RptMain.lst also under the machine's two names
            Generic.Recovery(Zip("WelleNex"), "WelleNex", "Template", false, null, "");
            string report = File.ReadAllText(Path.Combine(wellenex, "reports/RptMain.lst"));
            Assert.Equal(report, File.ReadAllText(Path.Combine(wellenex, "reports", Environment.MachineName + "_RptMain_1.lst")));
            Assert.Equal(report, File.ReadAllText(Path.Combine(wellenex, "reports", Environment.MachineName + "_RptMain_2.lst")));
            File.Delete(Path.Combine(wellenex, "reports", Environment.MachineName + "_RptMain_1.lst"));
            File.Delete(Path.Combine(wellenex, "reports", Environment.MachineName + "_RptMain_2.lst"));
            Assert.Equal(saved.Where(f => !f.StartsWith("/Mandanten/")), Files(wellenex, "Mandanten"));
            Assert.NotEqual(savedMandant, Files(Path.Combine(wellenex, "Mandanten", "01")));

            // the Mandant, as btnNextRecovery_Click calls it: into its Mandant folder
            var mandant = Generic.GetMandanten(Path.Combine(wellenex, "mandanten.ini")).Single();
            Generic.Recovery(Zip("WelleNex"), "WelleNex", "All", false, mandant.Item3, "Mandant_" + mandant.Item1 + "_" + mandant.Item2 + "_");
            Assert.Equal(savedMandant, Files(Path.Combine(wellenex, "Mandanten", "01")));
            Assert.Equal(saved, Files(wellenex));

            // KingNotes: "KingNotes-Sicherung_" is one character longer than "WelleNex-Sicherung_"
            Generic.Recovery(Zip("KingNotes"), "KingNotes", "All", false, null, "");
            Assert.Equal("Wiederherstellung durchgeführt", form.lblProgressHeader.Text);
            Assert.Equal(savedKingNotes, Files(kingNotes));
            Assert.Empty(Directory.GetFileSystemEntries(temp));
        }

        [Fact]
        public void Recovery_MandantWithItsNetworkLine_RestoresTheMandantsNetworkFiles_AndLeavesTheMainNetwork()
        {
            string network = Path.Combine(db.Folder, "Netz"), mandantNetwork = Path.Combine(db.Folder, "Netz01"), networkBefore = PublicCode.MainInfo.NetworkPath;
            TestDatabase.WriteFile(network, "list/ProdUnit.set", "Stk");
            TestDatabase.WriteFile(mandantNetwork, "list/CustCountry.set", "DE;Deutschland");
            foreach (string folder in new[] { network, mandantNetwork })
            {
                Directory.CreateDirectory(Path.Combine(folder, "Database"));
                File.Copy(db.MdbPath, Path.Combine(folder, "Database/main.mdb"));
            }
            TestDatabase.WriteFile(wellenex, "settings.ini", "[Network]\r\nInUse=1\r\nPath=" + network + "\r\n");
            TestDatabase.WriteFile(wellenex, "Mandanten/01/settings.ini", "[Network]\r\nInUse=1\r\nPath=" + mandantNetwork + "\r\n");
            PublicCode.MainInfo.NetworkPath = network;
            try
            {
                Generic.CreateBackup(target, false);
            }
            finally
            {
                PublicCode.MainInfo.NetworkPath = networkBefore;
            }
            string[] savedNetwork = Files(network), savedMandantNetwork = Files(mandantNetwork);
            File.AppendAllText(Path.Combine(mandantNetwork, "Database/main.mdb"), "geändert");
            File.Delete(Path.Combine(mandantNetwork, "list/CustCountry.set"));

            var mandant = Generic.GetMandanten(Path.Combine(wellenex, "mandanten.ini")).Single();
            Generic.Recovery(Zip("WelleNex"), "WelleNex", "All", true, mandant.Item3, "Mandant_" + mandant.Item1 + "_" + mandant.Item2 + "_");

            Assert.Equal("Wiederherstellung durchgeführt", form.lblProgressHeader.Text);
            Assert.Equal(savedMandantNetwork, Files(mandantNetwork));
            Assert.Equal(savedNetwork, Files(network));
        }

        [Fact]
        public void ChooseRecoveryFiles_ListsTheParts_AndRefusesAFileThatIsNoBackup()
        {
            Generic.CreateBackup(target, true);
            MethodInfo choose = Choose();
            var list = RecoveryList();

            choose.Invoke(form, new object[] { Zip("WelleNex") });
            Assert.Equal(new[] { "Lokale Sicherung: Daten", "Lokale Sicherung: Druckvorlage", "Mandant demogmbh Lokal" }, list.Items.Cast<string>());
            list.Items.Clear();
            choose.Invoke(form, new object[] { Zip("KingNotes") });
            Assert.Equal(new[] { "Lokale Sicherung" }, list.Items.Cast<string>());

            string noBackup = Path.Combine(target, "Fotos.zip");
            using (ZipArchive z = ZipFile.Open(noBackup, ZipArchiveMode.Create))
                z.CreateEntry("Fotos/");
            foreach (string file in new[] { noBackup, Path.Combine(wellenex, "settings.ini") })
            {
                form.lblProgressInfo.Text = "";
                choose.Invoke(form, new object[] { file });
                Assert.Equal("Aktion nicht erfolgreich", form.lblProgressHeader.Text);
                Assert.EndsWith("Dies ist keine gültige WelleNex-Sicherung!", form.lblProgressInfo.Text);
            }
        }

        /// <summary>MainForm.ChooseRecoveryFiles, with the form's BackupManager set as CallTask sets it.</summary>
        private MethodInfo Choose()
        {
            typeof(MainForm).GetField("BackMan", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, Generic.BackupMan);
            return typeof(MainForm).GetMethod("ChooseRecoveryFiles", BindingFlags.NonPublic | BindingFlags.Instance);
        }

        private CheckedListBox RecoveryList()
        {
            return (CheckedListBox)typeof(MainForm).GetField("clbRecoveryList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        [Fact]
        public void NextRecovery_MandantWithASingleDigitNumber_IsBackedUpAndRestored_AndARenamedBackupIsAnswered()
        {
            string mandantFolder = Path.Combine(wellenex, "Mandanten", "1");
            Directory.Move(Path.Combine(wellenex, "Mandanten", "01"), mandantFolder);
            TestDatabase.WriteFile(wellenex, "mandanten.ini", "[Mandant_1]\r\nname=Demo GmbH\r\n");
            Generic.CreateBackup(target, false);
            string[] saved = Files(mandantFolder);
            File.Delete(Path.Combine(mandantFolder, "list/CustCountry.set"));
            MethodInfo next = typeof(MainForm).GetMethod("btnNextRecovery_Click", BindingFlags.NonPublic | BindingFlags.Instance);
            var list = RecoveryList();

            // only the Mandant ticked
            Choose().Invoke(form, new object[] { Zip("WelleNex") });
            Assert.Equal("Mandant demogmbh Lokal", list.Items[2]);
            list.SetItemChecked(0, false);
            list.SetItemChecked(1, false);
            list.SetItemChecked(2, true);
            next.Invoke(form, new object[] { null, EventArgs.Empty });
            Assert.Equal("Wiederherstellung durchgeführt", form.lblProgressHeader.Text);
            Assert.Equal(saved, Files(mandantFolder));

            // a backup under a name without the product's: listed as a WelleNex backup, and "Weiter" answers
            string renamed = Path.Combine(target, "Sicherung_Montag.zip");
            File.Copy(Zip("WelleNex"), renamed);
            list.Items.Clear();
            form.lblProgressHeader.Text = "";
            Choose().Invoke(form, new object[] { renamed });
            next.Invoke(form, new object[] { null, EventArgs.Empty });
            Assert.Equal("Aktion nicht erfolgreich", form.lblProgressHeader.Text);
        }

        [Fact]
        public void Recovery_OfADamagedBackup_IsReported_AndTheTemporaryFolderIsEmptied()
        {
            string damaged = Path.Combine(target, "WelleNex-Sicherung_2000_01_01.zip");
            using (ZipArchive z = ZipFile.Open(damaged, ZipArchiveMode.Create))
            using (var w = new StreamWriter(z.CreateEntry("WelleNex-Sicherung_2000_01_01_Lokal.zip").Open()))
                w.Write("kein Zip");
            string[] before = Files(wellenex);

            Generic.Recovery(damaged, "WelleNex", "All", false, null, "");

            Assert.Equal("Aktion nicht erfolgreich", form.lblProgressHeader.Text);
            Assert.Contains("Beim Wiederherstellen der Daten ist ein Fehler aufgeterten.", form.lblProgressInfo.Text);
            Assert.Equal(before, Files(wellenex));
            Assert.Empty(Directory.GetFileSystemEntries(temp));
        }
    }
}
