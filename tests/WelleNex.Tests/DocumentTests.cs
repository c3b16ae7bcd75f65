using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Threading;
using WelleNex.BusinessLayer.Common;
using WelleNex.BusinessLayer.Document;
using WelleNex.BusinessLayer.DocumentStatus;
using WelleNex.BusinessLayer.Generic;
using Xunit;
using Invoice = WelleNex.BusinessLayer.Invoice.Invoice;

namespace WelleNex.Tests
{
    /// <summary>Documents: invoice open amount, document status journal, documents by type and id, generic data gateway</summary>
    [Collection("CommonCode")]
    public class DocumentTests : IDisposable
    {
        private readonly CultureInfo culture = Thread.CurrentThread.CurrentCulture;

        public void Dispose()
        {
            Thread.CurrentThread.CurrentCulture = culture;
        }

        // Tabellen, die DatabaseUpdater anlegt (DatabaseUpdater.cs CheckOrderTables, DbUpdateVersion4), und Employees (DbUpgrade.cs)
        private const string CreateDokumentBestellung = "Create Table DokumentBestellung (ID COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,"
            + "Status text(50), " + "Betreff text(255)," + "Referenz text(255)," + "Datum DATETIME DEFAULT NOW() NOT NULL, "
            + "Leistungszeitraum text(255), " + "ZeigeLogo smallint DEFAULT 0," + "Waehrung text(5)," + "ZeigeSumme smallint DEFAULT 1,"
            + "KundeID long, " + "Anrede text(255), " + "KundenName text(255), " + "Kontaktperson text(255), " + "Adresse text(255), "
            + "Plz text(255), " + "Ort text(255), " + "Land text(255), " + "UID text(255), " + "MwStAktiv smallint DEFAULT 1, "
            + "RabattProzent decimal(24,6), " + "SummeNetto decimal(24,6), " + "SummeMwst decimal(24,6), " + "SummeBrutto decimal(24,6),"
            + "Vortext memo, " + "ExtraText memo, " + "Zahlungsbedingung memo, " + "Schlusstext memo, " + "Bearbeiter text(255), " + "LieferAdresse text(255))";
        private const string CreateDokumentBestellungProdukte = "Create Table DokumentBestellungProdukte (ID COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,"
            + "AuftragID long, " + "ProdID long, " + "Artikelname text(255), " + "Beschreibung memo, " + "EinzelpreisNetto decimal(24,6), "
            + "Einheit text(255), " + "Menge decimal(24,6), " + "RabattProzent decimal(24,6), " + "RabattWert decimal(24,6), "
            + "MwStProzent decimal(24,6), " + "MwStWert decimal(24,6), " + "SummeNetto decimal(24,6), " + "SummeBrutto decimal(24,6), "
            + "HauptGruppe text(255), " + "SubGruppe text(255), " + "SortID smallint default 0, " + "Positionsnummer text(50))";
        private const string CreateDocumentStatus = "CREATE TABLE DocumentStatus(ID COUNTER CONSTRAINT PrimaryKey PRIMARY KEY, DocumentID long, DocumentType long, Comment text(255), "
            + "CreateTime DATETIME DEFAULT NOW() NOT NULL, RememberMe BIT, RememberDate DATETIME DEFAULT NOW() NOT NULL)";
        private const string CreateEmployees = "Create Table Employees(ID COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,[Nachname] text(255),[Vorname] text(255),[Titel] text(255),[Position] text(255),[Straße] text(255),[PLZ] text(255),[Ort] text(255),[Land] text(255),[OfficeTelefon] text(255),[OfficeFax] text(255),[OfficeEmail] text(255),[PrivatTelefon1] text(255),[PrivatTelefon2] text(255),[PrivatEmail] text(255),[Gruppe] text(255),[Username] text(255),[Bemerkungen] memo)";

