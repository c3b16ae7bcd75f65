/*
 * Stores Wareneingang header rows and their WareneingangProdukte lines in a Jet database whose
 * file path is given to the constructor, building SQL text and running it through the inherited
 * OleDbDataAccess methods. Each public operation opens its own connection and closes it in
 * finally. The writing operations run inside a transaction that they commit, or roll back and
 * rethrow on error. save makes sure both tables exist, inserts the header, takes its new identity
 * and inserts each line under it, all in one transaction. Reads turn DataTable rows into
 * Wareneingang and WareneingangProdukt objects and leave out rows that fail to convert.
 */
using WelleNex.BusinessLayer.Access.Code;
using System;
using System.Collections.Generic;
using System.Data;
using WelleNex.BusinessLayer.Common;
using WelleNex.BusinessLayer.ExceptionHandler;



namespace WelleNex.BusinessLayer.Product
{
    /// <summary>
    /// Inherits Conn and CmdTrans, so every operation of one instance shares the same connection
    /// and transaction fields.
    /// </summary>
    public class WareneingangDal : OleDbDataAccess
    {
        private const string WARENEINGNG_TABLE_NAME = "Wareneingang";

        private const string WProdukte_TABLE_NAME = "WareneingangProdukte";

        /// <summary>
        /// Only sets ConnString; no connection is opened until an operation calls OpenConnection.
        /// </summary>
        public WareneingangDal(string db_path)
        {
            ConnString = string.Format(CONNECTION_STRING_TEMPLATE, db_path);
        }

        public string WareneingangTablename { get { return WARENEINGNG_TABLE_NAME; } }

        public string WProdukteTablename { get { return WProdukte_TABLE_NAME; } }

        public void create_table_wprodukte()
        {
            // COUNTER makes ID an auto-incrementing key, which InsertTransactionDataAndGetIdentity
            // reads back through @@identity; decimal(9,4) lets Menge hold up to 99999.9999, e.g.
            // 12345.6789.
            string strsql = "create table WareneingangProdukte (ID COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,Wareneingang_ID long,Produkt_ID long,Menge decimal(9,4))";
           

            try
            {
                OpenConnection();
                BeginTrans();
                ExecuteTransactionNonQuery(strsql);
                
                CommitTrans();
            }
            catch
            {
                Rollback();
                throw;
            }
            finally 
            {
                CloseConnection();
            }
               
        }

        public void create_table_wareneingang()
        {
            // NOW() fills Datum with the current date and time when an insert omits it, and NOT
            // NULL forbids an empty Datum; Kommentar and Lieferant hold at most 255 characters
            // each.
            string strsql = "create table Wareneingang (ID COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,"
                          + "Bestellung_ID long,Datum DATETIME NOT NULL DEFAULT NOW(),"
                          + "[Kommentar] text(255),[Lieferant] text(255))";

            try
            {
                OpenConnection();
                BeginTrans();
                ExecuteTransactionNonQuery(strsql);
                
                CommitTrans();
            }
            catch
            {
                Rollback();
                throw;
            }
            finally 
            {
                CloseConnection();
            }
        }

