using System;
using System.Collections;
using System.Data;
using System.Linq;
using WelleNex.BusinessLayer.Apps.KingPaymentsBUS.Class;
using WelleNex.BusinessLayer.Apps.KingPaymentsBUS.DataAccess;
using Xunit;

namespace WelleNex.Tests
{
    /// <summary>KingPayments: open items, payments, invoice payment state</summary>
    public class PaymentsTests
    {
        /// <summary>
        /// Drei Rechnungen: 1001 Huber (120 offen, 15.3.2024), 1002 Maier (240, 200 bezahlt, gemahnt, 10.4.2024), 1003 Huber (bezahlt, 5.1.2023)
        /// </summary>
        private static TestDatabase NewDatabase()
        {
            var db = new TestDatabase();
            db.Execute(
                "INSERT INTO Customers (Nummer) VALUES ('K-100')",
                "INSERT INTO Customers (Nummer) VALUES ('K-200')",
                "INSERT INTO Invoices (ReNr, KundeID, KundeName, Stat, MahnStatus, NextMahnDatum, GesSumNetto, TotMwst, GesamtBetrag, OffeneBetrag) VALUES (1001, 1, 'Huber GmbH', '0', -1, NULL, 100, 20, 120, 120)",
                "INSERT INTO Invoices (ReNr, KundeID, KundeName, Stat, MahnStatus, NextMahnDatum, GesSumNetto, TotMwst, GesamtBetrag, OffeneBetrag) VALUES (1002, 2, 'Maier KG', '0', 1, #4/30/2024#, 200, 40, 240, 40)",
                "INSERT INTO Invoices (ReNr, KundeID, KundeName, Stat, MahnStatus, NextMahnDatum, GesSumNetto, TotMwst, GesamtBetrag, OffeneBetrag) VALUES (1003, 1, 'Huber GmbH', '1', -1, NULL, 50, 10, 60, 0)",
                "INSERT INTO InRptHeads (REID, Betreff, Datum) VALUES (1, 'Fenster', #3/15/2024#)",
                "INSERT INTO InRptHeads (REID, Betreff, Datum) VALUES (2, 'Türen', #4/10/2024#)",
                "INSERT INTO InRptHeads (REID, Betreff, Datum) VALUES (3, 'Fenster', #1/5/2023#)",
                "INSERT INTO Payments (REID, Datum, Betrag, Skonto, Bemerkungen) VALUES (2, #4/20/2024#, 200, 0, 'Teilzahlung')",
                "INSERT INTO Payments (REID, Datum, Betrag, Skonto, Bemerkungen) VALUES (3, #1/20/2023#, 60, 0, '')");
            return db;
        }

        private static Hashtable Filters(string search = "", bool all = false, int year = 0, DateTime? from = null, DateTime? to = null)
        {
            return new Hashtable
            {
                { "ToSearch", search }, { "AllData", all }, { "SelectedYear", year },
                { "PeriodFilter", from.HasValue }, { "FromDate", from ?? DateTime.Today }, { "ToDate", to ?? DateTime.Today }
            };
        }

