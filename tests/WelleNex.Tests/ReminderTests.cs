using System;
using System.Data;
using System.Linq;
using Stubs.Ecp;
using WelleNex.BusinessLayer.Apps.KingReminderBUS.Class;
using WelleNex.BusinessLayer.Apps.KingReminderBUS.DataAccess;
using WelleNex.BusinessLayer.Apps.KingReminderBUS.ECP;
using WelleNex.BusinessLayer.Common;
using WelleNex.BusinessLayer.ECPServiceReference;
using Xunit;

namespace WelleNex.Tests
{
    /// <summary>KingReminder: open invoices in dunning, dunning levels, dunning log, ECP debt collection, customers</summary>
    [Collection("CommonCode")]
    public class ReminderTests
    {
        /// <summary>
        /// Kunden 1 Huber, 2 Maier; Rechnungen (MahnStatus, nächstes Mahndatum): 1 keine Mahnung, 2 Stufe 1 fällig (240, 200 bezahlt),
        /// 3 Stufe 0 fällig, 4 ECP-Akt 5001, 5 bezahlt, 6 Stufe 4 heute fällig, 7 ECP-Akt 5, 8 Stufe 2 morgen
        /// </summary>
        private static TestDatabase NewDatabase()
        {
            var db = new TestDatabase();
            CommonCode.WELLENEX_LOGFILES_FOLDER = db.Folder;
            string past = new DateTime(2024, 1, 10).ToSQLDateLong(), today = DateTime.Today.ToSQLDateLong(), tomorrow = DateTime.Today.AddDays(1).ToSQLDateLong();
            db.Execute(
                "INSERT INTO Customers (Nummer, Firma) VALUES ('K-100', 'Huber GmbH')",
                "INSERT INTO Customers (Nummer, Firma) VALUES ('K-200', 'Maier KG')",
                "INSERT INTO Invoices (ReNr, KundeID, KundeName, Stat, MahnStatus, NextMahnDatum, GesamtBetrag, OffeneBetrag) VALUES (1001, 1, 'Huber GmbH', '0', -1, " + past + ", 120, 120)",
                "INSERT INTO Invoices (ReNr, KundeID, KundeName, Stat, MahnStatus, NextMahnDatum, GesamtBetrag, OffeneBetrag) VALUES (1002, 2, 'Maier KG', '0', 1, " + past + ", 240, 40)",
                "INSERT INTO Invoices (ReNr, KundeID, KundeName, Stat, MahnStatus, NextMahnDatum, GesamtBetrag, OffeneBetrag) VALUES (1003, 1, 'Huber GmbH', '0', 0, " + past + ", 60, 60)",
                "INSERT INTO Invoices (ReNr, KundeID, KundeName, Stat, MahnStatus, NextMahnDatum, GesamtBetrag, OffeneBetrag) VALUES (1004, 2, 'Maier KG', '0', 5001, " + past + ", 300, 300)",
                "INSERT INTO Invoices (ReNr, KundeID, KundeName, Stat, MahnStatus, NextMahnDatum, GesamtBetrag, OffeneBetrag) VALUES (1005, 1, 'Huber GmbH', '1', 4, " + past + ", 50, 0)",
                "INSERT INTO Invoices (ReNr, KundeID, KundeName, Stat, MahnStatus, NextMahnDatum, GesamtBetrag, OffeneBetrag) VALUES (1006, 2, 'Maier KG', '0', 4, " + today + ", 80, 80)",
                "INSERT INTO Invoices (ReNr, KundeID, KundeName, Stat, MahnStatus, NextMahnDatum, GesamtBetrag, OffeneBetrag) VALUES (1007, 1, 'Huber GmbH', '0', 5, " + past + ", 90, 90)",
                "INSERT INTO Invoices (ReNr, KundeID, KundeName, Stat, MahnStatus, NextMahnDatum, GesamtBetrag, OffeneBetrag) VALUES (1008, 1, 'Huber GmbH', '0', 2, " + tomorrow + ", 70, 70)",
                "INSERT INTO Payments (REID, Datum, Betrag, Skonto, Bemerkungen) VALUES (2, #2/1/2024#, 150, 10, 'Teilzahlung')",
                "INSERT INTO Payments (REID, Datum, Betrag, Skonto, Bemerkungen) VALUES (2, #3/1/2024#, 50, 0, 'Rest')");
            return db;
        }

        private static int[] Ids(DataTable table)
        {
            return table.Rows.Cast<DataRow>().Select(r => (int)r["InvoiceID"]).ToArray();
        }

