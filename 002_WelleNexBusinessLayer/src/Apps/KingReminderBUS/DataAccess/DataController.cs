using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using WelleNex.BusinessLayer.Apps.KingReminderBUS.Class;
using WelleNex.BusinessLayer.Apps.KingReminderBUS.ECP;
using WelleNex.BusinessLayer.Common;
using WelleNex.BusinessLayer.Customer;
using WelleNex.BusinessLayer.DocumentStatus;
using WelleNex.BusinessLayer.Setting;

namespace WelleNex.BusinessLayer.Apps.KingReminderBUS.DataAccess
{
    /// <summary>
    /// Egy adatkezelő osztály, ami a fájl/DB-s adatelérést is nagyban elvégzi 
    /// </summary>
    public class DataController
    {

        #region Vars
        /// <summary>
        /// Customer-ök cache-ként
        /// </summary>
        readonly List<Customer.Customer> Customers;

        /// <summary>
        /// ECP kliens
        /// </summary>
        readonly ECPClient ECPClient;

        /// <summary>
        /// Az ECP által lekérdezett akták statuszai
        /// </summary>
        List<InkassoAktStatusResponse> AktStatus;

        /// <summary>
        /// Credit adatkezelése
        /// </summary>
        ICreditData CreditData;

        /// <summary>
        /// Customer adatkezelése
        /// </summary>
        CustomerDal CustomerMan;

        /// <summary>
        /// Dokument Statusz adatkezelése
        /// </summary>
        DocumentStatusAccess DocStatusMan;

        /// <summary>
        /// Összes nyitott fizetés DataTable-ban
        /// </summary>
        DataTable OutstandingPaymentsDataTable;

        /// <summary>
        /// Reminder Log-unk DataTable-ban
        /// </summary>
        DataTable ReminderLogsDataTable;

        /// <summary>
        /// Mahnung-oknak a listája (index szerint elérhető).
        /// </summary>
        List<Reminder> Reminders;

        /// <summary>
        /// Maga a CreditManager, ami a CreditData által paraméterezett.
        /// </summary>
        CreditManager _CreditMan;

        /// <summary>
        /// A Setting adatkezelését ellátó Manager Object
        /// </summary>
        SettingManager settingMan;

        // We need self-defined Modulname for the error report with printing custom messages if there is more than one modul in the process memory.
        string ModulName = "Mahnungen.DataController";
        #endregion

        #region DataController Constructor
        /// <summary>
        /// Példányosítja a DataController-t, beállítja az adatelérő osztályokat
        /// </summary>
        /// <param name="dataAccessComponent"></param>
        public DataController(string dataAccessComponent, string dataSource)
        {
            // The customer cache and the ECP client exist even when SetAllRepository builds no
            // repositories.
            Customers = new List<Customer.Customer>();
            ECPClient = new ECPClient();

            // Only the "Default" component creates the data objects; any other value leaves
            // CreditData, CustomerMan, CreditMan, DocStatusMan and settingMan null, so later calls
            // that use them throw NullReferenceException.
            SetAllRepository(dataAccessComponent, dataSource);
        }
        #endregion

        #region CreditMan
        /// <summary>
        /// A CreditManager elérése
        /// </summary>
        public CreditManager CreditMan
        {
            get
            {
                return _CreditMan;
            }
            set
            {
                // Replacing the manager does not replace CreditData: updates then go through the
                // new manager while reads and row conversion still use the original CreditData.
                _CreditMan = value;
            }
        }
        #endregion

        #region SetAllRepository

        /// <summary>
        /// Feltölti értékkel a DataAccess osztályokat
        /// </summary>
        /// <param name="dataAccessComponent"></param> 
        private void SetAllRepository(string dataAccessComponent, string dataSource)
        {
            // ha a default parametert adtuk meg 
            if (dataAccessComponent == "Default")
            {
                // Only CreditData gets the OLE DB connection string; the customer, document status
                // and setting objects are given the raw data source.
                string connStr = GetDefaultConnectionString(dataSource);

                CreditData = new CreditDataDefaultImpl(connStr);
                CustomerMan = new CustomerDal(dataSource);
                _CreditMan = new CreditManager(CreditData);
                DocStatusMan = new DocumentStatusAccess(dataSource);
                settingMan = new SettingManager(dataSource);

            }
        }
      #endregion

        #region Default Data Access methodringok

