using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using WelleNex.JalreLia;
using WelleNex.JalreLia.Code;
using Xunit;

namespace WelleNex.Tests
{
    /// <summary>
    /// "Sichern": Generic.CreateBackup on a temporary installation (WelleNex with Mandant 01, KingNotes beside it),
    /// joined to the MainForm and a BackupManager as MainForm.CallTask does, called as btnNextBackup_Click does.
    /// </summary>
    [Collection("JalreLia")]
    public class BackupTests : IDisposable
    {
        private readonly TestDatabase db = new TestDatabase();
        private readonly string wellenex, target, zip;
        private readonly string date = DateTime.Now.ToString("yyyy_MM_dd");

        public BackupTests()
        {
            wellenex = Path.Combine(db.Folder, "WelleNex");
            target = Path.Combine(db.Folder, "Sicherung");
            zip = Path.Combine(target, "WelleNex-Sicherung_" + date + ".zip");
            TestDatabase.WriteFile(wellenex, "settings.ini", "[JalreLia]\r\nFolder=JalreLia\r\n");
            TestDatabase.WriteFile(wellenex, "mandanten.ini", "[Mandant_01]\r\nname=Demo GmbH\r\n");
            TestDatabase.WriteFile(wellenex, "list/CustCountry.set", "AT;Österreich");
            TestDatabase.WriteFile(wellenex, "Artikelbilder/Gruppe/Klein/bild.jpg", "");
            File.WriteAllBytes(Path.Combine(wellenex, "Artikelbilder/Gruppe/Klein/bild.jpg"), // binary, two levels deep
                Enumerable.Range(0, 70000).Select(i => (byte)(i * 7)).ToArray());
            TestDatabase.WriteFile(wellenex, "Mandanten/01/settings.ini", "[Network]\r\nInUse=0\r\n");
            TestDatabase.WriteFile(db.Folder, "KingNotes/Daten/briefe/Brief1.txt", "Sehr geehrte Damen und Herren");
            TestDatabase.WriteFile(db.Folder, "KingNotes/Daten/briefdaten.mdb", "");
            Directory.CreateDirectory(Path.Combine(wellenex, "Database"));
            Directory.CreateDirectory(Path.Combine(wellenex, "Mandanten/01/Database"));
            File.Copy(db.MdbPath, Path.Combine(wellenex, "Database/main.mdb"));
            File.Copy(db.MdbPath, Path.Combine(wellenex, "Mandanten/01/Database/main.mdb"));
            Directory.CreateDirectory(target);
        }

        public void Dispose()
        {
            db.Dispose();
        }

        /// <summary>Runs the backup into the folder and returns the progress panel's header and text.</summary>
        private string[] Backup(string folder, bool kingNotes, bool welleNex = true)
        {
            string appPath = PublicConst.WELLENEX_APP_PATH;
            PublicConst.WELLENEX_APP_PATH = wellenex;
            try
            {
                using (var form = new MainForm(""))
                {
                    Generic.BackupMan = new BackupManager();
                    Generic.ConnectionString = string.Format(PublicConst.WELLENEX_DB_PROVIDER, Path.Combine(wellenex, "Database", "main.mdb"));
                    Generic.mainForm = form;
                    Generic.BackupWelleNexData = welleNex;
                    Generic.CreateBackup(folder, kingNotes);
                    return new[] { form.lblProgressHeader.Text, form.lblProgressInfo.Text };
                }
            }
            finally
            {
                PublicConst.WELLENEX_APP_PATH = appPath;
            }
        }

        private static string[] Names(string zipFile)
        {
            using (ZipArchive z = ZipFile.OpenRead(zipFile))
                return z.Entries.Select(e => e.FullName).OrderBy(n => n, StringComparer.Ordinal).ToArray();
        }

        /// <summary>The entries (name, bytes) of the inner zip of that name.</summary>
        private static SortedDictionary<string, byte[]> Inner(string zipFile, string name)
        {
            using (ZipArchive outer = ZipFile.OpenRead(zipFile))
            using (var inner = new ZipArchive(outer.GetEntry(name).Open()))
            {
                var entries = new SortedDictionary<string, byte[]>(StringComparer.Ordinal);
                foreach (ZipArchiveEntry e in inner.Entries)
                    using (Stream s = e.Open())
                    using (var m = new MemoryStream())
                    {
                        s.CopyTo(m);
                        entries.Add(e.FullName, m.ToArray());
                    }
                return entries;
            }
        }

        private void AssertSameFiles(string source, SortedDictionary<string, byte[]> entries)
        {
            foreach (var e in entries.Where(e => !e.Key.EndsWith("/")))
                Assert.Equal(File.ReadAllBytes(Path.Combine(source, e.Key)), e.Value);
        }