        /// <summary>Eine frische main.mdb als Datenbank des Programms, Land Deutschland (EUR), Kultur de-DE</summary>
        private static TestDatabase NewDatabase()
        {
            var db = new TestDatabase();
            CommonCode.FullPathDataSource = db.MdbPath;
            CommonCode.WELLENEX_LOGFILES_FOLDER = db.Folder;
            db.Execute("INSERT INTO Settings ([Section],[Key],[Val]) VALUES ('Application','Country','DE')");
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            return db;
        }

        private static object Scalar(TestDatabase db, string sql)
        {
            var da = db.Open();
            try { return da.GetSingleResult(sql); }
            finally { da.CloseConnection(); }
        }

        /// <summary>Rechnung über 2 x 50 netto mit 20 % MwSt (brutto 120)</summary>
        private static Invoice CalculatedInvoice(int id)
        {
            var invoice = new Invoice { ID = id };
            invoice.Items.Add(new DocumentItem { ProductID = 7, Quantitiy = 2, Price = 50, VatPercent = 20 });
            invoice.Calculate();
            return invoice;
        }

        [Fact]
        public void Invoice_open_amount_and_down_payment_texts_for_none_one_and_two_payments()
        {
            using (var db = NewDatabase())
            {
                db.Execute("INSERT INTO Payments (REID, Datum, Betrag, Skonto, Bemerkungen) VALUES (2, #3/1/2024#, 50, 0, 'Anzahlung')",
                           "INSERT INTO Payments (REID, Datum, Betrag, Skonto, Bemerkungen) VALUES (3, #4/2/2024#, 60, 2.5, 'Rest')",
                           "INSERT INTO Payments (REID, Datum, Betrag, Skonto, Bemerkungen) VALUES (3, #3/1/2024#, 50, 0, 'Anzahlung')");

                var none = CalculatedInvoice(1);
                Assert.Equal(120m, none.Brutto);
                Assert.Equal(120m, none.OffenerBetrag);
                Assert.Equal("", none.AnzahlungText);
                Assert.Equal("", none.AnzahlungAmount);

                var one = CalculatedInvoice(2);
                Assert.Equal(70m, one.OffenerBetrag);
                Assert.Equal("01.03.2024 Anzahlung", one.AnzahlungText);
                Assert.Equal("EUR 50,00", one.AnzahlungAmount);

                var two = CalculatedInvoice(3);
                Assert.Equal(7.5m, two.OffenerBetrag);
                Assert.Equal("01.03.2024 Anzahlung\r02.04.2024 Rest\r02.04.2024 Skonto", two.AnzahlungText);
                Assert.Equal("EUR 50,00\rEUR 60,00\rEUR 2,50", two.AnzahlungAmount);
            }
        }

        [Fact]
        public void A_payment_without_Skonto_still_gives_the_open_amount()
        {
            using (var db = NewDatabase())
            {
                db.Execute("INSERT INTO Payments (REID, Datum, Betrag, Bemerkungen) VALUES (1, #3/1/2024#, 50, 'bar')");

                var invoice = CalculatedInvoice(1);
                Assert.Equal(70m, invoice.OffenerBetrag);
                Assert.Equal("01.03.2024 bar", invoice.AnzahlungText);
                Assert.Equal("EUR 50,00", invoice.AnzahlungAmount);
            }
        }

