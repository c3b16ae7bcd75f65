using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using WelleNex.BusinessLayer.Ansprechpartner;
using WelleNex.BusinessLayer.Common;
using WelleNex.BusinessLayer.Document;
using WelleNex.BusinessLayer.Product;
using Xunit;

namespace WelleNex.Tests
{
    /// <summary>Contact persons, goods receipt, stock correction</summary>
    [Collection("CommonCode")]
    public class ContactsStockTests
    {
        private const string OldAnsprechpartnerTable = "Create Table Ansprechpartner(ID COUNTER CONSTRAINT PrimaryKey PRIMARY KEY, DistributorID long, Vorname Text(255),Nachname text(255),Funktion text(255),Telefon text(255),Mobil text(255),Email text(255))";

        /// <summary>Eine frische main.mdb mit Produkt 1 (Lager 10) und Produkt 2 (Lager 5, ohne Lagerführung)</summary>
        private static TestDatabase NewDatabase()
        {
            var db = new TestDatabase();
            CommonCode.FullPathDataSource = db.MdbPath;
            db.Execute("INSERT INTO Products ([StockTot],[UseStock]) VALUES (10, True)",
                       "INSERT INTO Products ([StockTot],[UseStock]) VALUES (5, False)");
            return db;
        }

        private static List<DocumentItem> Items(params decimal[] productAndQuantity)
        {
            var items = new List<DocumentItem>();
            for (int i = 0; i < productAndQuantity.Length; i += 2)
                items.Add(new DocumentItem { ProductID = (int)productAndQuantity[i], Quantitiy = productAndQuantity[i + 1] });
            return items;
        }

        private static decimal Stock(TestDatabase db, int id)
        {
            return new ProductDal(db.MdbPath).GetProductByID(id).StockTot;
        }

        [Fact]
        public void Contact_persons_are_inserted_read_by_id_and_foreign_id_saved_and_deleted()
        {
            using (var db = NewDatabase())
            {
                var dal = new AnsprechpartnerDal(db.MdbPath);
                dal.check_table();
                var anna = new Ansprechpartner { FremdID = 7, FremdIdTyp = (int)AnspechpartnerTyp.Distributer, Vorname = "Anna", Nachname = "O'Brien", PLZ = 1010, Ort = "Wien", Firma = "Holz GmbH" };
                dal.InsertAnsprechpartner(anna);
                dal.InsertAnsprechpartner(new Ansprechpartner { FremdID = 7, FremdIdTyp = (int)AnspechpartnerTyp.Customer, Nachname = "Berger" });

                Assert.True(anna.ID > 0);
                Assert.Equal("O'Brien", dal.GetAnsprechpartnerByID(anna.ID).Nachname);
                Assert.Equal(2, dal.GetAnsprechpartnerByFremdID(7).Count);
                Assert.Equal("Berger", dal.GetAnsprechpartnerByFremdID(7, AnspechpartnerTyp.Customer).Single().Nachname);

                anna.Ort = "Graz";
                Assert.Equal(1, dal.Save(anna));
                Assert.Equal(new[] { "Graz:1010:Holz GmbH", ":0:" }, dal.GetAll().Select(a => a.Ort + ":" + a.PLZ + ":" + a.Firma));
                Assert.Equal(1, dal.Delete(anna.ID));
                Assert.Null(dal.GetAnsprechpartnerByID(anna.ID));
                Assert.Equal(1, dal.ClearAnsprechpartnerTable());
                Assert.Empty(dal.GetAll());
            }
        }

        [Fact]
        public void The_old_contact_table_is_migrated_to_supplier_contacts_keeping_its_rows()
        {
            using (var db = NewDatabase())
            {
                db.Execute(OldAnsprechpartnerTable,
                           "INSERT INTO Ansprechpartner (DistributorID, Vorname, Nachname, Email) VALUES (12, 'Eva', 'Huber', 'eva@huber.at')",
                           "INSERT INTO Ansprechpartner (Vorname, Nachname) VALUES ('Max', 'Ohne')");
                var dal = new AnsprechpartnerDal(db.MdbPath);
                dal.check_table();
                dal.check_table();

                var all = dal.GetAll();
                Assert.Equal(new[] { "12:1:Eva Huber:eva@huber.at::0", "0:0:Max Ohne:::0" },
                             all.Select(a => a.FremdID + ":" + a.FremdIdTyp + ":" + a.Vorname + " " + a.Nachname + ":" + a.Email + ":" + a.Firma + ":" + a.PLZ));
                Assert.Equal("Huber", dal.GetAnsprechpartnerByFremdID(12, AnspechpartnerTyp.Distributer).Single().Nachname);
                var da = db.Open();
                try
                {
                    Assert.Equal(-1, da.GetDataTable("select * from Ansprechpartner").Columns.IndexOf("DistributorID"));
                }
                finally
                {
                    da.CloseConnection();
                }
            }
        }