        /// <summary>
        /// Builds a Jet 4.0 OLE DB connection string with the data source as the database file
        /// path. Jet 4.0 runs only in a 32-bit process.
        /// </summary>
        private string GetDefaultConnectionString(string MdbDataSource)
        {
            // File name van itt a Data Source-ban
            return string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Persist Security Info=False", MdbDataSource);
        }
        #endregion

        #region Credit Data Access methodringok
        /// <summary>
        /// Az OutstandingPaymentsDataTable-t tölti le, ami az Open Credits-nek a Datatable-a
        /// </summary>
        public DataTable GetCredits(bool forceRefresh=false)
        {

            // Ha a DataTable nem null, és nincs forceRefresh, akkor a cache-ből húzzuk elő 
            if (!forceRefresh) if (OutstandingPaymentsDataTable!=null) return OutstandingPaymentsDataTable; 

            try 
	        {

                // The empty argument is passed through unchanged to GetAllCredits.
                DataTable credits = CreditData.GetAllCredits("");
                // The extra "isChecked" column is added to every freshly fetched table, so the
                // cache always carries it. When the fetch returns null or throws, the previous
                // cached table (or null) is returned unchanged.
                if (credits != null) { OutstandingPaymentsDataTable = credits; OutstandingPaymentsDataTable.Columns.Add("isChecked", typeof(bool)); }
            }
            catch (Exception ex)
            {
                PublicCode.WriteErrorLog(ex.Message, ModulName, "GetCredits");
            }
            return OutstandingPaymentsDataTable;
        }

        /// <summary>
        /// Works only on the cached table, so GetCredits must run first; otherwise the result is
        /// null. With an empty filter and onlyFaellig false, the cached table itself is returned,
        /// so changes by the caller reach the cache. A null Filter or a DBField name that is not a
        /// column ends in the catch and yields null.
        /// </summary>
        public DataTable FilterCredits(string Filter, string[] DBField, bool onlyFaellig)
        {

            DataTable ret = null;
            int stellung;

            try
            {
                if (OutstandingPaymentsDataTable != null)
                {
                    if (Filter != "" || onlyFaellig) //ha filter van, vagy csak faelliganak
                    {
                        // Matching is a case-insensitive substring test on any listed field, e.g.
                        // "mü" matches "Müller" in InvoiceKundeName.
                        Filter = Filter.ToLower();

                        // A Result-nak az új DataTable lesz, aminek a szerkezete egyezik a DataTable-éval
                        ret = OutstandingPaymentsDataTable.Clone();

                        //ti. nem lesz benne adat
                        ret.Clear();

                        //minden rekordra megnézzük, hogy teljesíti-e a feltételt, akkor belerakjuk a visszaadottba
                        foreach (DataRow row in OutstandingPaymentsDataTable.Rows)
                        {
                            //ha filter van, akkor az összes DBfield-re alkalmazzuk
                            if ((Filter == "") || (DBField.Any(f=>row[f].ToString().ToLower().Contains(Filter))))
                            {

                                //vagy ha csak fällige
                                if (onlyFaellig)
                                {
                                    // ohne Mahnstatus oder Mahndatum ist die Rechnung nicht fällig
                                    if (!int.TryParse(row["InvoiceMahnStatus"].ToString(), out stellung) || stellung < 0 || stellung > 4)
                                    {
                                        // Only reminder levels 0 to 4 count as due; levels above 4
                                        // are the ones GetAllAktNummers picks up.
                                        continue;

                                    }

                                    // Due means the next reminder date is today or earlier, e.g. a
                                    // date of yesterday is kept and tomorrow is skipped.
                                    if (row["InvoiceNextMahnDatum"] == DBNull.Value || (DateTime)row["InvoiceNextMahnDatum"] > DateTime.Today)
                                    {
                                        continue;

                                    }
                                }

                                //akkor beletöltjuk a visszaadottba
                                ret.ImportRow(row);
                            }
                        }
                    }
                    else // ha a filter semmi és mindent akarunk
                    {
                            ret = OutstandingPaymentsDataTable;
                    }
                }

            }
            catch (Exception ex)
            {
                PublicCode.WriteErrorLog(ex.Message, ModulName, "FilterCredits");
                ret = null;
            }

            return ret;
            
        }

        /// <summary>
        /// GetCreditByID, kiszedi  egy DataRow-ból Credit
        /// </summary>
        /// <param name="InvoiceID"></param>
        /// <returns></returns>
        public Class.Credit GetCreditByID(int InvoiceID)
        {

            // Requires the credits cache to be loaded, and the InvoiceID column must hold boxed
            // ints for the cast to succeed. Returns the default when no row matches.
            return (from DataRow row in OutstandingPaymentsDataTable.Rows
                    where (int)row["InvoiceID"] == InvoiceID
                    select CreditData.GetCreditFromRow(row)).FirstOrDefault();

          
        }