        [Fact]
        public void Open_invoices_in_dunning_are_listed_filtered_updated_with_their_payments_and_status()
        {
            using (var db = NewDatabase())
            {
                db.Execute("CREATE TABLE DocumentStatus(ID COUNTER CONSTRAINT PrimaryKey PRIMARY KEY, DocumentID long, DocumentType long, Comment text(255), CreateTime DATETIME DEFAULT NOW() NOT NULL, RememberMe BIT, RememberDate DATETIME DEFAULT NOW() NOT NULL)",
                           "INSERT INTO DocumentStatus (DocumentID, DocumentType, Comment, CreateTime, RememberMe, RememberDate) VALUES (2, 0, '1. Mahnung verschickt', #1/10/2024#, False, #1/10/2024#)",
                           "INSERT INTO DocumentStatus (DocumentID, DocumentType, Comment, CreateTime, RememberMe, RememberDate) VALUES (2, 1, 'Angebot', #1/1/2024#, False, #1/1/2024#)");
                var dc = new DataController("Default", db.MdbPath);

                DataTable credits = dc.GetCredits();
                Assert.Equal(new[] { 1, 2, 3, 4, 6, 7, 8 }, Ids(credits));
                Assert.True(credits.Columns.Contains("isChecked"));
                Assert.Equal(new[] { 2, 4, 6 }, Ids(dc.FilterCredits("MAIER", new[] { "InvoiceKundeName", "InvoiceReNr" }, false)));
                Assert.Equal(new[] { 8 }, Ids(dc.FilterCredits("1008", new[] { "InvoiceKundeName", "InvoiceReNr" }, false)));

                Credit credit = dc.GetCreditByID(2);
                Assert.Equal("1|" + new DateTime(2024, 1, 10) + "|40", credit.InvoiceMahnStatus + "|" + credit.InvoiceNextMahnDatum + "|" + credit.InvoiceOffeneBetrag.ToString("0"));
                credit.InvoiceMahnStatus = 2;
                credit.InvoiceNextMahnDatum = new DateTime(2024, 2, 1);
                Assert.True(dc.UpdateCredit(credit));
                Assert.Equal(2, dc.GetCredits().Rows[1]["InvoiceMahnStatus"]);
                Assert.Equal(new DateTime(2024, 2, 1), new DataController("Default", db.MdbPath).GetCredits().Rows[1]["InvoiceNextMahnDatum"]);

                Assert.Equal(200f, dc.GetTotalPayedForCredit(credit));
                Assert.Equal("1. Mahnung verschickt", dc.GetDocumentStatus(2).Single().Comment);
                DataTable payments = dc.GetInvoicePaymentsForLL(2);
                Assert.Equal("Mahnung", payments.TableName);
                Assert.Equal(new[] { "Teilzahlung:150", "Rest:50" }, payments.Rows.Cast<DataRow>().Select(r => r["Kommentar"] + ":" + Convert.ToDecimal(r["EingangsBetrag"]).ToString("0")));
                Assert.Equal(new DateTime(2024, 2, 1), payments.Rows[0]["EingangsDatum"]);
            }
        }

        [Fact]
        public void Dunning_is_due_from_level_0_to_4_on_or_after_the_next_dunning_date()
        {
            using (var db = NewDatabase())
            {
                var dc = new DataController("Default", db.MdbPath);
                dc.GetCredits();

                Assert.Equal(new[] { 2, 3, 6 }, Ids(dc.FilterCredits("", new string[0], true)));
                Assert.Equal(new[] { 2, 6 }, Ids(dc.FilterCredits("maier", new[] { "InvoiceKundeName" }, true)));
                Assert.Same(dc.GetCredits(), dc.FilterCredits("", new string[0], false));

                db.Execute("UPDATE Invoices SET MahnStatus = 1, NextMahnDatum = NULL WHERE ID = 1", "UPDATE Invoices SET MahnStatus = NULL WHERE ID = 3");
                dc.GetCredits(true);
                Assert.Equal(new[] { 2, 6 }, Ids(dc.FilterCredits("", new string[0], true)));
            }
        }

        [Fact]
        public void Dunning_levels_are_read_changed_and_saved()
        {
            using (var db = NewDatabase())
            {
                var dc = new DataController("Default", db.MdbPath);
                Assert.Equal(5, dc.GetReminders().Count);

                dc.SetReminder(new Reminder { Bezeichnung = "1. Mahnung", Betreff = "Mahnung zu Rechnung", Mahntext = "Bitte zahlen Sie bis ...", Frist = 14, Gebuehr = 5.5m }, 1);
                Assert.Equal("1. Mahnung", dc.GetReminder(1).Bezeichnung);
                Assert.Equal(5, dc.SaveReminders());

                Reminder saved = new DataController("Default", db.MdbPath).GetReminders()[1];
                Assert.Equal("1. Mahnung|Mahnung zu Rechnung|Bitte zahlen Sie bis ...|14|5.50", saved.Bezeichnung + "|" + saved.Betreff + "|" + saved.Mahntext + "|" + saved.Frist + "|" + saved.Gebuehr.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture));
                Assert.Equal("", new DataController("Default", db.MdbPath).GetReminders()[0].Bezeichnung);
            }
        }

