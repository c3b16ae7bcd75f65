using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using Stubs.Vies;
using WelleNex.BusinessLayer.Access.Code;
using WelleNex.BusinessLayer.Apps.KingReminderBUS.ECP;
using WelleNex.BusinessLayer.Common;
using WelleNex.BusinessLayer.Setting;
using Xunit;

namespace WelleNex.Tests
{
    /// <summary>Business layer core: settings, INI files, common helpers</summary>
    [Collection("CommonCode")]
    public class CoreTests
    {
        /// <summary>Eine frische main.mdb als Datenbank des Programms (CommonCode.FullPathDataSource)</summary>
        private static TestDatabase NewDatabase()
        {
            var db = new TestDatabase();
            CommonCode.FullPathDataSource = db.MdbPath;
            return db;
        }

        private static int Count(TestDatabase db, string section, string key)
        {
            var da = db.Open();
            try
            {
                return (int)da.GetSingleResult(String.Format("SELECT COUNT(*) FROM Settings WHERE [Section]='{0}' AND [Key]='{1}'", section, key));
            }
            finally
            {
                da.CloseConnection();
            }
        }

        [Fact]
        public void Settings_are_written_read_by_section_and_reloaded_into_the_cache()
        {
            using (var db = NewDatabase())
            {
                var sm = new SettingManager(db.MdbPath);
                Assert.Null(CommonCode.SettingsCache.GetValue("sms", "User"));
                Assert.True(sm.WriteValueToDatabase(new Setting("sms", "User", "O'Brien")));
                Assert.True(sm.WriteValuesToDatabase(new List<Setting> { new Setting("sms", "User", "Anna"), new Setting("sms", "Absender", "WelleNex") }));

                Assert.Equal("Anna", sm.ReadValueFromDatabase(new Setting("sms", "User", "")).Value);
                Assert.Equal(new[] { "Absender=WelleNex", "User=Anna" }, sm.ReadSectionValuesFromDatabase("sms", null).Select(x => x.Key + "=" + x.Value));
                Assert.Equal("Anna", sm.ReadValuesBySectionFromDatabase("sms", new[] { "User", "Fehlt" }).Single().Value);
                Assert.Equal(1, Count(db, "sms", "User"));
                Assert.Equal("Anna", CommonCode.SettingsCache.GetValue("sms", "User"));
            }
        }

        [Fact]
        public void A_setting_with_a_table_name_is_read_by_ID_from_that_table()
        {
            using (var db = NewDatabase())
            {
                db.Execute("INSERT INTO Lists ([Section],[Val]) VALUES ('CustomerGroup','Stammkunde')");
                var sm = new SettingManager(db.MdbPath);
                Assert.Equal("Stammkunde", sm.ReadValueFromDatabase(new Setting("CustomerGroup", "1", "", "Lists")).Value);
                Assert.Equal("", sm.ReadValueFromDatabase(new Setting("ProductUnit", "1", "x", "Lists")).Value);
            }
        }

        [Fact]
        public void Settings_in_ini_files_and_the_active_report_template()
        {
            using (var db = NewDatabase())
            {
                var ini = Path.Combine(db.Folder, "settings.ini");
                CommonCode.WELLENEX_INI_PATH = ini;
                CommonCode.MAIN_REPORT_FILE = Path.Combine(db.Folder, "Standard.lst");
                CommonCode.IS_REMOTE = false;
                var sm = new SettingManager();
                Assert.True(sm.WriteValueToIniFile(new Setting("Backup", "Ziel", @"D:\Sicherung", ini)));
                Assert.True(sm.WriteValuesToIniFile(new List<Setting> { new Setting("Backup", "Anzahl", "5", ini), new Setting("Mandant", "Name", "Muster GmbH", ini) }));

                Assert.Equal(@"D:\Sicherung", sm.ReadValueFromIniFile(new Setting("Backup", "Ziel", "", ini)).Value);
                Assert.Equal(new[] { @"D:\Sicherung", "5", "" }, sm.ReadSectionValuesFromIniFile("Backup", new[] { "Ziel", "Anzahl", "Fehlt" }, ini).Select(x => x.Value));
                Assert.Equal("Muster GmbH", Utility.GetIniValue("Mandant", "Name", ini));

                var cache = CommonCode.SettingsCache;
                Assert.Equal(CommonCode.MAIN_REPORT_FILE, cache.GetActiveTemplate());
                var lst = Path.Combine(db.Folder, "Rechnung.lst");
                File.WriteAllText(lst, "");
                Assert.True(cache.SetActiveTemplate(lst));
                Assert.Equal(lst, cache.GetActiveTemplate());
                Assert.Equal(lst, Utility.GetIniValue("Document", "AktiveVorlage", ini));
                File.Delete(lst);
                Assert.Equal(CommonCode.MAIN_REPORT_FILE, cache.GetActiveTemplate());
            }
        }