        public float GetTotalPayedForCredit(Class.Credit credit)
        {
            return GetTotalPayedForCredit(credit.InvoiceID);
        }

        /// <summary>
        /// Módosítja a kiválasztott creditet a Repository-ban, és az adathalmazban is cache-ként
        /// </summary>
        /// <param name="credit"></param>
        /// <returns></returns>
        public bool UpdateCredit(Class.Credit credit)
        {
            // The database is updated first; the cache changes only after that succeeds.
            bool bUpdated = CreditMan.UpdateCredit(credit);

            if (bUpdated)
            {
                // a rekordot a cache-ben is update-elni kell
                foreach(DataRow row in OutstandingPaymentsDataTable.Rows)
                {

                    // The IDs are compared as strings, so the test does not depend on the column's
                    // numeric type. Only the status, next date and open amount are copied into the
                    // cache row.
                    if (row["InvoiceID"].ToString() == credit.InvoiceID.ToString())
                    {
                        row["InvoiceMahnStatus"] = credit.InvoiceMahnStatus;
                        row["InvoiceNextMahnDatum"] = credit.InvoiceNextMahnDatum;
                        row["InvoiceOffeneBetrag"] = credit.InvoiceOffeneBetrag;
                        break;
                    }
                }
            }

            return bUpdated;
        }

        /// <summary>
        /// Visszaadja a credit összes befizetettjét
        /// </summary>
        /// <param name="InvoiceID">A Credit azonosítója</param>
        /// <returns>A befizetések összege</returns>
        public float GetTotalPayedForCredit(int InvoiceID)
        {

            DataTable PaymentsData = CreditData.GetPayments(InvoiceID);
            return GetTotalPayed(PaymentsData);
            
        }

        /// <summary>
        /// Visszaadja a számla documentstatus-ait
        /// /// </summary>
        /// <param name="InvoiceID"></param>
        /// <returns></returns>
        public List<WelleNex.BusinessLayer.DocumentStatus.DocumentStatus> GetDocumentStatus(int InvoiceID)
        {
            return DocStatusMan.Get(InvoiceID, DocumentFlag.Invoice);
        }


        #endregion

        #region Reminder Data Access methodringok

        /// <summary>
        /// Az ReminderList-et tölti le, az összes mahnung alapja.
        /// </summary>
        public List<Reminder> GetReminders(bool forceRefresh = false)
        { 

            // cache, és forced refresh
            if (forceRefresh || Reminders == null)
            {
                try 
	            {	        
	                // Any failure is swallowed and leaves Reminders null, so the next call fetches
	                // again instead of returning a stale list.
	                Reminders = CreditData.GetAllReminders();
	            }
	            catch 
	            {
	              
	                Reminders = null;
	            }
                
            }

            return Reminders;
        }

        /// <summary>
        /// Visszaadja a Reminder-t adott index alapján.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public Reminder GetReminder(int index)
        {
                // Indexes the list loaded by GetReminders; an out-of-range index throws
                // ArgumentOutOfRangeException, and an unloaded list throws NullReferenceException.
                return Reminders[index];
        }

        /// <summary>
        /// Beteszi a kiválasztott Reminder-t egy megadott indexre. 
        /// </summary>
        /// <param name="rem"></param>
        /// <param name="index"></param>
        public void SetReminder(Reminder rem, int index)
        {
            Reminders[index] = rem;
        }

        /// <summary>
        ///  Menti a Remindereket a CreditManager segítségével.
        /// </summary>
        /// <returns></returns>
        public int SaveReminders()
        {
            return CreditMan.UpdateAllReminders(Reminders);
        }

        #endregion

        #region Reminder Log Data Access methodringok

        /// <summary>
        /// Betölti a Reminder Log-okat (cache-elve).
        /// /// </summary>
        /// <param name="forceRefresh"></param>
        /// <returns></returns>
        public DataTable GetReminderLogs(bool forceRefresh = false)
        {
            // Unlike GetCredits, a failure here is not caught.
            if (forceRefresh || ReminderLogsDataTable == null)
            ReminderLogsDataTable = CreditMan.GetReminderLogData();

            return ReminderLogsDataTable;
        }

