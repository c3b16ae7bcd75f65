using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Microsoft.CSharp;
using WelleNex.BusinessLayer.Access.Code;
using WelleNex.BusinessLayer.Common;
using WelleNex.BusinessLayer.DbUpgrade;
using Xunit;

namespace WelleNex.Tests
{
    /// <summary>Database conversion of a WelleNex 2010 installation and the versioned schema upgrades</summary>
    [Collection("CommonCode")]
    public class UpgradeTests
    {
        /// <summary>main.mdb as the 2010 program had it, as far as DbUpgrade reads and changes it</summary>
        private static readonly string[] Layout2010 =
        {
            "CREATE TABLE Settings ([Section] text(255), [Key] text(255), [Val] memo)",
            "INSERT INTO Settings ([Section],[Key],[Val]) VALUES ('Document','StartInvoiceNr','0')",
            "INSERT INTO Settings ([Section],[Key],[Val]) VALUES ('Document','StartOfferNr','100')",
            "CREATE TABLE Invoices (ID COUNTER CONSTRAINT PrimaryKey PRIMARY KEY, ReNr long)",
            "INSERT INTO Invoices (ReNr) VALUES (41)",
            "CREATE TABLE Offers (ID COUNTER CONSTRAINT PrimaryKey PRIMARY KEY, KVNr long)",
            "INSERT INTO Offers (KVNr) VALUES (7)",
            "CREATE TABLE Templates (ID COUNTER CONSTRAINT PrimaryKey PRIMARY KEY)",
            "CREATE TABLE Reports (ID COUNTER CONSTRAINT PrimaryKey PRIMARY KEY)",
            "CREATE TABLE InRptTexts (REID long)",
            "CREATE TABLE OffRptTexts (KVID long)",
            "CREATE TABLE InRepetitions (Zeit text(50), bisgesamt integer)",
            "INSERT INTO InRepetitions (Zeit, bisgesamt) VALUES ('Monaten', 0)",
            "INSERT INTO InRepetitions (Zeit, bisgesamt) VALUES ('Wochen', 1)"
        };