        [Fact]
        public void Main_user_settings_are_written_and_read_as_one_bundle()
        {
            using (var db = NewDatabase())
            {
                var sm = new SettingManager(db.MdbPath);
                var values = new Hashtable
                {
                    { PublicConst.SETTINGS_MAIN_VAT1, "20" },
                    { PublicConst.SETTINGS_MAIN_INVOICESTARTNR, "0001" },
                    { PublicConst.SETTINGS_MAIN_EEXTRATEXTNAME, "Projekt" }
                };
                sm.UpdateMainUserSettingsValues(values);
                values[PublicConst.SETTINGS_MAIN_VAT1] = "19";
                sm.UpdateMainUserSettingsValues(values);

                var read = sm.GetMainUserSettingsValues();
                Assert.Equal(23, read.Count);
                Assert.Equal("19", read[PublicConst.SETTINGS_MAIN_VAT1]);
                Assert.Equal("0001", read[PublicConst.SETTINGS_MAIN_INVOICESTARTNR]);
                Assert.Equal("", read[PublicConst.SETTINGS_MAIN_ROUNDER5]);
                Assert.Equal(1, Count(db, "VAT", "Val1"));
                Assert.Equal("Projekt", CommonCode.SettingsCache.GetExtraText());
            }
        }

        [Fact]
        public void Country_VAT_and_currency_come_from_the_settings()
        {
            using (var db = NewDatabase())
            {
                var sm = new SettingManager(db.MdbPath);
                sm.UpdateMainUserSettingsValues(new Hashtable
                {
                    { PublicConst.SETTINGS_MAIN_APPCOUNTRY, "de-AT" }, { PublicConst.SETTINGS_MAIN_VAT1, "20" },
                    { PublicConst.SETTINGS_MAIN_VAT2, "10" }, { PublicConst.SETTINGS_MAIN_DEFAULTVAT, "20" },
                    { PublicConst.SETTINGS_MAIN_CURRENCY, "EUR" }
                });

                CountrySetting cs = null;
                Assert.True(sm.CheckVatValuesAndCurrency(ref cs));
                Assert.Equal("de-AT", cs.CultureName);
                Assert.Equal(new[] { 20m, 10m }, new[] { cs.Vat[1], cs.Vat[2] });
                Assert.Equal(20m, cs.DefaultVat);
                Assert.Equal("EUR", cs.CurrencyCode);
                Assert.Equal("20", sm.GetDefaultVAT());
                Assert.Equal(new[] { "20", "10", "0" }, CommonCode.SettingsCache.GetMwSt());
                Assert.Equal("20", CommonCode.SettingsCache.GetDefaultMwSt());
                Assert.Equal("EUR", CommonCode.ApplicationCountrySetting.CurrencyCode);
            }
        }

        [Fact]
        public void Missing_country_and_empty_VAT_values()
        {
            using (var db = NewDatabase())
            {
                var sm = new SettingManager(db.MdbPath);
                var cs = CommonCode.GetCountrySetting("AT");
                Assert.False(sm.CheckVatValuesAndCurrency(ref cs));
                Assert.Equal("de-AT", cs.CultureName);

                sm.UpdateMainUserSettingsValues(new Hashtable
                {
                    { PublicConst.SETTINGS_MAIN_APPCOUNTRY, "CH" }, { PublicConst.SETTINGS_MAIN_VAT1, "" }, { PublicConst.SETTINGS_MAIN_VAT2, "" }
                });
                Assert.False(sm.CheckVatValuesAndCurrency(ref cs));
                Assert.Equal("de-CH", cs.CultureName);
                Assert.Equal("CHF", cs.CurrencyCode);
                Assert.Equal(0m, cs.Vat[1]);
                Assert.Equal(new[] { "0", "0", "0" }, CommonCode.SettingsCache.GetMwSt());
            }
        }