        [Fact]
        public void Backup_WithMandantAndKingNotes_ZipsHoldEveryListedFile()
        {
            string[] panel = Backup(target, true);

            Assert.Equal("Backup durchgeführt", panel[0]);
            string nl = Environment.NewLine;
            Assert.Equal("Folgende Sicherungen wurden angelegt:" + nl + nl + "--> WelleNex-Sicherung LOKAL" + nl + "--> KingNotes-Sicherung LOKAL", panel[1]);

            string local = "WelleNex-Sicherung_" + date + "_Lokal.zip", mandant = "WelleNex-Sicherung_" + date + "_Mandant_01_demogmbh_Lokal.zip";
            Assert.Equal(new[] { local, mandant }, Names(zip));
            var entries = Inner(zip, local);
            Assert.Equal(new[] { "Artikelbilder/", "Artikelbilder/Gruppe/", "Artikelbilder/Gruppe/Klein/", "Artikelbilder/Gruppe/Klein/bild.jpg",
                "Database/", "Database/main.mdb", "list/", "list/CustCountry.set", "mandanten.ini", "settings.ini" }, entries.Keys);
            AssertSameFiles(wellenex, entries);
            entries = Inner(zip, mandant);
            Assert.Equal(new[] { "Database/", "Database/main.mdb", "settings.ini" }, entries.Keys);
            AssertSameFiles(Path.Combine(wellenex, "Mandanten", "01"), entries);

            // KingNotes: its own zip, the inner one without the Mandant's name
            string kingNotes = Path.Combine(target, "KingNotes-Sicherung_" + date + ".zip");
            Assert.Equal(new[] { "KingNotes-Sicherung_" + date + "_Lokal.zip" }, Names(kingNotes));
            entries = Inner(kingNotes, "KingNotes-Sicherung_" + date + "_Lokal.zip");
            Assert.Equal(new[] { "briefdaten.mdb", "briefe/", "briefe/Brief1.txt" }, entries.Keys);
            AssertSameFiles(Path.Combine(db.Folder, "KingNotes", "Daten"), entries);

            // no temporary zips left; the folder is remembered
            Assert.Equal(2, Directory.GetFiles(target).Length);
            Assert.Equal(target, PublicCode.GetDefaultOrder("Backup", Generic.ConnectionString));
        }

        [Fact]
        public void CreateZip_WithNetwork_RepeatedBackupHoldsEachInnerZipOnceWithNewContent()
        {
            string network = Path.Combine(db.Folder, "Netz");
            TestDatabase.WriteFile(network, "Database/main.mdb", "Netzwerk-Datenbank");
            TestDatabase.WriteFile(network, "list/ProdUnit.set", "Stk");
            var data = new BackupData("WelleNex")
            {
                LocalSourcePath = wellenex, NetworkSourcePath = network, LocalDestinationPath = target, ZIPFileName = Path.GetFileName(zip),
                LocalElement = new List<BackupElement> { new BackupElement("Database", "Folder", "Data"), new BackupElement("settings.ini", "File", "Data") },
                NetworkElement = new List<BackupElement> { new BackupElement("Database", "Folder", "Data"), new BackupElement("list", "Folder", "Data"), new BackupElement("Artikelbilder", "Folder", "Data") }
            };
            var manager = new BackupManager();

            Assert.True(manager.CreateZip(data));
            TestDatabase.WriteFile(wellenex, "settings.ini", "[Network]\r\nInUse=1\r\n");
            Assert.True(manager.CreateZip(data));

            string local = "WelleNex-Sicherung_" + date + "_Lokal.zip", net = "WelleNex-Sicherung_" + date + "_Netzwerk.zip";
            Assert.Equal(new[] { local, net }, Names(zip));
            Assert.Equal("[Network]\r\nInUse=1\r\n", System.Text.Encoding.UTF8.GetString(Inner(zip, local)["settings.ini"]));
            var entries = Inner(zip, net);
            Assert.Equal(new[] { "Database/", "Database/main.mdb", "list/", "list/ProdUnit.set" }, entries.Keys);
            AssertSameFiles(network, entries);
            Assert.Equal(new[] { zip }, Directory.GetFiles(target));
        }

        [Fact]
        public void Backup_OfKingNotesOnly_LeavesTheMandants_AndWithoutMandantenIniTheLocalPartIsSaved()
        {
            // started from KingNotes: the WelleNex data, its Mandants too, stay out
            Assert.Equal("Backup durchgeführt", Backup(target, true, false)[0]);
            Assert.Equal(new[] { Path.Combine(target, "KingNotes-Sicherung_" + date + ".zip") }, Directory.GetFiles(target));

            File.Delete(Path.Combine(wellenex, "mandanten.ini"));
            Assert.Equal("Backup durchgeführt", Backup(target, false)[0]);
            Assert.Equal(new[] { "WelleNex-Sicherung_" + date + "_Lokal.zip" }, Names(zip));
        }

        [Fact]
        public void Backup_WhoseMandantZipMissesAFile_IsReportedAsFailed()
        {
            // a link whose file is gone cannot be packed
            System.Diagnostics.Process.Start("ln", "-s weg " + Path.Combine(wellenex, "Mandanten/01/Database/alt.mdb")).WaitForExit();

            string[] panel = Backup(target, false);

            Assert.Equal("Aktion nicht erfolgreich", panel[0]);
            Assert.Contains("nicht gesichert", panel[1]);
        }

        [Fact]
        public void Backup_IntoTheWelleNexFolder_IsRefused()
        {
            string inside = Path.Combine(wellenex, "list");

            string[] panel = Backup(inside, false);

            Assert.Equal("Aktion nicht erfolgreich", panel[0]);
            Assert.Contains("Bitte wählen Sie einen anderen Ort für Ihr Backup.", panel[1]);
            Assert.Empty(Directory.GetFiles(inside, "*.zip"));
        }
    }
}