        private static string Create(string mdb, params string[] statements)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(mdb));
            File.WriteAllBytes(mdb, new byte[0]);
            Run(mdb, da => { foreach (string sql in statements) da.ExecuteNonQuery(sql); return 0; });
            return mdb;
        }

        private static T Run<T>(string mdb, Func<OleDbDataAccess, T> action)
        {
            var da = new OleDbDataAccess(string.Format(OleDbDataAccess.CONNECTION_STRING_TEMPLATE, mdb));
            da.OpenConnection();
            try { return action(da); }
            finally { da.CloseConnection(); }
        }

        private static string Rows(string mdb, string sql)
        {
            return string.Join(";", Run(mdb, da => da.GetDataTable(sql)).Rows.Cast<DataRow>().Select(r => string.Join(",", r.ItemArray)));
        }

        private static string Setting(string mdb, string section, string key)
        {
            return Rows(mdb, string.Format("SELECT Val FROM Settings WHERE [Section]='{0}' AND [Key]='{1}'", section, key));
        }

        private static bool TableExists(string mdb, string table)
        {
            return new OleDbDataAccess(string.Format(OleDbDataAccess.CONNECTION_STRING_TEMPLATE, mdb)).table_exist(table);
        }

        /// <summary>A WelleNex 6 database at version 0 (main.sql plus the old tables the upgrade changes)</summary>
        private static TestDatabase Version0Database(List<Exception> errors, out DatabaseUpdater updater)
        {
            var db = new TestDatabase();
            db.Execute("CREATE TABLE Distributors (ID COUNTER CONSTRAINT PrimaryKey PRIMARY KEY, [Name] text(255))",
                       "INSERT INTO Distributors ([Name]) VALUES ('Holz')",
                       "CREATE TABLE BuchhaltungKassenbuch (Datum DATETIME, Nummer text(255), Kasse text(255), Buchungstext text(255), Bearbeiter text(255), Einnahmen decimal(24,6), Ausgaben decimal(24,6), Umsatzsteuer decimal(24,6))",
                       "INSERT INTO BuchhaltungKassenbuch VALUES (#3/2/2012 0:0:0#, 'K1', 'Hauptkasse', 'Porto', 'Huber', 0, 5.5, 0)",
                       "INSERT INTO Lists ([Section],[Val]) VALUES ('BuchhaltungKasse','Hauptkasse')",
                       "CREATE TABLE TeamworkEmployee (ID COUNTER CONSTRAINT PrimaryKey PRIMARY KEY, Employee_ID long)",
                       "INSERT INTO TeamworkEmployee (Employee_ID) VALUES (1)",
                       "INSERT INTO Offers (Stat) VALUES ('2')",
                       "CREATE TABLE Eingangsrechnungen (ID COUNTER CONSTRAINT PrimaryKey PRIMARY KEY, Buchungsnummer long)",
                       "CREATE TABLE EingangsrechnungenZahlungen (ID COUNTER CONSTRAINT PrimaryKey PRIMARY KEY)");
            foreach (string table in new[] { "OffRptHeads", "DokumentAuftrag", "DokumentGutschrift", "DokumentLieferschein", "InRptHeads" })
                db.Execute("ALTER TABLE " + table + " ADD COLUMN LieferAdresse text(255)");
            CommonCode.FullPathDataSource = db.MdbPath;
            CommonCode.WELLENEX_INI_PATH = Path.Combine(db.Folder, "settings.ini");
            updater = new DatabaseUpdater();
            updater.OnUpdateException += (sender, ex) => errors.Add(ex);
            return db;
        }

        [Fact]
        public void UpdateDatabase_brings_a_version_0_database_to_version_12_and_a_second_run_changes_nothing()
        {
            var errors = new List<Exception>();
            DatabaseUpdater updater;
            using (var db = Version0Database(errors, out updater))
            {
                updater.UpdateDatabase(new Version(8, 0));

                Assert.Equal("12", Setting(db.MdbPath, "Database", "Version"));
                Assert.Empty(errors);
                Assert.Equal("0", Rows(db.MdbPath, "SELECT Stat FROM Offers"));
                Assert.Equal("Holz,,True,", Rows(db.MdbPath, "SELECT Name, UID, UseVat, Field5 FROM Distributors"));
                Assert.Equal("1,Hauptkasse,0,0", Rows(db.MdbPath, "SELECT ID, Name, ResetStyle, Anfangssaldo FROM BuchhaltungKassenbuchKasse"));
                Assert.Equal("K1,1,Porto,5.5", Rows(db.MdbPath, "SELECT Nummer, Kasse, Buchungstext, Ausgaben FROM BuchhaltungKassenbuchEintrag"));
                Assert.False(TableExists(db.MdbPath, "BuchhaltungKassenbuch"));
                Assert.Equal("", Rows(db.MdbPath, "SELECT Val FROM Lists WHERE Section='BuchhaltungKasse'"));
                Assert.Equal("25,25,0", Rows(db.MdbPath, "SELECT Urlaubstage, UrlaubstageStart, UeberstundenStart FROM TeamworkEmployee"));
                Assert.True(TableExists(db.MdbPath, "ActionLog") && TableExists(db.MdbPath, "DocumentStatus") && TableExists(db.MdbPath, "Kontenplan"));
                Assert.StartsWith("0:100:0|1:100:1|", Utility.GetIniValue("kryptonPanel.carrierGrid", "GridInfo", CommonCode.WELLENEX_INI_PATH));

                byte[] mdb = File.ReadAllBytes(db.MdbPath), ini = File.ReadAllBytes(CommonCode.WELLENEX_INI_PATH);
                updater.UpdateDatabase(new Version(8, 0));
                Assert.Equal(mdb, File.ReadAllBytes(db.MdbPath));
                Assert.Equal(ini, File.ReadAllBytes(CommonCode.WELLENEX_INI_PATH));
                Assert.Empty(errors);
            }
        }

        [Fact]
        public void From_a_version_in_the_middle_only_the_later_steps_run_and_a_failing_statement_is_reported()
        {
            var errors = new List<Exception>();
            DatabaseUpdater updater;
            using (var db = Version0Database(errors, out updater))
            {
                db.Execute("INSERT INTO Settings ([Section],[Key],[Val]) VALUES ('Database','Version','9')",
                           "DROP TABLE EingangsrechnungenZahlungen");

                updater.UpdateDatabase(new Version(8, 0));

                Assert.Contains("EingangsrechnungenZahlungen", Assert.Single(errors).Message);
                Assert.Equal("12", Setting(db.MdbPath, "Database", "Version"));
                Assert.Equal("", Rows(db.MdbPath, "SELECT KassenbuchEintragID FROM Payments") + Rows(db.MdbPath, "SELECT Lieferantennummer FROM Customers"));
                Assert.False(Run(db.MdbPath, da => da.GetDataTable("SELECT * FROM TeamworkEmployee")).Columns.Contains("Urlaubstage"));
                Assert.True(TableExists(db.MdbPath, "BuchhaltungKassenbuch"));
            }
        }

        [Fact]
        public void Version_6_recalculates_open_zero_provisions_from_the_net_sum_of_their_invoice_line()
        {
            var errors = new List<Exception>();
            DatabaseUpdater updater;
            using (var db = Version0Database(errors, out updater))
            {
                db.Execute("INSERT INTO Settings ([Section],[Key],[Val]) VALUES ('Database','Version','5')",
                           "INSERT INTO Invoices (ReNr) VALUES (1)",
                           "INSERT INTO InRptDetails (REID, Summe) VALUES (1, 100)",
                           "INSERT INTO InRptDetails (REID, Summe) VALUES (1, 250)",
                           "CREATE TABLE TeamworkProvision (ID COUNTER CONSTRAINT PrimaryKey PRIMARY KEY, InvoiceId long, InRptDetailId long, Prozent decimal(24,6), Provisionsbetrag decimal(24,6), ProvisionTyp long, Verrechnet BIT)",
                           "INSERT INTO TeamworkProvision (InvoiceId, InRptDetailId, Prozent, Provisionsbetrag, ProvisionTyp, Verrechnet) VALUES (1, 2, 5, 0, 1, False)",
                           "INSERT INTO TeamworkProvision (InvoiceId, InRptDetailId, Prozent, Provisionsbetrag, ProvisionTyp, Verrechnet) VALUES (1, 1, 10, 0, 1, True)",
                           "INSERT INTO TeamworkProvision (InvoiceId, InRptDetailId, Prozent, Provisionsbetrag, ProvisionTyp, Verrechnet) VALUES (1, 1, 10, 3, 1, False)",
                           "INSERT INTO TeamworkProvision (InvoiceId, InRptDetailId, Prozent, Provisionsbetrag, ProvisionTyp, Verrechnet) VALUES (9, 1, 10, 0, 1, False)",
                           "INSERT INTO TeamworkProvision (InvoiceId, InRptDetailId, Prozent, Provisionsbetrag, ProvisionTyp, Verrechnet) VALUES (1, 9, 10, 0, 1, False)");

                var culture = Thread.CurrentThread.CurrentCulture;
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-AT");
                try { updater.UpdateDatabase(new Version(8, 0)); }
                finally { Thread.CurrentThread.CurrentCulture = culture; }

                Assert.Empty(errors);
                Assert.Equal(new[] { 12.5m, 0m, 3m, 0m, 0m }, Run(db.MdbPath, da => da.GetDataTable("SELECT Provisionsbetrag FROM TeamworkProvision ORDER BY ID")).Rows.Cast<DataRow>().Select(r => (decimal)r[0]));
                Assert.Equal("0;1;1;1;1", Rows(db.MdbPath, "SELECT ProvisionTyp FROM TeamworkProvision ORDER BY ID"));
            }
        }

        [Fact]
        public void CheckOrderTables_creates_the_order_tables_when_they_are_missing()
        {
            using (var db = new TestDatabase())
            {
                CommonCode.FullPathDataSource = db.MdbPath;

                Assert.True(new DatabaseUpdater().CheckOrderTables());
                db.Execute("INSERT INTO DokumentBestellung (Betreff) VALUES ('Holz')", "INSERT INTO DokumentBestellungProdukte (AuftragID) VALUES (1)");

                Assert.Equal("Holz,0,1,1", Rows(db.MdbPath, "SELECT Betreff, ZeigeLogo, ZeigeSumme, MwStAktiv FROM DokumentBestellung"));
                Assert.Equal("1,0", Rows(db.MdbPath, "SELECT AuftragID, SortID FROM DokumentBestellungProdukte"));
                Assert.True(new DatabaseUpdater().CheckOrderTables());
            }
        }

        [Fact]
        public void UpdateOnlineDatabase_migrates_a_version_0_database_after_a_backup()
        {
            using (var db = new TestDatabase())
            {
                string mdb = Create(Path.Combine(db.Folder, "Database", "main.mdb"), Layout2010);
                Directory.CreateDirectory(Path.Combine(db.Folder, "Artikelbilder"));
                File.WriteAllBytes(Path.Combine(db.Folder, "Artikelbilder", "logo.png"), new byte[] { 1, 2, 3 });

                RunProgram(Path.Combine(db.Folder, "Programm"), "online", mdb);

                Assert.True(File.Exists(Path.Combine(db.Folder, "Database", "main_backup.mdb")));
                Assert.Equal("42", Setting(mdb, "Document", "StartInvoiceNr"));
                Assert.Equal("108", Setting(mdb, "Document", "StartOfferNr"));
                Assert.True(TableExists(mdb, "Lists") && TableExists(mdb, "Employees"));
                Assert.False(TableExists(mdb, "Templates") || TableExists(mdb, "Reports"));
                Assert.Equal("", Rows(mdb, "SELECT ExtraText FROM InRptTexts") + Rows(mdb, "SELECT ExtraText FROM OffRptTexts"));
                Assert.Equal("Monate,1;Wochen,0", Rows(mdb, "SELECT Zeit, bisgesamt FROM InRepetitions"));
                Assert.Equal("logo.png,3", Rows(mdb, "SELECT Name, LENGTH(Bild) FROM Bilder"));
            }
        }

        [Fact]
        public void Without_offers_the_start_offer_number_stays()
        {
            using (var db = new TestDatabase())
            {
                string mdb = Create(Path.Combine(db.Folder, "Database", "main.mdb"), Layout2010.Where(sql => !sql.StartsWith("INSERT INTO Offers")).ToArray());

                RunProgram(Path.Combine(db.Folder, "Programm"), "online", mdb);

                Assert.Equal("100", Setting(mdb, "Document", "StartOfferNr"));
                Assert.Equal("42", Setting(mdb, "Document", "StartInvoiceNr"));
            }
        }

        [Fact]
        public void A_2010_installation_is_converted_with_its_list_files_and_its_network_database()
        {
            using (var db = new TestDatabase())
            {
                string alt = Path.Combine(db.Folder, "WelleNex2010"), netz = Path.Combine(db.Folder, "Netz");
                string oldMdb = Create(Path.Combine(alt, "database", "main.mdb"), Layout2010);
                string netMdb = Create(Path.Combine(netz, "database", "main.mdb"), Layout2010);
                Directory.CreateDirectory(Path.Combine(alt, "list"));
                Encoding latin1 = Encoding.GetEncoding("iso-8859-1");
                File.WriteAllText(Path.Combine(alt, "list", "Employee.set"), "Huber|\r\nMaier|\r\n", latin1);
                File.WriteAllText(Path.Combine(alt, "list", "CustCountry.set"), "Österreich|\r\n", latin1);
                File.WriteAllText(Path.Combine(alt, "settings.ini"), "[Network]\r\nInUse=1\r\nPath=" + netz + "\r\n");
                byte[] before = File.ReadAllBytes(db.MdbPath);
                string program = Path.Combine(db.Folder, "Programm");

                string log = RunProgram(program, "convert", oldMdb, db.MdbPath);

                Assert.Equal(before, File.ReadAllBytes(Path.Combine(db.Folder, "main_Alte2010.mdb")));
                Assert.Equal("Huber;Maier", Rows(db.MdbPath, "SELECT Nachname FROM Employees ORDER BY ID"));
                Assert.Equal("CustomerCountry,Österreich", Rows(db.MdbPath, "SELECT [Section], Val FROM Lists"));
                Assert.Equal("42", Setting(db.MdbPath, "Document", "StartInvoiceNr"));
                Assert.False(TableExists(db.MdbPath, "Templates"));
                Assert.Equal("108", Setting(netMdb, "Document", "StartOfferNr"));
                Assert.True(TableExists(netMdb, "Employees"));
                Assert.Equal("1", Utility.GetIniValue("Network", "InUse", Path.Combine(program, "settings.ini")));
                Assert.Equal(netz, Utility.GetIniValue("Network", "Path", Path.Combine(program, "settings.ini")));
                Assert.Contains("1 'Lists' Files gefunden.", log);
                Assert.Equal(2, log.Split('\n').Count(l => l.Contains("Habe fertig Datenbank Convertierung!")));
            }
        }

        [Fact]
        public void A_failed_conversion_restores_the_backup_of_the_new_database()
        {
            using (var db = new TestDatabase())
            {
                string oldMdb = Path.Combine(db.Folder, "WelleNex2010", "database", "main.mdb");
                Directory.CreateDirectory(Path.GetDirectoryName(oldMdb));
                File.WriteAllText(oldMdb, "keine Datenbank");
                byte[] before = File.ReadAllBytes(db.MdbPath);

                string log = RunProgram(Path.Combine(db.Folder, "Programm"), "convert", oldMdb, db.MdbPath);

                Assert.Contains("Sicherungskopie wird wiederhergestellt", log);
                Assert.Equal(before, File.ReadAllBytes(db.MdbPath));
                Assert.False(File.Exists(Path.Combine(db.Folder, "main_Alte2010.mdb")));
            }
        }

        /// <summary>
        /// Runs the upgrade in a program of its own (Application.StartupPath is the folder of the running exe, where
        /// querys.sql and settings.ini are looked for): a small exe beside the business layer and querys.sql;
        /// "online mdb" calls DatabaseUpdater.UpdateOnlineDatabase, "convert old new" new DbUpgrade(old, new). Returns the log.
        /// </summary>
        private static string RunProgram(string folder, params string[] args)
        {
            string bin = Path.GetDirectoryName(typeof(DbUpgrade).Assembly.Location);
            Directory.CreateDirectory(folder);
            foreach (string file in new[] { "WelleNex.BusinessLayer.dll", "WelleNex.BusinessLayer.dll.config", "libkernel32stub.so", "Mono.Data.Sqlite.dll", "querys.sql" })
                File.Copy(Path.Combine(bin, file), Path.Combine(folder, file), true);
            const string main = @"class Programm { static void Main(string[] a) {
                WelleNex.BusinessLayer.DbUpgrade.DbUpgrade.LogEvent += System.Console.WriteLine;
                WelleNex.BusinessLayer.Common.CommonCode.FullPathDataSource = a[1];
                if (a[0] == ""online"") new WelleNex.BusinessLayer.DbUpgrade.DatabaseUpdater().UpdateOnlineDatabase();
                else new WelleNex.BusinessLayer.DbUpgrade.DbUpgrade(a[1], a[2]); } }";
            var options = new CompilerParameters(new[] { "System.dll", Path.Combine(folder, "WelleNex.BusinessLayer.dll") }, Path.Combine(folder, "Upgrade.exe")) { GenerateExecutable = true };
            CompilerResults compiled = new CSharpCodeProvider().CompileAssemblyFromSource(options, main);
            Assert.False(compiled.Errors.HasErrors, string.Join(Environment.NewLine, compiled.Errors.Cast<CompilerError>()));

            var start = new ProcessStartInfo("mono", "\"" + compiled.PathToAssembly + "\" \"" + string.Join("\" \"", args) + "\"")
            {
                UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true
            };
            using (Process process = Process.Start(start))
            {
                string log = process.StandardOutput.ReadToEnd();
                string error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                Assert.True(process.ExitCode == 0, log + error);
                return log;
            }
        }
    }
}
