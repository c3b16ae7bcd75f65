using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using WelleNex.BusinessLayer.Common;
using WelleNex.BusinessLayer.Documents;
using WelleNex.BusinessLayer.DokumenteAngebot;
using WelleNex.BusinessLayer.DokumenteAuftrag;
using WelleNex.BusinessLayer.DokumentGutschrift;
using WelleNex.BusinessLayer.DokumentLieferschein;
using WelleNex.BusinessLayer.Invoice;
using WelleNex.BusinessLayer.Mappers;
using Xunit;

namespace WelleNex.Tests
{
    /// <summary>
    /// Print data of the documents (GMap) and the item-table queries. The document: two VAT rates (20 %, 10 %),
    /// an item with 10 % discount, shipping 5.00 (-10) and a discount item -10.00 (-20):
    /// net 180 + 45 + 5 - 10 = 220.00, VAT 35.00 (20 % on 175.00) + 4.50 (10 % on 45.00) = 39.50, total 259.50.
    /// </summary>
    [Collection("CommonCode")]
    public class PrintDataTests : IDisposable
    {
        readonly TestDatabase db = new TestDatabase();

        static readonly object[][] Positionen =
        {
            new object[] { 1, "Beratung", 2m, 100m, 20m, 10m },
            new object[] { 2, "Buch", 3m, 15m, 10m, 0m },
            new object[] { -10, "Versand", 1m, 5m, 20m, 0m },
            new object[] { -20, "Treuerabatt", 1m, -10m, 20m, 0m }
        };

        public PrintDataTests()
        {
            db.Execute("INSERT INTO Customers (Nummer, Firma, Steuernummer, Telefon) VALUES ('K-1', 'Kunde GmbH', '12/345', '01 234')",
                "INSERT INTO Payments (REID, Datum, Betrag, Skonto, Bemerkungen) VALUES (7, #3/1/2024#, 100, NULL, 'Anzahlung')",
                "INSERT INTO Payments (REID, Datum, Betrag, Skonto, Bemerkungen) VALUES (7, #3/10/2024#, 50, 2, 'Rate')",
                "INSERT INTO Settings ([Section], [Key], [Val]) VALUES ('UserVariables', 'ExtraText', 'Projekt')");
            CommonCode.FullPathDataSource = db.MdbPath;
            CommonCode.WELLENEX_LOGFILES_FOLDER = db.Folder;
        }

        public void Dispose() { db.Dispose(); }

        void Setting(string section, string key, string val)
        {
            db.Execute(string.Format("INSERT INTO Settings ([Section], [Key], [Val]) VALUES ('{0}', '{1}', '{2}')", section, key, val));
            CommonCode.FullPathDataSource = db.MdbPath;
        }

        static string N(decimal d) { return d.ToString("N2"); }

        static Invoices Rechnung(bool gross, object[][] positionen)
        {
            var inv = new Invoices { ID = 7, KundeID = 1, CurCode = "EUR", GesSumNetto = 215m, TotMwst = 38.5m, GesamtBetrag = 253.5m, OffeneBetrag = 101.5m };
            inv.DocumentData.KndFirma = "Firma laut Rechnung";
            inv.DocumentData.KndNr = "R-1";
            inv.DocumentData.ZeigeFaelligkeit = 1;
            foreach (var p in positionen)
            {
                decimal menge = (decimal)p[2], betrag = (decimal)p[3], mwst = (decimal)p[4], rabatt = (decimal)p[5];
                decimal netto = menge * betrag * (1 - rabatt / 100);
                inv.ItemList.Add(new InRptDetails { ProdID = (int)p[0], Artikel = (string)p[1], Beschreibung = (string)p[1], Menge = menge, Betrag = betrag,
                    ProdMwSt = mwst, PerRabatt = rabatt, Summe = gross ? netto * (1 + mwst / 100) : netto });
            }
            return inv;
        }

        static Offers Angebot(decimal gesSumNetto, object[][] positionen)
        {
            var off = new Offers { KundeID = 1, CurCode = "EUR", GesSumNetto = gesSumNetto };
            foreach (var p in positionen)
                off.ItemList.Add(new OffRptDetails { ProdID = (int)p[0], Artikel = (string)p[1], Beschreibung = (string)p[1], Menge = (decimal)p[2],
                    Betrag = (decimal)p[3], ProdMwSt = (decimal)p[4], PerRabatt = (decimal)p[5], Summe = (decimal)p[2] * (decimal)p[3] });
            return off;
        }