        [Fact]
        public void Document_status_journal_and_status_flag_of_each_document_table()
        {
            using (var db = NewDatabase())
            {
                db.Execute(CreateDocumentStatus, CreateDokumentBestellung,
                           "INSERT INTO Invoices (Stat) VALUES ('0')", "INSERT INTO Offers (Stat) VALUES ('0')", "INSERT INTO DokumentAuftrag (Status) VALUES ('0')",
                           "INSERT INTO DokumentGutschrift (Status) VALUES ('0')", "INSERT INTO DokumentLieferschein (Status) VALUES ('0')",
                           "INSERT INTO DokumentBestellung (Status) VALUES ('0')");
                var access = new DocumentStatusAccess(db.MdbPath);

                access.Save(new DocumentStatus { DocumentID = 1, DocumentType = DocumentFlag.Invoice, Comment = "Anruf bei O'Brien", CreateTime = new DateTime(2024, 3, 1, 10, 30, 0), RememberMe = true, RememberDate = DateTime.Today });
                access.Save(new DocumentStatus { DocumentID = 1, DocumentType = DocumentFlag.Offer, CreateTime = new DateTime(2024, 3, 3), RememberMe = true, RememberDate = DateTime.Today.AddDays(1) });
                access.Save(new DocumentStatus { DocumentID = 2, DocumentType = DocumentFlag.Invoice, CreateTime = new DateTime(2024, 3, 2), RememberDate = DateTime.Today });

                DocumentStatus call = access.Get(1, DocumentFlag.Invoice).Single();
                Assert.Equal("Anruf bei O'Brien", call.Comment);
                Assert.Equal(new DateTime(2024, 3, 1, 10, 30, 0), call.CreateTime);
                Assert.Equal(new[] { 2, 1 }, access.Get(DocumentFlag.Invoice).Select(s => s.DocumentID));
                Assert.Equal(new[] { "Offer", "Invoice", "Invoice" }, access.Get(DocumentFlag.None).Select(s => s.DocumentType.ToString()));
                Assert.Equal(new[] { call.ID }, access.StatusRemembers().Select(s => s.ID));

                call.Comment = "erledigt";
                call.RememberMe = false;
                access.Update(call);
                Assert.Equal("erledigt", access.Get(call.ID).Comment);
                Assert.Empty(access.StatusRemembers());

                access.Delete(call.ID);
                Assert.Null(access.Get(call.ID));
                Assert.Equal(new[] { 2 }, access.Get(DocumentFlag.Invoice).Select(s => s.DocumentID));

                foreach (DocumentFlag type in new[] { DocumentFlag.Invoice, DocumentFlag.Offer, DocumentFlag.Contract, DocumentFlag.CreditNote, DocumentFlag.DeliveryNote, DocumentFlag.Order })
                    access.UpdateDocumentStatus(1, type, DocumentStatusFlag.Closed);
                Assert.Equal("0", Scalar(db, "SELECT Stat FROM Invoices WHERE ID=1"));
                Assert.Equal("2", Scalar(db, "SELECT Stat FROM Offers WHERE ID=1"));
                foreach (string table in new[] { "DokumentAuftrag", "DokumentGutschrift", "DokumentLieferschein", "DokumentBestellung" })
                    Assert.Equal("2", Scalar(db, "SELECT Status FROM " + table + " WHERE ID=1"));
            }
        }