        [Fact]
        public void Standard_texts_and_the_default_text_per_document()
        {
            using (var db = NewDatabase())
            {
                var sm = new SettingManager(db.MdbPath);
                Assert.True(sm.WriteStandardText(new Setting("PayCondition", "30 Tage", "Zahlbar in 30 Tagen"), "New", "Rechnung", ""));
                Assert.True(sm.WriteStandardText(new Setting("PayCondition", "Sofort", "Zahlbar sofort"), "New", "", ""));
                Assert.Equal("Zahlbar in 30 Tagen", sm.GetDefaultTextDokumentRechnungPayCondition());
                Assert.Equal("Zahlbar in 30 Tagen", sm.GetDocumentDefaultText("PayCondition", "Rechnung"));
                Assert.Equal("Zahlbar in 30 Tagen", CommonCode.SettingsCache.GetDefaultTextDokumentRechnungPayCondition());
                Assert.Equal("", sm.GetDefaultTextDokumentAngebotPayCondition());

                Assert.True(sm.WriteStandardText(new Setting("PayCondition", "Sofort netto", "Zahlbar sofort ohne Abzug"), "Update", "Auftragsbestätigung", "Sofort"));
                Assert.Equal("Zahlbar sofort ohne Abzug", sm.GetDefaultTextDokumentAuftragPayCondition());
                Assert.Equal("Zahlbar sofort ohne Abzug", CommonCode.SettingsCache.GetDefaultTextDokumentAuftragPayCondition());
                Assert.Equal(new[] { "30 Tage", "Sofort netto" }, sm.GetStandardUserText("PayCondition").Keys.Cast<string>().OrderBy(k => k));

                Assert.True(sm.WriteStandardText(new Setting("PayCondition", "30 Tage", ""), "Delete", "", ""));
                Assert.Equal("", sm.GetDefaultTextDokumentRechnungPayCondition());
                Assert.Equal("", CommonCode.SettingsCache.GetDefaultTextDokumentRechnungPayCondition());
                Assert.Equal(new[] { "Zahlbar sofort ohne Abzug" }, CommonCode.SettingsCache.GetByCategory("PayCondition").Select(t => t.Val));
            }
        }

        [Fact]
        public void ECP_creditor_data_is_saved_and_read_back()
        {
            using (var db = NewDatabase())
            {
                new SettingManager(db.MdbPath).SaveECPKlient(new ECPKlient
                {
                    Nachname = "Muster", Geschlecht = Geschlecht.Frau, PLZ = 1010,
                    AnsprechPartnerGeburtsdatum = new DateTime(1980, 5, 17), IBAN = "AT611904300234573201"
                });
                var klient = new SettingManager(db.MdbPath).GetECPKlient();
                Assert.Equal("Muster", klient.Nachname);
                Assert.Equal(Geschlecht.Frau, klient.Geschlecht);
                Assert.Equal(1010, klient.PLZ);
                Assert.Equal(new DateTime(1980, 5, 17), klient.AnsprechPartnerGeburtsdatum);
                Assert.Equal("AT611904300234573201", klient.IBAN);
                Assert.Equal("", klient.Vorname);
            }
        }