        /// <summary>
        /// Szűri a Reminder Log-okat a megadott mezőkben.
        /// </summary>
        /// <param name="Filter"></param>
        /// <param name="DBField"></param>
        /// <returns></returns>
        public DataTable FilterReminderLogs(string Filter, string[] DBField)
        {
            DataTable ret = null;

            try
            {
                if (ReminderLogsDataTable != null)
                {
                    if (Filter != "") //ha filter van,
                    {
                        Filter = Filter.ToLower();

                        // A Result-nak az új DataTable lesz, aminek a szerkezete egyezik a DataTable-éval
                        ret = ReminderLogsDataTable.Clone();

                        //ti. nem lesz benne adat
                        ret.Clear();

                        //minden rekordra megnézzük, hogy teljesíti-e a feltételt, akkor belerakjuk a visszaadottba
                        foreach (DataRow row in ReminderLogsDataTable.Rows)
                        {
                            //ha filter van, akkor az összes DBfield-re alkalmazzuk
                            if ((Filter == "") || (DBField.Any(f=>row[f].ToString().ToLower().Contains(Filter))))
                            {
                                ret.ImportRow(row);
                            }
                        }
                    }
                    else // ha a filter semmi és mindent akarunk
                    {
                        ret = ReminderLogsDataTable;
                    }
                }

            }
            catch (Exception ex)
            {
                PublicCode.WriteErrorLog(ex.Message, ModulName, "FilterReminderLogs");
            }

            return ret;
        }

        /// <summary>
        /// Visszaadja a Reminder Log-ot a kapott ID alapján
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ReminderLog GetReminderLogByID(int id)
        {
            // IDs are compared as strings. The requested id is passed on to GetRemLogFromRow
            // together with the row.
            return (from DataRow row in ReminderLogsDataTable.Rows
                            where row["ID"].ToString() == id.ToString()
                            select CreditData.GetRemLogFromRow(row,id)).FirstOrDefault();
        }


        /// <summary>
        /// Az adatbázishoz és a belső adathalmazhoz is hozzáadja 
        /// ha az adatbázisba nem sikerül hozzáadni, akkor nem kerül bele az adathalmazba
        /// </summary>
        /// <param name="log"></param>
        /// <returns></returns>
        public bool AddReminderLog(ReminderLog log)
        {
            
            //adatbázisba
            int LogID = CreditData.SaveReminderLog(log);
            // SaveReminderLog signals failure with -1; any other value is the new ID and is stored
            // in the cached row.
            bool bSuccessfull = LogID != -1;

            if (bSuccessfull)
            {
                //Datatable-be
                DataRow newRow = ReminderLogsDataTable.NewRow();
                // The customer name is looked up in the credits cache, so both caches must be
                // loaded. When the invoice is not cached, KundeName is set to DBNull.
                DataRow RowBase = OutstandingPaymentsDataTable.Rows.OfType<DataRow>().Where(r => int.Parse(r["InvoiceID"].ToString()) == log.RechnungID).FirstOrDefault();

                newRow["REID"] = log.RechnungID;
                newRow["KundeID"] = log.KundeID;
                newRow["Datum"] = log.Datum;
                newRow["Betreff"] = log.Betreff;
                newRow["Bezeichnung"] = log.Bezeichnung;
                newRow["Kommentar"] = log.Kommentar;
                newRow["Variablen"] = log.Variablen;
                newRow["Felder"] = log.Felder;
                newRow["Versandtyp"] = log.Versandtyp;
                newRow["Status"] = log.Status;
                newRow["ID"] = LogID;
                newRow["KundeName"] = RowBase?["InvoiceKundeName"] ?? DBNull.Value;

                ReminderLogsDataTable.Rows.Add(newRow);
            }
            return bSuccessfull;

        }

        /// <summary>
        /// Törli az adott ReminderLog-ot az adatbázisból és a DataTable-ból
        /// </summary>
        /// <param name="log"></param>
        /// <returns></returns>
        public bool DeleteReminderLog(ReminderLog log)
        {
            // -1 means the database delete failed and the cache is left untouched.
            int deleted = CreditData.DeleteReminderLog(log);
            bool bOk = deleted != -1;

            if (bOk)
            {
                IEnumerable<DataRow> dr = ReminderLogsDataTable.Rows.OfType<DataRow>().Where(row => int.Parse(row["ID"].ToString()) == log.ID);
                // The log must also be in the cached table; otherwise First throws after the
                // database row is already gone.
                ReminderLogsDataTable.Rows.Remove(dr.First());
            }
            return bOk;
        }

        #endregion

        #region ECP Access methodringok