        static void AssertTotals(Hashtable v, decimal netto)
        {
            Assert.Equal(N(netto), v["valSum"]);
            Assert.Equal("45.00", v["TaxSumme1"]);
            Assert.Equal("10% MwSt auf 45.00 = 4.50", v["txtTax1"]);
            Assert.Equal("175.00", v["TaxSumme2"]);
            Assert.Equal("20% MwSt auf 175.00 = 35.00", v["txtTax2"]);
            Assert.Equal(N(39.5m), v["valTaxSum"]);
            Assert.Equal(N(259.5m), v["valTotalPrice"]);
            Assert.Equal("Summe MwSt", v["txtTaxSum"]);
            Assert.Equal("Rabatt", v["lblDiscount"]);
        }

        [Fact]
        public void Invoice_print_data_has_VAT_per_rate_shipping_in_the_totals_customer_and_payments()
        {
            Hashtable v; DataTable t;
            GMap.MapInvoice(Rechnung(false, Positionen), out v, out t, true);

            AssertTotals(v, 220m);
            Assert.Equal("Versand", v["txtVersandkosten"]);
            Assert.Equal(N(5m), v["valVersandkosten"]);
            Assert.Equal(N(-10m), v["valRabatt"]);
            Assert.Equal("", v["valAbschlag"]);
            Assert.Equal("Gesamtbetrag EUR", v["txtTotalPrice"]);
            // document block wins over the customer, customer fills the rest; no licence: due date hidden
            Assert.Equal("Firma laut Rechnung", v["Company"]);
            Assert.Equal("R-1", v["ClientNr"]);
            Assert.Equal("12/345", v["StNr"]);
            Assert.Equal("01 234", v["Phone"]);
            Assert.Equal("", v["valExpiryDate"]);
            Assert.Equal("Projekt", v["ExtraTextTitel"]);
            // down payments, Skonto only where given
            Assert.Equal(new DateTime(2024, 3, 1).ToShortDateString() + " Anzahlung\r" + new DateTime(2024, 3, 10).ToShortDateString() + " Rate\r"
                + new DateTime(2024, 3, 10).ToShortDateString() + " Skonto \r", v["AnzahlungTxt"]);
            Assert.Equal(3, ((string)v["AnzahlungVal"]).Split('\r').Length - 1);
            Assert.Equal(N(101.5m), v["AnzahlungOffen"]);
            // item table without the pseudo-items, in order
            Assert.Equal(new[] { "Beratung", "Buch" }, t.Rows.Cast<DataRow>().Select(r => (string)r["Name"]));
            Assert.Equal(180m, t.Rows[0]["TotalAmount"]);
            Assert.Equal(20m, t.Rows[0]["DiscountValue"]);
        }

        [Fact]
        public void Offer_print_data()
        {
            Hashtable v; DataTable t;
            GMap.MapDokumentAngebot(Angebot(220m, Positionen), out v, out t, true);

            AssertTotals(v, 220m);
            Assert.Equal(N(5m), v["valVersandkosten"]);
            Assert.Equal("K-1", v["ClientNr"]);
            Assert.Equal("Projekt", v["ExtraTextTitel"]);
            Assert.Equal(2, t.Rows.Count);
        }

        static List<T> Produkte<T>(Func<object[], T> neu) { return Positionen.Select(neu).ToList(); }

        [Fact]
        public void Order_confirmation_print_data()
        {
            var doc = new DokumentAuftragC { KundeID = 1, Waehrung = "EUR", SummeNetto = 220m, Referenz = "Best. 4711" };
            doc.Produkte = Produkte(p => new DokumentAuftragProdukte { ProdID = (int)p[0], Artikelname = (string)p[1], Beschreibung = (string)p[1], Menge = (decimal)p[2],
                EinzelpreisNetto = (decimal)p[3], MwStProzent = (decimal)p[4], RabattProzent = (decimal)p[5], SummeNetto = (decimal)p[2] * (decimal)p[3] });
            Hashtable v; DataTable t;
            GMap.MapDokumentAuftrag(doc, out v, out t, true);

            AssertTotals(v, 220m);
            Assert.Equal(N(5m), v["valVersandkosten"]);
            Assert.Equal(N(-10m), v["valRabatt"]);
            Assert.Equal("Best. 4711", v["Referenz"]);
            Assert.Equal(2, t.Rows.Count);
        }