        [Fact]
        public void A_goods_receipt_is_saved_with_its_lines_read_updated_and_deleted()
        {
            using (var db = NewDatabase())
            {
                var dal = new WareneingangDal(db.MdbPath);
                var w = new Wareneingang { Bestellung_ID = 3, Datum = new DateTime(2024, 5, 6, 7, 8, 9), Kommentar = "Lieferung 'A'", Lieferant = "Holz GmbH" };
                w.Produkte.Add(new WareneingangProdukt { Produkt_ID = 1, Menge = 2 });
                w.Produkte.Add(new WareneingangProdukt { Produkt_ID = 2, Menge = 4 });
                var leer = new Wareneingang { Lieferant = "Stahl AG" };
                leer.Produkte.Add(new WareneingangProdukt { Produkt_ID = 1, Menge = 1 });

                int id = dal.save(w);
                dal.save(leer);
                Assert.Equal(id, w.ID);
                var read = dal.Get(id);
                Assert.Equal("3|2024-05-06 07:08:09|Lieferung 'A'|Holz GmbH|1:2,2:4", Describe(read));

                read.Kommentar = "geprüft";
                read.Produkte[0].Menge = 6;
                Assert.Equal(1, dal.Update(read));
                Assert.Equal(1, dal.delete_product(read.Produkte[1].ID));
                Assert.Equal("3|2024-05-06 07:08:09|geprüft|Holz GmbH|1:6", Describe(dal.GetAll()[0]));

                Assert.Equal(1, dal.delete_all_products(leer.ID));
                Assert.Equal(1, dal.delete_wareneingang(id, true));
                Assert.Null(dal.Get(id));
                Assert.Empty(dal.GetAll().Single().Produkte);
                Assert.Equal(1, dal.delete_wareneingang(leer.ID));
                Assert.Empty(dal.GetAll());
            }
        }

        [Fact]
        public void A_goods_receipt_line_that_cannot_be_read_is_left_out_and_logged_under_its_table()
        {
            using (var db = NewDatabase())
            {
                CommonCode.WELLENEX_LOGFILES_FOLDER = db.Folder;
                var dal = new WareneingangDal(db.MdbPath);
                var w = new Wareneingang { Lieferant = "Holz GmbH" };
                w.Produkte.Add(new WareneingangProdukt { Produkt_ID = 1, Menge = 2 });
                dal.save(w);
                db.Execute("UPDATE WareneingangProdukte SET Menge = NULL");

                Assert.Empty(dal.Get(w.ID).Produkte);
                Assert.Contains("Fehler in table 'WareneingangProdukte'", File.ReadAllText(Path.Combine(db.Folder, "log.txt")));
            }
        }

        [Fact]
        public void A_line_added_to_a_goods_receipt_is_stored_by_Update()
        {
            using (var db = NewDatabase())
            {
                var dal = new WareneingangDal(db.MdbPath);
                var w = new Wareneingang { Lieferant = "Holz GmbH" };
                w.Produkte.Add(new WareneingangProdukt { Produkt_ID = 1, Menge = 2 });
                dal.save(w);
                var read = dal.Get(w.ID);
                read.Produkte.Add(new WareneingangProdukt { Produkt_ID = 2, Menge = 4 });
                dal.Update(read);
                dal.Update(read);
                Assert.EndsWith("|1:2,2:4", Describe(dal.Get(w.ID)));
            }
        }

        private static string Describe(Wareneingang w)
        {
            return string.Join("|", w.Bestellung_ID, w.Datum.ToString("yyyy-MM-dd HH:mm:ss"), w.Kommentar, w.Lieferant,
                               string.Join(",", w.Produkte.Select(p => p.Produkt_ID + ":" + p.Menge.ToString("0.####", CultureInfo.InvariantCulture))));
        }

        [Fact]
        public void Editing_a_document_books_the_difference_of_its_quantities_on_the_stock()
        {
            using (var db = NewDatabase())
            {
                var manager = new StockManager(Items(1, 2));
                var changes = manager.GetProductChanges(Items(1, 5));
                Assert.Equal(7, manager.GetProductChanges(Items(1, 5)).Single().StockTot);
                manager.UpdateProducts(changes);
                Assert.Equal(7, Stock(db, 1));
            }
        }

        [Fact]
        public void Quantities_are_summed_per_product_without_changing_the_document_items()
        {
            using (var db = NewDatabase())
            {
                var alt = Items(1, 1, 1, 2);
                var neu = new List<DocumentItem>(alt) { new DocumentItem { ProductID = 1, Quantitiy = 4 } };
                var manager = new StockManager(alt);
                manager.UpdateProducts(manager.GetProductChanges(neu));
                Assert.Equal(6, Stock(db, 1));
                Assert.Equal(1, alt[0].Quantitiy);
            }
        }

        [Fact]
        public void Products_without_stock_keeping_and_free_positions_are_left_alone()
        {
            using (var db = NewDatabase())
            {
                var manager = new StockManager(Items(2, 1, 0, 3));
                var changes = manager.GetProductChanges(Items(2, 3, 0, 1));
                Assert.Empty(changes);
                manager.UpdateProducts(changes);
                Assert.Equal(5, Stock(db, 2));
            }
        }

        [Fact]
        public void Quantities_are_written_and_read_back_unchanged_in_a_german_culture()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-AT");
            try
            {
                using (var db = NewDatabase())
                {
                    var dal = new WareneingangDal(db.MdbPath);
                    var w = new Wareneingang { Lieferant = "Holz GmbH" };
                    w.Produkte.Add(new WareneingangProdukt { Produkt_ID = 1, Menge = 1.5m });
                    dal.save(w);
                    Assert.Equal(1.5m, dal.Get(w.ID).Produkte[0].Menge);
                    w.Produkte[0].ID = dal.Get(w.ID).Produkte[0].ID;
                    w.Produkte[0].Menge = 2.25m;
                    dal.Update(w);
                    Assert.Equal(2.25m, dal.Get(w.ID).Produkte[0].Menge);

                    var manager = new StockManager(new List<DocumentItem>());
                    manager.UpdateProducts(manager.GetProductChanges(Items(1, 1.5m)));
                    Assert.Equal(8.5m, Stock(db, 1));
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