        /// <summary>
        /// Lekérdezi az akta státuszát az ECP klienssel
        /// </summary>
        /// <param name="AktNummer"></param>
        /// <returns></returns>
        public InkassoAktStatusResponse GetECPStatus(int AktNummer)
        {
            return ECPClient.GetStatus(AktNummer);
        }

        /// <summary>
        /// Visszaadja az Akta-kat
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Credit> GetAllAktNummers()
        {
            // The query is deferred: every enumeration rereads the cache and converts the rows
            // again. Convert.ToInt32 throws on a DBNull status.
            return (from DataRow row in OutstandingPaymentsDataTable.Rows
                    where Convert.ToInt32(row["InvoiceMahnStatus"]) > 4
                    select CreditData.GetCreditFromRow(row));
        }

        /// <summary>
        /// Tuple-öket ad vissza az Akta-kból, ezeket lekérdezi a szerverről a ECP klienssel 
        /// </summary>
        /// <returns></returns>
        public IEnumerable<MyTuple> GetAllECPStatus()
        {
            var allNumbers = GetAllAktNummers();

            // Each enumeration of the result makes one ECP call per credit. Count evaluates the
            // credit query again, and every item carries the same total.
            return from c in allNumbers
                   select new MyTuple { Credit = c, ECPStatus = GetECPStatus(c.InvoiceMahnStatus),Count=allNumbers.Count()};
        }

        /// <summary>
        /// Struct, ami a Bindingsnél lesz használva az ECP dataviewben
        /// </summary>
        public struct MyTuple
        {
            public Credit Credit {get;set;}
            public InkassoAktStatusResponse ECPStatus { get; set; }
            /// <summary>
            /// Total number of credits in the set, repeated in each item for the binding.
            /// </summary>
            public int Count;
        }

        #endregion

        #region Settings methodok

        /// <summary>
        /// Lekéri  az ECP beállításait.
        /// </summary>
        /// <returns></returns>
        public ECPKlient GetECPKlient()
        {
            return settingMan.GetECPKlient();
        }

        /// <summary>
        /// Elmenti a Klienst
        /// </summary>
        /// <param name="klient"></param>
        public void SaveECPKlient(ECPKlient klient)
        {
            settingMan.SaveECPKlient(klient);
        }
        #endregion

        #region LetterLabel methodringok

        /// <summary>
        /// Egy InvoiceID alapján visszaadja a befizetéseket a nyomtatáshoz átnevezett oszlopokkal
        /// </summary>
        /// <param name="InvoiceID"></param>
        /// <returns></returns>
        public DataTable GetInvoicePaymentsForLL(int InvoiceID)
        {
            DataTable RawPayments;

            RawPayments = CreditData.GetPayments(InvoiceID);

            // Renames the columns in place so the table matches the names the print layout
            // expects. The payments table must contain Datum, Betrag and Bemerkungen, or the
            // rename throws NullReferenceException.
            RawPayments.TableName = "Mahnung";
            RawPayments.Columns["Datum"].ColumnName = "EingangsDatum";
            RawPayments.Columns["Betrag"].ColumnName = "EingangsBetrag";
            RawPayments.Columns["Bemerkungen"].ColumnName = "Kommentar";

            return RawPayments;
        }

        #endregion

        #region Customer methodringok
        /// <summary>
        /// Lekérdezi az adott Customert a repository alapján.
        /// Használ egy cache-t.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Customer.Customer GetCustomer(int id)
        {
            Customer.Customer cust = null;
            Customer.Customer cacheCustomer = Customers.FirstOrDefault(c => c.ID == id);

            // Only customers that were found are cached, so an unknown id goes to the database on
            // every call.
            if (cacheCustomer == null)
            {
                cust = CustomerMan.GetCustomerByID(id);
                if (cust != null) Customers.Add(cust);
            }
            return cust ?? cacheCustomer;

        }
        #endregion

        #region Report functions

        /// <summary>
        /// Visszaadja a befizetések összegét
        /// </summary>
        /// <param name="PaymentsData"></param>
        /// <returns></returns>
        internal static float GetTotalPayed(DataTable PaymentsData)
        {
            float total = 0;
            if (PaymentsData!=null)
            {
                if (PaymentsData.Rows.Count>0)
                {
                    for (int i=0;i<PaymentsData.Rows.Count;i++)
                    {
                        // Adds the second column (index 1) of each row, e.g. payments of 100 and
                        // 25.5 give 125.5. A null or empty table gives 0. Summing in float can
                        // round large totals.
                        total = total + Convert.ToSingle(PaymentsData.Rows[i].ItemArray[1]);
                    }
                }
            }
            return total;
        }
        #endregion

    }
}