        [Fact]
        public void A_document_of_each_type_is_opened_by_id_with_its_gross_total()
        {
            using (var db = NewDatabase())
            {
                // Je Dokument eine Position 2 x Preis netto, 10 % Rabatt, 20 % MwSt (brutto 2,16 x Preis)
                db.Execute(CreateDokumentBestellung, CreateDokumentBestellungProdukte,
                           "INSERT INTO Invoices (Stat, MahnStatus, NextMahnDatum) VALUES ('0', 2, #5/6/2024#)",
                           "INSERT INTO InRptDetails (REID, ProdID, Menge, Betrag, PerRabatt, ProdMwSt) VALUES (1, 7, 2, 100, 10, 20)",
                           "INSERT INTO InRptDetails (REID, ProdID, Menge, Betrag, PerRabatt, ProdMwSt) VALUES (1, -10, 1, 10, 0, 10)",
                           "INSERT INTO InRptDetails (REID, ProdID, Menge, Betrag, PerRabatt, ProdMwSt) VALUES (2, 7, 1, 1000, 0, 20)",
                           "INSERT INTO Payments (REID, Datum, Betrag, Skonto, Bemerkungen) VALUES (1, #3/1/2024#, 100, 0, 'Anzahlung')",
                           "INSERT INTO Offers (Stat) VALUES ('0')",
                           "INSERT INTO OffRptDetails (KVID, ProdID, Menge, Betrag, PerRabatt, ProdMwSt) VALUES (1, 7, 2, 200, 10, 20)");
                string[] tables = { "DokumentAuftrag", "DokumentGutschrift", "DokumentLieferschein", "DokumentBestellung" };
                for (int i = 0; i < tables.Length; i++)
                    db.Execute("INSERT INTO " + tables[i] + " (Status) VALUES ('0')",
                               string.Format("INSERT INTO {0}Produkte (AuftragID, ProdID, Menge, EinzelpreisNetto, RabattProzent, MwStProzent) VALUES (1, 7, 2, {1}, 10, 20)", tables[i], 300 + 100 * i));
                var access = new DocumentStatusAccess(db.MdbPath);

                var invoice = (Invoice)access.GetDocument(1, DocumentFlag.Invoice);
                Assert.Equal(227m, invoice.Brutto);
                Assert.Equal(127m, invoice.OffenerBetrag);
                Assert.Equal(2, invoice.MahnStatus);
                Assert.Equal(new DateTime(2024, 5, 6), invoice.NextMahndatum);
                Assert.Equal(new[] { 7, -10 }, invoice.Items.Select(i => i.ProductID));
                Assert.Equal(432m, access.GetDocument(1, DocumentFlag.Offer).Brutto);
                Assert.Equal(648m, access.GetDocument(1, DocumentFlag.Contract).Brutto);
                Assert.Equal(864m, access.GetDocument(1, DocumentFlag.CreditNote).Brutto);
                Assert.Equal(1080m, access.GetDocument(1, DocumentFlag.DeliveryNote).Brutto);
                Assert.Equal(1296m, access.GetDocument(1, DocumentFlag.Order).Brutto);

                Assert.Null(access.GetDocument(9, DocumentFlag.Invoice));
                Assert.Null(access.GetDocument(9, DocumentFlag.Order));
            }
        }

        [Fact]
        public void Generic_gateway_runs_sql_replaces_lists_and_employees_and_counts_tasks()
        {
            using (var db = NewDatabase())
            {
                db.Execute(CreateEmployees, "INSERT INTO Employees ([Nachname]) VALUES ('Alt')",
                           "INSERT INTO Lists ([Section],[Val]) VALUES ('Land','AT')",
                           "INSERT INTO Invoices (Stat, MahnStatus, NextMahnDatum, WiederholungStatus, Wiederholung) VALUES ('0', 1, #1/2/2024#, 1, #1/2/2024#)",
                           "INSERT INTO InRptHeads (REID) VALUES (1)",
                           "INSERT INTO InRepetitions (REID, BisGesamt, TotWiederholung, [Max]) VALUES (1, 0, 1, 3)");
                var generic = new GenericManager(db.ConnectionString);

                Assert.Equal(1, generic.ExecuteDirectQuery("INSERT INTO Lists ([Section],[Val]) VALUES ('Einheit','Stk')"));
                Assert.Equal("Stk", generic.GetSingleResult("SELECT [Val] FROM Lists WHERE [Section]='Einheit'"));

                Assert.Equal(2, generic.InsertDirectCollectionString("Einheit", new[] { "kg", "l'" }));
                Assert.Equal(new[] { "AT", "kg", "l'" }, generic.GetGenericData("SELECT [Val] FROM Lists ORDER BY [Val]").Rows.Cast<System.Data.DataRow>().Select(r => (string)r[0]));

                Assert.Equal(2, generic.InsertDirectDeployeeCollectionString(new[] { "Huber", "", "O'Brien" }));
                Assert.Equal(new[] { "Huber", "O'Brien" }, generic.GetGenericData("SELECT Nachname FROM Employees ORDER BY ID").Rows.Cast<System.Data.DataRow>().Select(r => (string)r[0]));

                Hashtable tasks = generic.GetTaskInfo();
                Assert.Equal(1, tasks["OffenePosten"]);
                Assert.Equal(1, tasks["Mahnungen"]);
                Assert.Equal(1, tasks["RechnungsWiederholung"]);
            }
        }