        private static ReminderLog Log(int invoiceId, int kundeId)
        {
            return new ReminderLog { RechnungID = invoiceId, KundeID = kundeId, Datum = new DateTime(2024, 1, 10), Betreff = "Mahnung", Bezeichnung = "1. Mahnung",
                                     Kommentar = "per Post", Variablen = "Frist=14", Felder = "ReNr", Versandtyp = "Brief", Status = 1 };
        }

        [Fact]
        public void Dunning_log_entries_are_added_filtered_read_and_deleted()
        {
            using (var db = NewDatabase())
            {
                var dc = new DataController("Default", db.MdbPath);
                dc.GetCredits();
                Assert.Equal(0, dc.GetReminderLogs().Rows.Count);

                ReminderLog log = Log(2, 2);
                Assert.True(dc.AddReminderLog(log));
                Assert.True(dc.AddReminderLog(Log(3, 1)));
                DataRow cached = dc.GetReminderLogs().Rows[0];
                Assert.Equal("Maier KG|2|Brief", cached["KundeName"] + "|" + cached["REID"] + "|" + cached["Versandtyp"]);

                DataTable found = dc.FilterReminderLogs("MAIER", new[] { "KundeName", "Betreff" });
                Assert.Equal(log.ID, (int)found.Rows.Cast<DataRow>().Single()["ID"]);
                ReminderLog read = dc.GetReminderLogByID(log.ID);
                Assert.Equal("2|2|1. Mahnung|per Post|Frist=14|ReNr|1", read.RechnungID + "|" + read.KundeID + "|" + read.Bezeichnung + "|" + read.Kommentar + "|" + read.Variablen + "|" + read.Felder + "|" + read.Status);

                var reloaded = new DataController("Default", db.MdbPath);
                Assert.Equal(new[] { "Huber GmbH", "Maier KG" }, reloaded.GetReminderLogs().Rows.Cast<DataRow>().Select(r => r["KundeName"].ToString()).OrderBy(n => n));

                Assert.True(dc.DeleteReminderLog(log));
                Assert.Null(dc.GetReminderLogByID(log.ID));
                Assert.Equal(1, new DataController("Default", db.MdbPath).GetReminderLogs().Rows.Count);
                Assert.False(dc.DeleteReminderLog(log));
            }
        }

        [Fact]
        public void A_log_entry_for_an_invoice_not_in_the_list_is_saved_and_cached()
        {
            using (var db = NewDatabase())
            {
                var dc = new DataController("Default", db.MdbPath);
                dc.GetCredits();
                dc.GetReminderLogs();

                ReminderLog log = Log(5, 1);
                Assert.True(dc.AddReminderLog(log));
                Assert.Equal(log.ID, dc.GetReminderLogByID(log.ID).ID);
                Assert.Equal(1, new DataController("Default", db.MdbPath).GetReminderLogs().Rows.Count);
            }
        }

        [Fact]
        public void ECP_status_of_the_cases_in_dunning_comes_from_the_service()
        {
            using (var db = NewDatabase())
            using (var ecp = new EcpServer(new WsNewInkassoSoapClient().Endpoint.Address.Uri))
            {
                ecp.Add(5001, "Intervention", new DateTime(2024, 5, 2));
                var dc = new DataController("Default", db.MdbPath);
                dc.GetCredits();

                Assert.Equal(new[] { 4, 7 }, dc.GetAllAktNummers().Select(c => c.InvoiceID));
                InkassoAktStatusResponse status = dc.GetECPStatus(5001);
                Assert.True(status.Gefunden);
                Assert.Equal("Intervention", status.Status);
                Assert.Equal(new DateTime(2024, 5, 2), status.StatusDatum);

                var all = dc.GetAllECPStatus().ToList();
                Assert.Equal(new[] { "5001:True:Intervention", "5:False:" }, all.Select(t => t.ECPStatus.AktNummer + ":" + t.ECPStatus.Gefunden + ":" + t.ECPStatus.Status));
                Assert.Equal(2, all[0].Count);

                dc.SaveECPKlient(new ECPKlient { Nachname = "Muster", PLZ = 1010, Geschlecht = Geschlecht.Frau });
                ECPKlient klient = new DataController("Default", db.MdbPath).GetECPKlient();
                Assert.Equal("Muster|1010|Frau", klient.Nachname + "|" + klient.PLZ + "|" + klient.Geschlecht);
            }
        }

        [Fact]
        public void Customers_are_looked_up_once_and_unknown_ones_stay_null()
        {
            using (var db = NewDatabase())
            {
                var dc = new DataController("Default", db.MdbPath);

                var huber = dc.GetCustomer(1);
                Assert.Equal("1|K-100|Huber GmbH", huber.ID + "|" + huber.Nummer + "|" + huber.Company);
                db.Execute("UPDATE Customers SET Firma = 'Huber AG' WHERE ID = 1");
                Assert.Same(huber, dc.GetCustomer(1));
                Assert.Null(dc.GetCustomer(99));
                Assert.Null(dc.GetCustomer(99));
                Assert.Equal("K-200", dc.GetCustomer(2).Nummer);
            }
        }
    }
}