        [Fact]
        public void The_settings_cache_holds_settings_lists_and_employees()
        {
            using (var db = NewDatabase())
            {
                db.Execute("INSERT INTO Lists ([Section],[Val]) VALUES ('CustomerGroup','Stammkunde')",
                           "INSERT INTO Lists ([Section],[Val]) VALUES ('CustomerGroup','Neukunde')",
                           "INSERT INTO Lists ([Section],[Val]) VALUES ('ProductUnit','Stk')",
                           "INSERT INTO Settings ([Section],[Key],[Val]) VALUES ('Extra','Round5','1')",
                           "INSERT INTO Settings ([Section],[Key],[Val]) VALUES ('Document','Maturity','1')",
                           "INSERT INTO Settings ([Section],[Key],[Val]) VALUES ('Document','NettGross','0')",
                           "INSERT INTO Settings ([Section],[Key],[Val]) VALUES ('Format','DecimalPlaces','3')",
                           "Create Table Employees(ID COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,[Nachname] text(255))",
                           "INSERT INTO Employees ([Nachname]) VALUES ('Huber')",
                           "INSERT INTO Employees ([Nachname]) VALUES ('Bauer')");
                var cache = CommonCode.SettingsCache;
                Assert.Equal(new[] { "Neukunde", "Stammkunde" }, cache.GetCustomerGroups());
                Assert.Equal(new[] { "Stk" }, cache.GetProductUnits());
                Assert.Equal(new[] { "Bauer", "Huber" }, cache.GetEmployees());
                Assert.Equal("Stammkunde", cache.get_list_value(1));
                Assert.True(cache.IsSwiss() && cache.ShowMaturity() && cache.GetPreiseAreNetto());
                Assert.Equal("0", cache.IstKleinunternehmerStr());
                Assert.Equal(3, cache.GetValue("Format", "DecimalPlaces", 2));
                Assert.Equal(1, cache.GetValueI("Extra", "Round5", false));
                Assert.True(cache.GetValue("Fehlt", "Key", true));
                Assert.Equal("x", cache.GetValueSetting("Fehlt", "Key", "x").Value);
                cache.WriteZoomFaktor("150");
                Assert.Equal(150, cache.GetZoomFaktor());
                // beim Laden werden die Texte der Druckvorlage angelegt
                Assert.Equal("Gesamtbetrag", new SettingManager(db.MdbPath).ReadValueFromDatabase(new Setting("Druckvorlage", "BruttoText", "")).Value);
            }
        }

        [Fact]
        public void Document_numbers_count_up_and_down_unless_the_number_is_used()
        {
            using (var db = NewDatabase())
            {
                db.Execute("INSERT INTO Settings ([Section],[Key],[Val]) VALUES ('Document','InvoiceSubject','RE-')",
                           "INSERT INTO Settings ([Section],[Key],[Val]) VALUES ('Document','StartInvoiceNr','0099')");
                var cache = CommonCode.SettingsCache;
                Assert.Equal("RE-0099", cache.GetDefaultBetreffDokumentInvoice());
                cache.UpdateDefaultStartNumberInvoice();
                Assert.Equal("RE-0100", cache.GetDefaultBetreffDokumentInvoice());
                cache.DowngradeDefaultStartNumberInvoice();
                Assert.Equal("RE-0099", cache.GetDefaultBetreffDokumentInvoice());
                cache.UpdateDefaultStartNumberInvoice();
                db.Execute("INSERT INTO InRptHeads ([Betreff]) VALUES ('RE-0099')");
                cache.DowngradeDefaultStartNumberInvoice();
                Assert.Equal("RE-0100", cache.GetDefaultBetreffDokumentInvoice());

                // die anderen Dokumente: Nummer 1 ist vergeben, 2 bleibt
                Action<string, string, Action, Action, Func<string>> check = (name, table, up, down, betreff) =>
                {
                    db.Execute("INSERT INTO Settings ([Section],[Key],[Val]) VALUES ('Document','" + name + "Subject','X')",
                               "INSERT INTO " + table + " ([Betreff]) VALUES ('X1')");
                    up();
                    up();
                    down();
                    Assert.Equal("X2", betreff());
                };
                check("Offer", "OffRptHeads", cache.UpdateDefaultStartNumberOffers, cache.DowngradeDefaultStartNumberOffers, cache.GetDefaultBetreffDokumentOffers);
                check("Order", "DokumentAuftrag", cache.UpdateDefaultStartNumberOrder, cache.DowngradeDefaultStartNumberOrder, cache.GetDefaultBetreffDokumentOrder);
                check("DeliveryNote", "DokumentLieferschein", cache.UpdateDefaultStartNumberDeliveryNote, cache.DowngradeDefaultStartNumberDeliveryNote, cache.GetDefaultBetreffDokumentDeliveryNote);
                check("CreditNote", "DokumentGutschrift", cache.UpdateDefaultStartNumberCreditNote, cache.DowngradeDefaultStartNumberCreditNote, cache.GetDefaultBetreffDokumentCreditNote);
            }
        }