        [Fact]
        public void Task_info_counts_only_due_reminders_below_the_collection_status_and_due_repetitions()
        {
            using (var db = NewDatabase())
            {
                string inv = "INSERT INTO Invoices (Stat, MahnStatus, NextMahnDatum, WiederholungStatus, Wiederholung) VALUES ('{0}', {1}, {2}, {3}, {4})";
                string past = DateTime.Now.AddMinutes(-5).ToSQLDateLong(), future = DateTime.Now.AddMinutes(5).ToSQLDateLong();
                string today = DateTime.Today.ToSQLDateLong(), tomorrow = DateTime.Today.AddDays(1).ToSQLDateLong();
                db.Execute(
                    // Mahnungen: 1 und 2 fällig (Mahnstufe 0 und 4), nicht: ECP-Akt (5), ohne Mahnung (-1), noch nicht fällig, bezahlt
                    string.Format(inv, 0, 0, past, 0, "NULL"), string.Format(inv, 0, 4, past, 0, "NULL"), string.Format(inv, 0, 5, past, 0, "NULL"),
                    string.Format(inv, 0, -1, past, 0, "NULL"), string.Format(inv, 0, 1, future, 0, "NULL"), string.Format(inv, 2, 1, past, 0, "NULL"),
                    // Wiederholungen (ID 7-13): 7 heute fällig mit 2 von 3, 10 bis Datum; nicht: morgen, 3 von 3, Enddatum erreicht, bezahlt, inaktiv
                    string.Format(inv, 0, -1, "NULL", 1, today), string.Format(inv, 0, -1, "NULL", 1, tomorrow), string.Format(inv, 0, -1, "NULL", 1, today),
                    string.Format(inv, 0, -1, "NULL", 1, today), string.Format(inv, 0, -1, "NULL", 1, today), string.Format(inv, 2, -1, "NULL", 1, today),
                    string.Format(inv, 0, -1, "NULL", 0, today),
                    "INSERT INTO InRepetitions (REID, BisGesamt, TotWiederholung, [Max]) VALUES (7, 0, 2, 3)",
                    "INSERT INTO InRepetitions (REID, BisGesamt, TotWiederholung, [Max]) VALUES (8, 0, 0, 3)",
                    "INSERT INTO InRepetitions (REID, BisGesamt, TotWiederholung, [Max]) VALUES (9, 0, 3, 3)",
                    "INSERT INTO InRepetitions (REID, BisGesamt, DatumBis) VALUES (10, 1, " + tomorrow + ")",
                    "INSERT INTO InRepetitions (REID, BisGesamt, DatumBis) VALUES (11, 1, " + today + ")",
                    "INSERT INTO InRepetitions (REID, BisGesamt, TotWiederholung, [Max]) VALUES (12, 0, 0, 3)",
                    "INSERT INTO InRepetitions (REID, BisGesamt, TotWiederholung, [Max]) VALUES (13, 0, 0, 3)",
                    // Offene Posten: nur offene Rechnungen mit Kopf (1, 2; nicht 6 bezahlt)
                    "INSERT INTO InRptHeads (REID) VALUES (1)", "INSERT INTO InRptHeads (REID) VALUES (2)", "INSERT INTO InRptHeads (REID) VALUES (6)");

                Hashtable tasks = new GenericManager(db.ConnectionString).GetTaskInfo();
                Assert.Equal(2, tasks["OffenePosten"]);
                Assert.Equal(2, tasks["Mahnungen"]);
                Assert.Equal(2, tasks["RechnungsWiederholung"]);
            }
        }
    }
}