        [Fact]
        public void Credit_note_print_data_keeps_the_pseudo_items_and_a_clean_address()
        {
            var doc = new DokumentGutschriftC { KundeID = 1, Waehrung = "EUR", SummeNetto = 220m, Adresse = "Gasse 1\r\n1010 Wien" };
            doc.Produkte = Produkte(p => new DokumentGutschriftProdukte { ProdID = (int)p[0], Artikelname = (string)p[1], Menge = (decimal)p[2],
                EinzelpreisNetto = (decimal)p[3], MwStProzent = (decimal)p[4], RabattProzent = (decimal)p[5] });
            Hashtable v; DataTable t;
            GMap.MapDokumenGutschrift(doc, out v, out t, true);

            AssertTotals(v, 220m);
            Assert.Equal(4, t.Rows.Count);
            Assert.Equal("Gasse 1\n1010 Wien", v["Address"]);
        }

        [Fact]
        public void Delivery_note_print_data()
        {
            var doc = new DokumentLieferscheinC { KundeID = 1, Waehrung = "EUR" };
            doc.Produkte = Produkte(p => new DokumentLieferscheinProdukte { ProdID = (int)p[0], Artikelname = (string)p[1], Beschreibung = (string)p[1], Menge = (decimal)p[2],
                EinzelpreisNetto = (decimal)p[3], MwStProzent = (decimal)p[4], RabattProzent = (decimal)p[5], SummeNetto = (decimal)p[2] * (decimal)p[3] });
            Hashtable v; DataTable t;
            GMap.MapDokumenLieferschein(doc, out v, out t, true);

            Assert.Equal("1", v["IsDeliveryReceipt"]);
            Assert.Equal(N(5m), v["valVersandkosten"]);
            AssertTotals(v, 220m);
            Assert.Equal(2, t.Rows.Count);

            // net after the item discount also with gross prices (it printed 240.00 net, 244.00 gross)
            GMap.MapDokumenLieferschein(doc, out v, out t, false);
            AssertTotals(v, 220m);
        }

        [Fact]
        public void Item_table_queries_sum_select_and_read_rows_and_log_bad_filters()
        {
            Hashtable v; DataTable t;
            GMap.MapInvoice(Rechnung(false, Positionen), out v, out t, true);

            Assert.Equal(180m, DocumentItemsQuery.GetTotalSumOfColumn(t, "TotalAmount", "VatPercent = 20"));
            Assert.Equal(225m, DocumentItemsQuery.GetTotalSumOfColumn(t, "TotalAmount", ""));
            Assert.Equal("Buch", DocumentItemsQuery.SelectItemsDataRow(t, "VatPercent = 10", "")[0]["Name"]);
            Assert.Equal("Buch", DocumentItemsQuery.SelectItemsDataRow(t, "", "TotalAmount ASC")[0]["Name"]);
            Assert.Single(DocumentItemsQuery.SelectItemsDataView(t, "Name = 'Beratung'"));
            DocumentItemData buch = DocumentItemsQuery.GetDocumentItemDataByRowIndex(t, 1);
            Assert.Equal("Buch", buch.Name);
            Assert.Equal(15m, buch.Price);
            Assert.Equal(3m, buch.Quantity);
            Assert.Equal(2, buch.ProductID);

            Assert.Equal(0m, DocumentItemsQuery.GetTotalSumOfColumn(t, "Fehlt", ""));
            Assert.Null(DocumentItemsQuery.SelectItemsDataRow(t, "Fehlt = 1", ""));
            Assert.Null(DocumentItemsQuery.GetDocumentItemDataByRowIndex(t, 5).Name);
            Assert.Contains("DocumentItemsQuery | GetDocumentItemDataByRowIndex", System.IO.File.ReadAllText(System.IO.Path.Combine(db.Folder, "log.txt")));
        }