        /// <summary>
        /// save calls this before every insert, so the first save against a new database file
        /// creates both tables. Both existence checks run before either creation, and each missing
        /// table is created in its own transaction.
        /// </summary>
        public void check_table()
        {
            try
            {
                bool wareneingang = table_exist(WARENEINGNG_TABLE_NAME);
                bool produkt = table_exist(WProdukte_TABLE_NAME);
                if(!wareneingang)
                    create_table_wareneingang();
                if(!produkt)
                    create_table_wprodukte();
                
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// GetProdukte opens no connection, so it relies on the one opened here; the lines are
        /// loaded with one query per header, so N headers cost N+1 queries.
        /// </summary>
        public List<Wareneingang> GetAll()
        {
            List<Wareneingang> ret = null;
            try
            {
                string strsql = string.Format("select * from {0}", WARENEINGNG_TABLE_NAME);
                OpenConnection();
                DataTable table = GetDataTable(strsql);
                ret = get_wareneingang(table);
                foreach (Wareneingang wa in ret)
                {
                   wa.Produkte=GetProdukte(wa.ID);
                }
                
                
            }
            catch
            {
               throw;
            }
            finally
            {
                CloseConnection();
            }
            return ret;
        }

        /// <summary>
        /// With no row for id it returns null, and the finally block still closes the connection;
        /// otherwise the single header gets its lines through GetProdukte while the connection is
        /// open.
        /// </summary>
        public Wareneingang Get(int id) 
        {
            Wareneingang ret = null;
            
            try
            {
                string strsql = string.Format("select * from {0} where ID={1}", WARENEINGNG_TABLE_NAME,id);
                OpenConnection();
                DataTable table = GetDataTable(strsql);
                List<Wareneingang> res = get_wareneingang(table);
                if (res.Count>0)
                    ret = res[0];
                else
                    return null;
                ret.Produkte = GetProdukte(id);
            }
            catch
            {
                throw;
            }
            finally 
            {
                CloseConnection(); 
            }
            return ret;
        }

        /// <summary>
        /// Must run while a caller such as GetAll or Get holds Conn open, because it opens and
        /// closes nothing itself.
        /// </summary>
        private List<WareneingangProdukt> GetProdukte(int wid)
        {
            string strsql = string.Format("select * from WareneingangProdukte where Wareneingang_ID={0}", wid);
            
            DataTable table = GetDataTable(strsql);
            return get_produkt(table);
        }


        /// <summary>
        /// Returns the affected-row count, 1 when a line with that ID existed and 0 when none did;
        /// the initial -1 is never returned, since every failure throws.
        /// </summary>
        public int delete_product(int id)
        {
            int iRow = -1;
            
            try
            {
                string strsql = string.Format("delete from {0} where ID ={1}", WProdukte_TABLE_NAME,id);

                OpenConnection();
                BeginTrans();
                iRow = ExecuteTransactionNonQuery(strsql);
                
                CommitTrans();
            }
            catch 
            {
                Rollback();
                throw;
            }
            finally
            {
                CloseConnection();
            }

            return iRow;
        }

        /// <summary>
        /// Removes every line whose Wareneingang_ID is wid; the count is 0 when the header had no
        /// lines.
        /// </summary>
        public int delete_all_products(int wid)
        {
            int iRow = -1;

            try
            {
                string strsql = string.Format("delete from {0} where Wareneingang_ID={1}", WProdukte_TABLE_NAME,wid);


                OpenConnection();
                BeginTrans();
                iRow = ExecuteTransactionNonQuery(strsql);
                
                CommitTrans();
            }
            catch 
            {
                Rollback();
                throw;
            }
            finally
            {
                CloseConnection();
            }

            return iRow;
        }

        /// <summary>
        /// With products true, the lines are removed first through delete_all_products, which
        /// opens, commits and closes its own connection, so that deletion is already committed
        /// before the header delete begins and a later failure here does not bring the lines back.
        /// </summary>
        public int delete_wareneingang(int id, bool products = false)
        {
            int iRow = -1;

            try
            {
                string strsql = string.Format("delete from {0} where ID ={1}", WARENEINGNG_TABLE_NAME, id);

                if(products)
                    delete_all_products(id);
                OpenConnection();
                BeginTrans();
                iRow = ExecuteTransactionNonQuery(strsql);

                CommitTrans();
            }
            catch
            {
                Rollback();
                throw;
            }
            finally
            {
                CloseConnection();
            }

            return iRow;
        }

        /// <summary>
        /// Writes every column of an existing line back by its ID through CmdTrans, so it runs only
        /// inside the transaction Update has begun.
        /// </summary>
        private int Update_Product(WareneingangProdukt pro)
        {
            string strsql = string.Format("UPDATE WareneingangProdukte " +
                                                "SET [Wareneingang_ID]={0}," +
                                                "[Produkt_ID]={1}," +
                                                "[Menge]={2} " +
                                            "WHERE [ID]={3}",
                                                pro.Wareneingang_ID,
                                                pro.Produkt_ID,
                                                pro.Menge.CleanSql(),
                                                pro.ID
                                                 );

            return ExecuteTransactionNonQuery(strsql);
        }

        /// <summary>
        /// Returns the affected-row count of the header update only; the product line results do
        /// not change it. Lines missing from war.Produkte are left in the database untouched.
        /// </summary>
        public int Update(Wareneingang war)
        {
            int iRow = -1;
            try
            {
                OpenConnection();
                string strsql = string.Format("UPDATE Wareneingang " +
                                                "SET [Bestellung_ID]={0}," +
                                                "[Datum]={1}," +
                                                "[Kommentar]='{2}',[Lieferant]='{3}'" +
                                            " WHERE [ID]={4}",
                                                war.Bestellung_ID,
                                                war.Datum.ToSQLDateLong(),
                                                war.Kommentar.CleanSql(),
                                                war.Lieferant.CleanSql(),
                                                war.ID
                                                 );
                BeginTrans();
                iRow = ExecuteTransactionNonQuery(strsql);
                foreach (var pro in war.Produkte)
                {
                    // ID 0 marks a line not yet stored: it is tied to this header and inserted,
                    // and Save_product writes its new identity into pro.ID, so a later Update
                    // changes it instead of inserting it again.
                    if (pro.ID == 0)
                    {
                        pro.Wareneingang_ID = war.ID;
                        Save_product(pro);
                    }
                    else
                        Update_Product(pro);
                }
                CommitTrans();

            }
            catch 
            {
                Rollback();
                throw;
            }
            finally 
            {
                CloseConnection(); 
            }
            return iRow;
        }

        /// <summary>
        /// Inserts one line inside the current transaction and writes the new identity into pro.ID;
        /// the fixed 1 is returned because a failed insert throws instead.
        /// </summary>
        private int Save_product(WareneingangProdukt pro)
        {
            string strsql = String.Format("INSERT INTO WareneingangProdukte " +
                                                        "([Wareneingang_ID],[Produkt_ID],[Menge]) " +
                                                        "VALUES ({0},'{1}',{2});",
                                                        pro.Wareneingang_ID,
                                                        pro.Produkt_ID,
                                                        pro.Menge.CleanSql()
                                                        );

            pro.ID = InsertTransactionDataAndGetIdentity(strsql);
            return 1;
        }

        /// <summary>
        /// Returns the new header ID rather than a row count and writes it into war.ID; e.g. if the
        /// header gets ID 7, every line gets Wareneingang_ID 7 and its own new ID before the
        /// commit. check_table runs outside the try, so a failure there reaches the caller without
        /// a rollback.
        /// </summary>
        public int save(Wareneingang war)
        {
            int iRow = -1;
            check_table();
            try
            {
                OpenConnection();
                string strsql = String.Format("INSERT INTO Wareneingang " +
                                                        "([Bestellung_ID],[Datum],[Kommentar],[Lieferant]) " +
                                                        "VALUES ({0},{1},'{2}','{3}');",
                                                        war.Bestellung_ID,
                                                        war.Datum.ToSQLDateLong(),
                                                        war.Kommentar.CleanSql(),
                                                        war.Lieferant.CleanSql()
                                                        );
                BeginTrans();
                iRow =InsertTransactionDataAndGetIdentity(strsql);
                war.ID = iRow;
                foreach (WareneingangProdukt pro in war.Produkte)
                {
                    pro.Wareneingang_ID = war.ID;
                    Save_product(pro);
                }
                CommitTrans();

            }
            catch 
            {
                Rollback();
                throw;
            }
            finally 
            {
                CloseConnection();
            }
            return iRow;
        }

        /// <summary>
        /// Casts each column directly, so a row whose cast fails, for instance a null Kommentar
        /// arriving as DBNull, is reported through Handler.HandleException and skipped rather than
        /// ending the whole read. The message shows war.ID, which keeps its initial value if the ID
        /// cast itself failed.
        /// </summary>
        private List<Wareneingang> get_wareneingang(DataTable table)
        {
            List<Wareneingang> ret = new List<Wareneingang>();
            try
            {
                foreach (DataRow row in table.Rows)
                {
                    Wareneingang war = new Wareneingang();
                    try
                    {
                        war.ID = (int)row["ID"];
                        war.Bestellung_ID = (int)row["Bestellung_ID"];
                        war.Datum = (DateTime)row["Datum"];
                        war.Kommentar = (string)row["Kommentar"];
                        war.Lieferant = (string)row["Lieferant"];
                        
                    }
                    catch (System.Exception e)
                    {
                        string message = string.Format("Fehler in table '{0}' mit der ID={1}", WARENEINGNG_TABLE_NAME, war.ID);
                        Handler.HandleException(message, e,false);
                        continue;
                    }
                    ret.Add(war);
                }

            }
            catch
            {
                throw;
            }
            return ret;
        }

        /// <summary>
        /// Follows the same skip-and-report rule as get_wareneingang; Menge must arrive as a
        /// decimal, which the decimal(9,4) column supplies, and Produkt_ID and Wareneingang_ID as
        /// Int32, as Jet long columns do.
        /// </summary>
        private List<WareneingangProdukt> get_produkt(DataTable table)
        {
            List<WareneingangProdukt> ret = new List<WareneingangProdukt>();
            try
            {
                foreach (DataRow row in table.Rows)
                {
                    WareneingangProdukt pro = new WareneingangProdukt();
                    try
                    {
                        pro.ID = (int)row["ID"];
                        pro.Wareneingang_ID = (int)row["Wareneingang_ID"];
                        pro.Produkt_ID = (int)row["Produkt_ID"];
                        pro.Menge = (decimal)row["Menge"];

                    }
                    catch (System.Exception e)
                    {
                        string message = string.Format("Fehler in table '{0}' mit der ID={1}", WProdukte_TABLE_NAME, pro.ID);
                        Handler.HandleException(message, e, false);
                        continue;
                    }
                    ret.Add(pro);
                }

            }
            catch
            {
                throw;
            }
            return ret;
        }
    }
}