        [Fact]
        public void Sql_literals_of_the_extensions_work_in_Jet_queries()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-AT");
            try
            {
                using (var db = NewDatabase())
                {
                    var d = new DateTime(2024, 12, 31, 23, 5, 9);
                    db.Execute("CREATE TABLE T (D DATETIME, Betrag decimal(9,2), Name text(50), Ja YESNO)",
                               String.Format("INSERT INTO T (D, Betrag, Name, Ja) VALUES ({0}, {1}, '{2}', {3})",
                                             d.ToSQLDateLong(), 12.5m.CleanSql(), "O'Brien\0".CleanSql(), "True".DBNullBool()));
                    var da = db.Open();
                    try
                    {
                        var row = da.GetDataTable(String.Format("SELECT * FROM T WHERE D = {0} AND D < #{1}#", d.ToSQLDateLong(), d.AddDays(1).ToSQLDateShort())).Rows[0];
                        Assert.Equal(12.5m, row["Betrag"]);
                        Assert.Equal("O'Brien", row["Name"]);
                        Assert.Equal(true, row["Ja"]);
                    }
                    finally
                    {
                        da.CloseConnection();
                    }
                }
                Assert.Equal("7:30", "7:30".to_timeSpan().to_timeSpan_string());
                Assert.Equal(0, "".ToInteger());
                Assert.Equal(0, DBNull.Value.DBNullInt32());
                Assert.Equal("0", DBNull.Value.DBNullValue());
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
        [Fact]
        public void UIDVerify_asks_the_VAT_check_through_the_proxy()
        {
            var oldProxy = WebRequest.DefaultWebProxy;
            try
            {
                using (var vies = new ViesServer("ATU12345678"))
                {
                    WebRequest.DefaultWebProxy = new WebProxy(vies.Address);
                    Assert.Equal(UIDVerify.Stat.Valid, UIDVerify.VerifyUID("AT", "U12345678"));
                    Assert.Equal(UIDVerify.Stat.Wrong, UIDVerify.VerifyUID("AT", "U99999999"));
                }
                // Prüfdienst nicht erreichbar
                var closed = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
                closed.Start();
                var port = ((IPEndPoint)closed.LocalEndpoint).Port;
                closed.Stop();
                WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port + "/");
                Assert.Equal(UIDVerify.Stat.None, UIDVerify.VerifyUID("AT", "U12345678"));
            }
            finally
            {
                WebRequest.DefaultWebProxy = oldProxy;
            }
        }

        [Fact]
        public void Start_numbers_count_up_and_down_keeping_their_width()
        {
            Assert.Equal("0010", SettingManager2.UpgradeNumberString("0009"));
            Assert.Equal("10", SettingManager2.UpgradeNumberString("9"));
            Assert.Equal("0009", SettingManager2.DowngradeNumberString("0010"));
            Assert.Equal("9", SettingManager2.DowngradeNumberString("10"));
            Assert.Equal("1", SettingManager2.DowngradeNumberString("1"));
            Assert.Equal("1", SettingManager2.UpgradeNumberString("A7"));
        }

        [Fact]
        public void Swiss_rounding_rounds_values_with_more_decimals_to_five_rappen()
        {
            Assert.Equal(1.25, Utility.SwissRounding(1.234, CultureInfo.CurrentCulture), 2);
            Assert.Equal(1.25, Utility.SwissRounding(1.2567, CultureInfo.CurrentCulture), 2);
        }

        [Fact]
        public void A_failing_statement_in_a_transaction_throws()
        {
            using (var db = NewDatabase())
            {
                var da = db.Open();
                try
                {
                    da.BeginTrans();
                    Assert.Throws<GenericDalException>(() => da.InsertTransactionData("INSERT INTO Fehlt ([Val]) VALUES ('x')"));
                    da.Rollback();
                }
                finally
                {
                    da.CloseConnection();
                }
            }
        }

        [Fact]
        public void Errors_go_to_the_log_file_in_the_log_folder()
        {
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            CommonCode.WELLENEX_LOGFILES_FOLDER = folder;
            Assert.Equal(0, Utility.GetFileSize(Path.Combine(folder, "fehlt.dat")));
            var log = File.ReadAllText(Path.Combine(folder, "log.txt"));
            Assert.Contains("fehlt.dat", log);
            Assert.Contains("WelleNex.BusinessLayer.Utility | GetFileSize", log);
            Directory.Delete(folder, true);
        }
    }
}