        [Fact]
        public void Gross_prices_print_the_same_totals_with_gross_item_prices()
        {
            Setting("Document", "NettGross", "1");
            Hashtable v; DataTable t;
            GMap.MapInvoice(Rechnung(true, Positionen), out v, out t, false);

            AssertTotals(v, 220m);
            Assert.Equal(N(6m), v["valVersandkosten"]);
            Assert.Equal(120m, t.Rows[0]["Price"]);
            Assert.Equal(216m, t.Rows[0]["TotalAmount"]);
        }

        [Fact]
        public void VAT_lines_per_rate_one_rate_zero_rate_and_three_rates()
        {
            Hashtable v; DataTable t;
            GMap.MapDokumentAngebot(Angebot(100m, new[] { new object[] { 1, "A", 1m, 100m, 20m, 0m } }), out v, out t, true);
            Assert.Equal("20% MwSt", v["txtTaxSum"]);
            Assert.Equal("", v["txtTax1"]);
            Assert.Equal(N(120m), v["valTotalPrice"]);

            GMap.MapDokumentAngebot(Angebot(150m, new[] { new object[] { 1, "A", 1m, 100m, 20m, 0m }, new object[] { 2, "B", 1m, 50m, 0m, 0m } }), out v, out t, true);
            Assert.Equal("0% MwSt auf 50.00 = 0.00", v["txtTax3"]);
            Assert.Equal("20% MwSt auf 100.00 = 20.00", v["txtTax1"]);
            Assert.Equal("MwSt", v["lblTaxID"]);

            GMap.MapDokumentAngebot(Angebot(300m, new[] { new object[] { 1, "A", 1m, 100m, 20m, 0m }, new object[] { 2, "B", 1m, 100m, 13m, 0m },
                new object[] { 3, "C", 1m, 100m, 10m, 0m } }), out v, out t, true);
            Assert.Equal("10% MwSt auf 100.00 = 10.00", v["txtTax1"]);
            Assert.Equal("13% MwSt auf 100.00 = 13.00", v["txtTax2"]);
            Assert.Equal("20% MwSt auf 100.00 = 20.00", v["txtTax3"]);
            Assert.Equal(N(43m), v["valTaxSum"]);
        }

        [Fact]
        public void Small_business_prints_no_tax_fields_but_the_total()
        {
            Setting("Extra", "MicroEnterprice", "1");
            Hashtable v; DataTable t;
            GMap.MapInvoice(Rechnung(false, Positionen), out v, out t, true);

            Assert.Equal("1", v["MicroEnterprice"]);
            foreach (var key in new[] { "txtSum", "valSum", "txtTaxSum", "valTaxSum", "txtTax1", "valTax2", "TaxSumme1", "TaxSumme2" })
                Assert.Equal("", v[key]);
            Assert.Equal(N(259.5m), v["valTotalPrice"]);
        }

        [Fact]
        public void Swiss_rounding_to_5_Rappen_on_the_printed_amounts()
        {
            Setting("Application", "Country", "CH");
            Setting("Extra", "Round5", "1");
            // 10.33 + shipping 4.90 at 8.1 %: net 15.23, VAT 1.2369, total 16.4669
            var inv = Rechnung(false, new[] { new object[] { 1, "A", 1m, 10.33m, 8.1m, 0m }, new object[] { -10, "Versand", 1m, 4.9m, 8.1m, 0m } });
            inv.GesSumNetto = 10.33m;
            inv.TotMwst = 0.84m;
            inv.GesamtBetrag = 11.17m;
            Hashtable v; DataTable t;
            GMap.MapInvoice(inv, out v, out t, true);
            Assert.Equal(N(15.25m), v["valSum"]);
            Assert.Equal(N(1.25m), v["valTaxSum"]);
            Assert.Equal(N(16.45m), v["valTotalPrice"]);

            // half an hour at 20.05 without VAT: 10.025 rounds up to 10.05
            GMap.MapDokumentAngebot(Angebot(10.025m, new[] { new object[] { 1, "A", 0.5m, 20.05m, 0m, 0m } }), out v, out t, true);
            Assert.Equal(N(10.05m), v["valTotalPrice"]);
        }
    }
}