        private static int[] Ids(DataTable table)
        {
            return table.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["ID"])).ToArray();
        }

        [Fact]
        public void Open_items_list_unpaid_invoices_with_their_total_and_search()
        {
            using (var db = NewDatabase())
            {
                var om = new DataController("Default", db.MdbPath).OutstandingPaymentMan;

                DataTable open = om.GetData(Filters());
                Assert.Equal(new[] { 2, 1 }, Ids(open));
                Assert.Equal("K-200", open.Rows[0]["KundeNr"]);
                Assert.Equal(new DateTime(2024, 4, 30), open.Rows[0]["Fälligkeitsdatum"]);
                Assert.Equal(DBNull.Value, open.Rows[1]["Fälligkeitsdatum"]);
                Assert.Equal(200m, Convert.ToDecimal(open.Rows[0]["Eingang"]));
                Assert.Equal(160f, om.GetTotalOutstanding(null));

                Assert.Equal(new[] { 3, 1 }, Ids(om.GetData(Filters("Huber", all: true))));
                Assert.Equal(new[] { 1 }, Ids(om.GetData(Filters("K-100"))));
                Assert.Equal(new[] { 2 }, Ids(om.GetData(Filters("1002", all: true))));
                Assert.Equal(40f, om.GetTotalOutstanding(Filters("Türen")));
            }
        }

        [Fact]
        public void Open_items_by_year_and_by_period()
        {
            using (var db = NewDatabase())
            {
                var om = new DataController("Default", db.MdbPath).OutstandingPaymentMan;

                Assert.Equal(new[] { 3 }, Ids(om.GetData(Filters(all: true, year: 2023))));
                Assert.Equal(new[] { 2 }, Ids(om.GetData(Filters(from: new DateTime(2024, 4, 1), to: new DateTime(2024, 4, 30)))));
                Assert.Equal(40f, om.GetTotalOutstanding(null));
                Assert.Equal(new[] { 2, 1 }, Ids(om.GetData(Filters(year: 2023, from: new DateTime(2024, 3, 15), to: new DateTime(2024, 4, 10)))));
                Assert.Equal(0f, om.GetTotalOutstanding(Filters(from: new DateTime(2024, 5, 1), to: new DateTime(2024, 5, 31))));
            }
        }

        [Fact]
        public void Booking_a_payment_lowers_the_open_amount_of_the_invoice()
        {
            using (var db = NewDatabase())
            {
                var dc = new DataController("Default", db.MdbPath);
                Invoice invoice = dc.InvoiceMan.GetInvoiceByID(1);
                var payment = new Payment { Datum = new DateTime(2024, 3, 20), Betrag = 50.5m, Bemerkungen = "Anzahlung O'Neil" };

                Assert.True(dc.PaymentMan.SavePayment(payment, invoice));

                Payment read = dc.PaymentMan.GetPaymentByID(payment.ID);
                Assert.Equal(new object[] { 1, new DateTime(2024, 3, 20), 50.5m, 0m, "Anzahlung O'Neil" }, new object[] { read.REID, read.Datum, read.Betrag, read.Skonto, read.Bemerkungen });
                Assert.Equal(new[] { payment.ID }, Ids(dc.PaymentMan.GetAllPayments("1")));
                Assert.Equal(69.5m, invoice.OffeneBetrag);
                Assert.Equal(69.5f, dc.OutstandingPaymentMan.GetTotalOutstanding(Filters("Fenster")));
                Assert.Equal("0", dc.InvoiceMan.GetInvoiceByID(1).Stat);
                Assert.Null(dc.PaymentMan.GetPaymentByID(payment.ID + 1));
            }
        }

        [Fact]
        public void Settling_payment_marks_the_invoice_paid_and_deleting_it_opens_it_again()
        {
            using (var db = NewDatabase())
            {
                var dc = new DataController("Default", db.MdbPath);
                Invoice invoice = dc.InvoiceMan.GetInvoiceByID(2);
                var rest = new Payment { Datum = new DateTime(2024, 5, 2), Betrag = 30m, Skonto = 2m, Bemerkungen = "Rest" };

                Assert.True(dc.PaymentMan.SavePayment(rest, invoice));
                Invoice partly = dc.InvoiceMan.GetInvoiceByID(2);
                Assert.Equal(new object[] { "0", 8m }, new object[] { partly.Stat, partly.OffeneBetrag });

                rest.Betrag = 38m;
                Assert.True(dc.PaymentMan.SavePayment(rest, invoice));
                Invoice paid = dc.InvoiceMan.GetInvoiceByID(2);
                Assert.Equal(new object[] { "1", 0m }, new object[] { paid.Stat, paid.OffeneBetrag });
                Assert.Equal(2, dc.PaymentMan.GetAllPayments("2").Rows.Count);
                Assert.Equal(new[] { 1 }, Ids(dc.OutstandingPaymentMan.GetData(Filters())));

                Assert.True(dc.PaymentMan.DeletePayment(rest.ID, invoice));
                Invoice reopened = dc.InvoiceMan.GetInvoiceByID(2);
                Assert.Equal(new object[] { "0", 40m }, new object[] { reopened.Stat, reopened.OffeneBetrag });
                Assert.Single(dc.PaymentMan.GetAllPayments("2").Rows);
                Assert.False(dc.PaymentMan.DeletePayment(rest.ID, invoice));
            }
        }

        [Fact]
        public void Invoice_payment_state_lists_payments_and_is_updated()
        {
            using (var db = NewDatabase())
            {
                db.Execute("INSERT INTO Payments (REID, Datum, Betrag, Skonto, Bemerkungen) VALUES (1, #3/25/2024#, 100, NULL, 'Überweisung')",
                           "INSERT INTO Payments (REID, Datum, Betrag, Skonto, Bemerkungen) VALUES (1, #3/18/2024#, 17.6, 2.4, 'Bar')");
                var im = new DataController("Default", db.MdbPath).InvoiceMan;

                DataTable payments = im.GetPayments(1);
                Assert.Equal(new[] { "Datum", "Betrag", "Skonto", "Bemerkungen" }, payments.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
                Assert.Equal(new[] { "Bar", "Überweisung" }, payments.Rows.Cast<DataRow>().Select(r => r["Bemerkungen"]));
                Assert.Equal(DBNull.Value, payments.Rows[1]["Skonto"]);

                Invoice invoice = im.GetInvoiceByID(1);
                Assert.Equal(new object[] { 120m, 120m, "0" }, new object[] { invoice.GesamtBetrag, invoice.OffeneBetrag, invoice.Stat });
                invoice.OffeneBetrag = 0m;
                invoice.Stat = "1";
                Assert.Equal(1, im.UpdateInvoice(invoice));
                Assert.Equal("1", im.GetInvoiceByID(1).Stat);
                Assert.Null(im.GetInvoiceByID(99));
            }
        }
    }
}
