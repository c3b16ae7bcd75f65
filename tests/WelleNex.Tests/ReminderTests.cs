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
    }
}
