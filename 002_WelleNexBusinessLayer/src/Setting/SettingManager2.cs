/*
 * Loads application settings, standard texts, pick lists and employee surnames from the database
 * into in-memory caches, and serves them through typed getters, counter helpers and per-document
 * default text lookups. The constructor creates the empty caches and calls ReadValuesFromDatabase,
 * which clears them, reloads employees, reads the Settings, StandardTexts and Lists tables, and
 * seeds four print template texts that are not yet present. Most getters read only the cached
 * Store, keyed as section + "-" + key, so a database change shows up there only after another
 * reload. The document number methods instead read and write Settings directly through
 * GetValueFromDB and WriteSingleValueToDatabase, and lowering a counter is first checked against
 * the matching document table.
 */
namespace WelleNex.BusinessLayer.Setting
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data.OleDb;
    using System.Linq;
    using WelleNex.BusinessLayer.Common;
    using WelleNex.BusinessLayer.StandardTexts;

    /// <summary>
    /// Each instance keeps its own caches, so a value written through one instance, or straight to
    /// the database, reaches another instance's getters only after that instance runs
    /// ReadValuesFromDatabase.
    /// </summary>
    public class SettingManager2 : BaseManager
    {
        /// <summary>
        /// Its three members share their names with three of the section values that
        /// ReadValuesFromDatabase matches in the Lists table.
        /// </summary>
        public enum ListSection
        {
            CustomerGroup,
            ProductCategory,
            DistributorGroup
        }

        /// <summary>
        /// Used for the read query and stored on each loaded Setting as TableName, while the write
        /// and lookup queries name the Settings table literally, so renaming the constant alone
        /// would split reads from writes.
        /// </summary>
        private const String SettingsTableName = "Settings";

        /// <summary>
        /// Holds Setting objects keyed by their FullKey. Being a Hashtable, its indexer returns
        /// null for a key it lacks, and the getters turn that null into their defaults through the
        /// as Setting cast instead of catching an exception.
        /// </summary>
        private Hashtable Store { get; set; }

        /// <summary>
        /// Keyed by StandardTexts.FullKey; GetDefaultText and GetValueStandardText look entries up
        /// as category + "-" + key, so they find an entry only where FullKey has that form. Unlike
        /// Store, its indexer throws for an unknown key.
        /// </summary>
        private Dictionary<String, StandardTexts> StandardTextStore { get; set; }

        /// <summary>
        /// This and the list stores below are filled from Lists rows whose Section matches, in row
        /// order, with each value kept once; the public getters hand out sorted copies.
        /// </summary>
        private List<String> CustomerCountryStore { get; set; }

        private List<String> CustomerGroupStore { get; set; }

        private List<String> CustomerSalutationStore { get; set; }

        private List<String> ProductCategoryStore { get; set; }

        private List<String> ProductUnitStore { get; set; }

        private List<String> DistributorGroupStore { get; set; }

        private List<String> CarrierGroupStore { get; set; }

        /// <summary>
        /// Filled only by ReloadEmployeeStore from the surname column of Employees; duplicate
        /// surnames are kept, unlike in the Lists stores.
        /// </summary>
        private List<String> EmployeeStore { get; set; }

        private List<String> ZahlungsartenStore { get; set; }

        private List<String> PackmittelStore { get; set; }

        private List<String> ArtikeltypStore { get; set; }

        private List<String> VorlagenStore { get; set; }

        private List<String> AbteilungStore { get; set; }

        private List<String> EingangsrechnungGruppeStore { get; set; }

        /// <summary>
        /// All stores are created before ReadValuesFromDatabase runs, because that method clears
        /// each of them first; a failed load makes the constructor throw, so no half-built instance
        /// is returned.
        /// </summary>
        public SettingManager2(String dbPath)
            : base(dbPath)
        {
            this.Store = new Hashtable();
            this.StandardTextStore = new Dictionary<String, StandardTexts>();
            this.CustomerCountryStore = new List<String>();
            this.CustomerGroupStore = new List<String>();
            this.CustomerSalutationStore = new List<String>();
            this.ProductCategoryStore = new List<String>();
            this.ProductUnitStore = new List<String>();
            this.DistributorGroupStore = new List<String>();
            this.CarrierGroupStore = new List<String>();
            this.EmployeeStore = new List<String>();
            this.ZahlungsartenStore = new List<String>();
            this.PackmittelStore = new List<String>();
            this.ArtikeltypStore = new List<String>();
            this.VorlagenStore = new List<String>();
            this.AbteilungStore = new List<String>();
            this.EingangsrechnungGruppeStore = new List<String>();

            this.ReadValuesFromDatabase();
        }

        /// <summary>
        /// Clearing first makes a repeated call replace the cached data instead of adding to it. If
        /// a read fails midway, the stores keep whatever was loaded before the failure and the
        /// exception is rethrown.
        /// </summary>
        public void ReadValuesFromDatabase()
        {
            this.Store.Clear();
            this.StandardTextStore.Clear();
            this.CustomerCountryStore.Clear();
            this.CustomerGroupStore.Clear();
            this.CustomerSalutationStore.Clear();
            this.ProductCategoryStore.Clear();
            this.ProductUnitStore.Clear();
            this.DistributorGroupStore.Clear();
            this.CarrierGroupStore.Clear();
            this.EmployeeStore.Clear();
            this.ZahlungsartenStore.Clear();
            this.PackmittelStore.Clear();
            this.ArtikeltypStore.Clear();
            this.VorlagenStore.Clear();
            this.AbteilungStore.Clear();
            this.EingangsrechnungGruppeStore.Clear();

            try
            {
                // Called before OpenConnection because ReloadEmployeeStore opens and closes the
                // connection itself; it also swallows its own errors, so a failed employee read
                // does not stop the settings load.
                ReloadEmployeeStore();
                LowDA.OpenConnection();

                var query = String.Format("SELECT [Section], [Key], [Val] FROM {0}", SettingsTableName);
                var dt = LowDA.GetDataTable(query);

                if (dt.Rows.Count != 0)
                {
                    for (var i = 0; i < dt.Rows.Count; i++)
                    {
                        // Columns are taken by position, in the order of the SELECT list: Section,
                        // Key, Val. A NULL cell becomes an empty string through DBNull.ToString.
                        // The empty IniFilePath and the table name mark the entry as coming from
                        // the database.
                        var setting = new Setting
                        {
                            Section = dt.Rows[i].ItemArray[0].ToString(),
                            Key = dt.Rows[i].ItemArray[1].ToString(),
                            Value = dt.Rows[i].ItemArray[2].ToString(),
                            IniFilePath = String.Empty,
                            TableName = SettingsTableName
                        };

                        // Hashtable.Add throws on a key already present, so this check keeps the
                        // first row for a repeated Section and Key and ignores later ones instead
                        // of aborting the load.
                        if (!this.Store.Contains(setting.FullKey))
                        {
                            this.Store.Add(setting.FullKey, setting);
                        }
                    }
                }

                query = String.Format("SELECT [ID], [Category], [Key], [Val] FROM StandardTexts");
                var dtST = LowDA.GetDataTable(query);

                if (dtST.Rows.Count != 0)
                {
                    for (var i = 0; i < dtST.Rows.Count; i++)
                    {
                        var st = new StandardTexts
                                     {
                                         ID = dtST.Rows[i].ItemArray[0].ToString().ToInteger(),
                                         Category = dtST.Rows[i].ItemArray[1].ToString(),
                                         Key = dtST.Rows[i].ItemArray[2].ToString(),
                                         Val = dtST.Rows[i].ItemArray[3].ToString()
                                     };

                        // As with Store, the first row for a given FullKey wins and later
                        // duplicates are skipped.
                        if (!this.StandardTextStore.ContainsKey(st.FullKey))
                        {
                            this.StandardTextStore.Add(st.FullKey, st);
                        }
                    }
                }

                query = String.Format("SELECT [Section],[Val] FROM Lists");
                var dtLists = LowDA.GetDataTable(query);
                if (dtLists.Rows.Count != 0)
                {
                    for (var i = 0; i < dtLists.Rows.Count; i++)
                    {
                        String country;
                        String customerGroup;
                        String salutation;
                        String productCategory;
                        String productUnit;
                        String distributorGroup;
                        String carrierGroup;
                        String zahlungsart;
                        String packmittel;
                        String artikeltyp;
                        String vorlage;
                        String abteilung;
                        String eingangsrechnungGruppe;
                        // Routes each Lists row by its Section text to one store; sections with no
                        // case here are ignored. For example a row ("Packmittel", "X") adds "X" to
                        // PackmittelStore unless "X" is already there.
                        switch (dtLists.Rows[i].ItemArray[0].ToString())
                        {
                            case "CustomerCountry":
                                country = dtLists.Rows[i].ItemArray[1].ToString();
                                if (!this.CustomerCountryStore.Contains(country))
                                {
                                    this.CustomerCountryStore.Add(country);
                                }
                                break;
                            case "CustomerGroup":
                                customerGroup = dtLists.Rows[i].ItemArray[1].ToString();
                                if (!this.CustomerGroupStore.Contains(customerGroup))
                                {
                                    this.CustomerGroupStore.Add(customerGroup);
                                }
                                break;
                            case "CustomerSalutation":
                                salutation = dtLists.Rows[i].ItemArray[1].ToString();
                                if (!this.CustomerSalutationStore.Contains(salutation))
                                {
                                    this.CustomerSalutationStore.Add(salutation);
                                }
                                break;
                            case "ProductCategory":
                                productCategory = dtLists.Rows[i].ItemArray[1].ToString();
                                if (!this.ProductCategoryStore.Contains(productCategory))
                                {
                                    this.ProductCategoryStore.Add(productCategory);
                                }
                                break;
                            case "ProductUnit":
                                productUnit = dtLists.Rows[i].ItemArray[1].ToString();
                                if (!this.ProductUnitStore.Contains(productUnit))
                                {
                                    this.ProductUnitStore.Add(productUnit);
                                }
                                break;
                            case "DistributorGroup":
                                distributorGroup = dtLists.Rows[i].ItemArray[1].ToString();
                                if (!this.DistributorGroupStore.Contains(distributorGroup))
                                {
                                    this.DistributorGroupStore.Add(distributorGroup);
                                }
                                break;
                            case "CarrierGroup":
                                carrierGroup = dtLists.Rows[i].ItemArray[1].ToString();
                                if (!this.CarrierGroupStore.Contains(carrierGroup))
                                {
                                    this.CarrierGroupStore.Add(carrierGroup);
                                }
                                break;
                            case "Zahlungsart":
                                zahlungsart = dtLists.Rows[i].ItemArray[1].ToString();
                                if (!this.ZahlungsartenStore.Contains(zahlungsart))
                                {
                                    this.ZahlungsartenStore.Add(zahlungsart);
                                }
                                break;
                            case "Packmittel":
                                packmittel = dtLists.Rows[i].ItemArray[1].ToString();
                                if (!this.PackmittelStore.Contains(packmittel))
                                {
                                    this.PackmittelStore.Add(packmittel);
                                }
                                break;
                            case "Artikeltyp":
                                artikeltyp = dtLists.Rows[i].ItemArray[1].ToString();
                                if (!this.ArtikeltypStore.Contains(artikeltyp))
                                {
                                    this.ArtikeltypStore.Add(artikeltyp);
                                }
                                break;
                            case "Vorlagen":
                                vorlage = dtLists.Rows[i].ItemArray[1].ToString();
                                if (!this.VorlagenStore.Contains(vorlage))
                                {
                                    this.VorlagenStore.Add(vorlage);
                                }
                                break;
                            case "Abteilung":
                                abteilung = dtLists.Rows[i].ItemArray[1].ToString();
                                if (!this.AbteilungStore.Contains(abteilung))
                                {
                                    this.AbteilungStore.Add(abteilung);
                                }
                                break;
                            case "EingangsrechnungGruppe":
                                eingangsrechnungGruppe = dtLists.Rows[i].ItemArray[1].ToString();
                                if (!this.EingangsrechnungGruppeStore.Contains(eingangsrechnungGruppe))
                                {
                                    this.EingangsrechnungGruppeStore.Add(eingangsrechnungGruppe);
                                }
                                break;
                        }
                    }
                }

                // Seeds four print template texts in the Druckvorlage section. Each is added to
                // the cache and written to Settings only when no such key was loaded, so an
                // existing value is never overwritten. These writes come after all three table
                // reads, and each one opens and closes the connection on its own.
                var s = new Setting("Druckvorlage", "BruttoText", "Gesamtbetrag", String.Empty, SettingsTableName);
                if (!this.Store.ContainsKey(s.FullKey))
                {
                    this.Store.Add(s.FullKey, s);
                    this.WriteSingleValueToDatabase(s);
                }

                s = new Setting("Druckvorlage", "NettoText", "Netto", String.Empty, SettingsTableName);
                if (!this.Store.ContainsKey(s.FullKey))
                {
                    this.Store.Add(s.FullKey, s);
                    this.WriteSingleValueToDatabase(s);
                }

                s = new Setting("Druckvorlage", "MwSt.TextProz", "% MwSt", String.Empty, SettingsTableName);
                if (!this.Store.ContainsKey(s.FullKey))
                {
                    this.Store.Add(s.FullKey, s);
                    this.WriteSingleValueToDatabase(s);
                }

                s = new Setting("Druckvorlage", "MwSt.TextSum", "Summe MwSt", String.Empty, SettingsTableName);
                if (!this.Store.ContainsKey(s.FullKey))
                {
                    this.Store.Add(s.FullKey, s);
                    this.WriteSingleValueToDatabase(s);
                }
            }
            catch (Exception ex)
            {
                // Callers receive a plain Exception with the original message; the original
                // exception, with its type and stack trace, is kept as InnerException.
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                LowDA.CloseConnection();
            }
        }

        /// <summary>
        /// Can be called alone to refresh the employee names without reloading the settings. Any
        /// failure is swallowed: if OpenConnection throws, the old list stays as it was; if the
        /// read fails after the clear, the list is left empty.
        /// </summary>
        public void ReloadEmployeeStore()
        {
            try
            {
                LowDA.OpenConnection();

                this.EmployeeStore.Clear();

                var query = "SELECT ID, Nachname FROM Employees";
                var dt = LowDA.GetDataTable(query);
                for (var i = 0; i < dt.Rows.Count; i++)
                {
                    // Only the second column, Nachname, is stored.
                    this.EmployeeStore.Add(dt.Rows[i].ItemArray[1].ToString());
                }
            }
            catch
            {
            }
            finally
            {
                LowDA.CloseConnection();
            }
        }

        /// <summary>
        /// Returns a new list sorted with the default, culture-sensitive string comparer, so
        /// callers may change it without affecting the cache.
        /// </summary>
        public List<String> GetEmployees()
        {
            return (from x in EmployeeStore orderby x select x).ToList();
        }

        /// <summary>
        /// Matches Category exactly and case-sensitively and orders the hits by Val; an unknown
        /// category gives an empty list.
        /// </summary>
        public List<StandardTexts> GetByCategory(String pCategoryName)
        {
            var list =
                from x in this.StandardTextStore.Values
                where x.Category == pCategoryName
                orderby x.Val
                select x;

            return list.ToList();
        }

        /// <summary>
        /// The database write comes first, so if it throws the cache keeps its old entry. The cache
        /// key is the literal "Viewer-ZoomFactor", which GetZoomFaktor reads back.
        /// </summary>
        public void WriteZoomFaktor(String pZoomFaktor)
        {
            var setting = new Setting("Viewer", "ZoomFactor", pZoomFaktor);
            this.WriteSingleValueToDatabase(setting);
            this.Store["Viewer-ZoomFactor"] = setting;
        }

        public double GetZoomFaktor()
        {
            var setting = this.Store["Viewer-ZoomFactor"] as Setting;
            if (setting != null)
            {
                return Convert.ToDouble(setting.Value);
            }

            return 100;
        }

        /// <summary>
        /// True only when Extra-Round5 holds exactly "1"; no entry, "0", "true" or " 1" all give
        /// false.
        /// </summary>
        public Boolean IsSwiss()
        {
            var setting = this.Store["Extra-Round5"] as Setting;
            if (setting != null)
            {
                return setting.Value == "1";
            }

            return false;
        }

        /// <summary>
        /// Same rule as IsSwiss, applied to the Document-Maturity entry.
        /// </summary>
        public Boolean ShowMaturity()
        {
            var setting = this.Store["Document-Maturity"] as Setting;
            if (setting != null)
            {
                return setting.Value == "1";
            }

            return false;
        }

        // REPORT

        public String GetActiveTemplate()
        {
            // In remote mode the path is always Druckvorlage.lst in the user's Personal folder,
            // whether or not that file exists. Otherwise the AktiveVorlage entry of the Document
            // section in the ini file at CommonCode.WELLENEX_INI_PATH is used, and
            // CommonCode.MAIN_REPORT_FILE replaces it whenever File.Exists is false, which also
            // covers an empty or null path.
            var result = String.Empty;
            if (CommonCode.IS_REMOTE)
            {
                // when the report for remote client is created report has to be loaded locally - so don't use prog files
                var folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                result = System.IO.Path.Combine(folder, "Druckvorlage.lst");
            }
            else
            {
                result = Utility.GetIniValue("Document", "AktiveVorlage", CommonCode.WELLENEX_INI_PATH);
                if (!System.IO.File.Exists(result))
                    result = CommonCode.MAIN_REPORT_FILE;
            }
            return result;
        }

        /// <summary>
        /// Writes the ini entry that GetActiveTemplate reads in local mode and returns the result
        /// of Utility.WriteIniValue; in remote mode GetActiveTemplate does not read this entry.
        /// </summary>
        public Boolean SetActiveTemplate(String file)
        {
            return Utility.WriteIniValue("Document", "AktiveVorlage", file, CommonCode.WELLENEX_INI_PATH);
        }

        /// <summary>
        /// Lowers a counter string by one while keeping its leading zeros. Traced: "0010" has two
        /// leading zeros, parses to 10 and drops to 9; the number lost a digit and had zeros, so a
        /// third zero is added, giving "0009". "10" gives "9", because with no leading zeros the
        /// width is not kept. Text that does not parse as an Int32, including an empty string,
        /// gives "1".
        /// </summary>
        public static String DowngradeNumberString(String value)
        {
            var counter = 0;
            for (var i = 0; i < value.Length; i++)
            {
                // Counts zeros only up to the first other character.
                if (value[i].Equals('0'))
                    counter++;
                else
                    break;
            }

            int n;
            if (int.TryParse(value, out n))
            {
                var oldLength = n.ToString().Length;
                // Values of 1 or below are not lowered, so "0001" stays "0001".
                if (n > 1)
                {
                    n--;
                }

                // wenn z.B.: von 10 auf 9 herunter gesetzt wird aus 1 musste eine 9 werden
                if (n.ToString().Length < oldLength && counter > 0)
                    counter++;

                var result = "";
                for (var i = 0; i < counter; i++)
                {
                    result += "0";
                }
                // Reached only when the parsed value was 0 or negative; it is then raised to 1, so
                // "-5" gives "1".
                if (n < 1)
                    n = 1;

                result += n.ToString();

                return result;
            }
            else
                return "1";
        }

        /// <summary>
        /// Raises a counter string by one while keeping its width where the leading zeros allow.
        /// Traced: "0009" has three zeros and 9 becomes 10, one digit longer, so one zero is
        /// dropped, giving "0010"; "0099" gives "0100". With no leading zeros "9" gives "10", since
        /// the counter goes to -1 and the zero loop does not run. Unparsable text, or digits beyond
        /// the Int32 range, give "1".
        /// </summary>
        public static String UpgradeNumberString(String value)
        {
            var counter = 0;
            for (var i = 0; i < value.Length; i++)
            {
                if (value[i].Equals('0'))
                    counter++;
                else
                    break;
            }

            int n;
            if (int.TryParse(value, out n))
            {
                var oldLength = n.ToString().Length;
                n++;

                // The added digit takes the place of one leading zero.
                if (n.ToString().Length > oldLength)
                    counter--;

                var result = "";
                for (var i = 0; i < counter; i++)
                {
                    result += "0";
                }

                if (n < 1)
                    n = 1;

                result += n.ToString();

                return result;
            }
            else
                return "1";
        }

        /// <summary>
        /// Returns the Val of the Lists row with the given ID. Any failure is passed to
        /// ExceptionHandler.Handler with a German message naming the ID and turned into a null
        /// result instead of an exception. A null from GetSingleResult casts to null, while a
        /// DBNull cell makes the cast throw and so also ends in the catch.
        /// </summary>
        public string get_list_value(int id)
        {
            try
            {
                var query = String.Format("select [Val] from Lists where ID={0}", id);
                LowDA.OpenConnection();
                return (string)LowDA.GetSingleResult(query);
            }
            catch (Exception ex)
            {
                var message = String.Format("Der Eintrag mit der ID={0},konnte nicht aus der Tabelle 'Lists' geladen werden", id);
                ExceptionHandler.Handler.HandleException(message, ex, false);
                return null;
            }
            finally
            {
                LowDA.CloseConnection();
            }
        }

        /// <summary>
        /// Resolves a default text in two steps. The Store entry "Document" + type + "-" + category
        /// holds the chosen text's key, and category + "-" + that value then finds the text in
        /// StandardTextStore. For type "X", category "EndText" and a stored value "A", the key
        /// "DocumentX-EndText" leads to "EndText-A", whose Val is returned. If either entry is
        /// absent the result is an empty string.
        /// </summary>
        private String GetDefaultText(String pDocumentType, String pCategory)
        {
            string result = "";
            var setting = this.Store["Document" + pDocumentType + "-" + pCategory] as Setting;
            if (setting != null)
            {
                var key = pCategory + "-" + setting.Value;
                if (this.StandardTextStore.ContainsKey(key))
                {
                    result = this.StandardTextStore[key].Val;
                }
            }

            return result;

        }

        /// <summary>
        /// Doubles each single quote so the value stays inside a quoted SQL literal: "O'Neil"
        /// becomes "O''Neil". A null passes through, and String.Format then renders it as an empty
        /// string.
        /// </summary>
        private static String EscapeSql(String value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Upserts one row of Settings: a SELECT on Section and Key decides between UPDATE and
        /// INSERT. Only the database changes; callers that rely on the cache must update Store
        /// themselves, as WriteZoomFaktor does. The result is true only when exactly one row was
        /// affected, so an update that hits two rows with the same Section and Key returns false.
        /// Failures are rethrown as a plain Exception, and the connection is still closed.
        /// </summary>
        private Boolean WriteSingleValueToDatabase(Setting setting)
        {
            var result = 0;
            try
            {
                LowDA.OpenConnection();
                String query;

                query = String.Format("SELECT [Val] FROM Settings WHERE [Section] = '{0}' AND [Key] = '{1}'", EscapeSql(setting.Section), EscapeSql(setting.Key));
                var dt = LowDA.GetDataTable(query);
                query = "";
                if (dt.Rows.Count != 0)
                {
                    query = String.Format("UPDATE Settings SET [Val] = '{0}' WHERE [Section] = '{1}' AND [Key] = '{2}'", EscapeSql(setting.Value), EscapeSql(setting.Section), EscapeSql(setting.Key));
                }
                else
                {
                    query = String.Format("INSERT INTO Settings ([Section], [Key], [Val]) VALUES ('{0}', '{1}', '{2}') ", EscapeSql(setting.Section), EscapeSql(setting.Key), EscapeSql(setting.Value));
                }

                if (query != "")
                    result = LowDA.ExecuteNonQuery(query);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                LowDA.CloseConnection();
            }

            return (result == 1);
        }

        /// <summary>
        /// Joins the subject prefix and the current counter, both read straight from Settings
        /// rather than the cache, so a counter just raised by UpdateDefaultStartNumberInvoice is
        /// already included. A prefix "P" and counter "0042" give "P0042"; absent entries
        /// contribute empty strings.
        /// </summary>
        public string GetDefaultBetreffDokumentInvoice()
        {
            var subject = GetValueFromDB("Document-InvoiceSubject");
            var startNumber = GetValueFromDB("Document-StartInvoiceNr");
            return subject + startNumber;
        }

        /// <summary>
        /// Same joining as for invoices, with the offer subject and counter.
        /// </summary>
        public string GetDefaultBetreffDokumentOffers()
        {
            var subject = GetValueFromDB("Document-OfferSubject");
            var startNumber = GetValueFromDB("Document-StartOfferNr");
            return subject + startNumber;
        }

        /// <summary>
        /// Same joining, with the order subject and counter.
        /// </summary>
        public string GetDefaultBetreffDokumentOrder()
        {
            var subject = GetValueFromDB("Document-OrderSubject");
            var startNumber = GetValueFromDB("Document-StartOrderNr");
            return subject + startNumber;
        }

        /// <summary>
        /// Same joining, with the delivery note subject and counter.
        /// </summary>
        public string GetDefaultBetreffDokumentDeliveryNote()
        {
            var subject = GetValueFromDB("Document-DeliveryNoteSubject");
            var startNumber = GetValueFromDB("Document-StartDeliveryNoteNr");
            return subject + startNumber;
        }

        /// <summary>
        /// Same joining, with the credit note subject and counter.
        /// </summary>
        public string GetDefaultBetreffDokumentCreditNote()
        {
            var subject = GetValueFromDB("Document-CreditNoteSubject");
            var startNumber = GetValueFromDB("Document-StartCreditNoteNr");
            return subject + startNumber;
        }

        /// <summary>
        /// Same joining, with the Bestellung subject and counter.
        /// </summary>
        public string GetDefaultBetreffDokumentBestellung()
        {
            var subject = GetValueFromDB("Document-BestellungSubject");
            var startNumber = GetValueFromDB("Document-StartBestellungNr");
            return subject + startNumber;
        }

        /// <summary>
        /// Reads the counter from Settings, raises it with UpgradeNumberString and writes it back,
        /// so "0099" becomes "0100". Store is not updated, so GetValue for this key keeps returning
        /// the old value until the next ReadValuesFromDatabase. An absent entry reads as an empty
        /// string, which UpgradeNumberString turns into "1".
        /// </summary>
        public void UpdateDefaultStartNumberInvoice()
        {
            var currentNumber = GetValueFromDB("Document-StartInvoiceNr");
            var nextNumber = UpgradeNumberString(currentNumber);
            var setting = new Setting("Document", "StartInvoiceNr", nextNumber);
            this.WriteSingleValueToDatabase(setting);
        }

        /// <summary>
        /// Same steps as for invoices, for the offer counter.
        /// </summary>
        public void UpdateDefaultStartNumberOffers()
        {
            var currentNumber = GetValueFromDB("Document-StartOfferNr");
            var nextNumber = UpgradeNumberString(currentNumber);
            var setting = new Setting("Document", "StartOfferNr", nextNumber);
            this.WriteSingleValueToDatabase(setting);
        }

        /// <summary>
        /// Same steps, for the order counter.
        /// </summary>
        public void UpdateDefaultStartNumberOrder()
        {
            var currentNumber = GetValueFromDB("Document-StartOrderNr");
            var nextNumber = UpgradeNumberString(currentNumber);
            var setting = new Setting("Document", "StartOrderNr", nextNumber);
            this.WriteSingleValueToDatabase(setting);
        }

        /// <summary>
        /// Same steps, for the delivery note counter.
        /// </summary>
        public void UpdateDefaultStartNumberDeliveryNote()
        {
            var currentNumber = GetValueFromDB("Document-StartDeliveryNoteNr");
            var nextNumber = UpgradeNumberString(currentNumber);
            var setting = new Setting("Document", "StartDeliveryNoteNr", nextNumber);
            this.WriteSingleValueToDatabase(setting);
        }

        /// <summary>
        /// Same steps, for the credit note counter.
        /// </summary>
        public void UpdateDefaultStartNumberCreditNote()
        {
            var currentNumber = GetValueFromDB("Document-StartCreditNoteNr");
            var nextNumber = UpgradeNumberString(currentNumber);
            var setting = new Setting("Document", "StartCreditNoteNr", nextNumber);
            this.WriteSingleValueToDatabase(setting);
        }

        /// <summary>
        /// Same steps, for the Bestellung counter.
        /// </summary>
        public void UpdateDefaultStartNumberBestellung()
        {
            var currentNumber = GetValueFromDB("Document-StartBestellungNr");
            var nextNumber = UpgradeNumberString(currentNumber);
            var setting = new Setting("Document", "StartBestellungNr", nextNumber);
            this.WriteSingleValueToDatabase(setting);
        }

        /// <summary>
        /// Lowers the invoice counter only when the lower number is free. The candidate from
        /// DowngradeNumberString is joined to the invoice subject and looked up in
        /// InRptHeads.Betreff; if such a row exists, the old value is written back unchanged. With
        /// subject "P" and counter "0010", the candidate "0009" is kept only if no row has Betreff
        /// "P0009".
        /// </summary>
        public void DowngradeDefaultStartNumberInvoice()
        {
            var old = GetValueFromDB("Document-StartInvoiceNr");
            var newValue = old;
            try
            {
                var downGrade = DowngradeNumberString(old);
                // Only the subject is escaped; the candidate consists of zeros and the digits of a
                // positive Int32, so it holds no quote.
                var query = String.Format("Select [Betreff] FROM InRptHeads WHERE [Betreff]='{0}{1}'", EscapeSql(GetValueFromDB("Document-InvoiceSubject")), downGrade);
                // OpenConnection follows the two GetValueFromDB calls because each of those opens
                // and closes the connection itself.
                LowDA.OpenConnection();
                var reader = LowDA.GetDataReaderSingleRowReaded(query);
                if (!reader.HasRows)
                {
                    newValue = downGrade;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                LowDA.CloseConnection();
            }

            // WriteSingleValueToDatabase opens its own connection after the check's connection was
            // closed in finally; the row is written even when newValue equals the old value.
            var setting = new Setting("Document", "StartInvoiceNr", newValue);
            this.WriteSingleValueToDatabase(setting);
        }

        /// <summary>
        /// Same check as for invoices, against OffRptHeads and the offer subject.
        /// </summary>
        public void DowngradeDefaultStartNumberOffers()
        {
            var old = GetValueFromDB("Document-StartOfferNr");
            var newValue = old;
            try
            {
                var downGrade = DowngradeNumberString(old);
                var query = String.Format("Select [Betreff] FROM OffRptHeads WHERE [Betreff]='{0}{1}'", EscapeSql(GetValueFromDB("Document-OfferSubject")), downGrade);
                LowDA.OpenConnection();
                var reader = LowDA.GetDataReaderSingleRowReaded(query);
                if (!reader.HasRows)
                {
                    newValue = downGrade;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                LowDA.CloseConnection();
            }

            var setting = new Setting("Document", "StartOfferNr", newValue);
            this.WriteSingleValueToDatabase(setting);
        }

        /// <summary>
        /// Same check, against DokumentAuftrag and the order subject.
        /// </summary>
        public void DowngradeDefaultStartNumberOrder()
        {
            var old = GetValueFromDB("Document-StartOrderNr");
            var newValue = old;
            try
            {
                var downGrade = DowngradeNumberString(old);
                var query = String.Format("Select [Betreff] FROM DokumentAuftrag WHERE [Betreff]='{0}{1}'", EscapeSql(GetValueFromDB("Document-OrderSubject")), downGrade);
                LowDA.OpenConnection();
                var reader = LowDA.GetDataReaderSingleRowReaded(query);
                if (!reader.HasRows)
                {
                    newValue = downGrade;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                LowDA.CloseConnection();
            }

            var setting = new Setting("Document", "StartOrderNr", newValue);
            this.WriteSingleValueToDatabase(setting);
        }

        /// <summary>
        /// Same check, against DokumentLieferschein and the delivery note subject.
        /// </summary>
        public void DowngradeDefaultStartNumberDeliveryNote()
        {
            var old = GetValueFromDB("Document-StartDeliveryNoteNr");
            var newValue = old;
            try
            {
                var downGrade = DowngradeNumberString(old);
                var query = String.Format("Select [Betreff] FROM DokumentLieferschein WHERE [Betreff]='{0}{1}'", EscapeSql(GetValueFromDB("Document-DeliveryNoteSubject")), downGrade);
                LowDA.OpenConnection();
                var reader = LowDA.GetDataReaderSingleRowReaded(query);
                if (!reader.HasRows)
                {
                    newValue = downGrade;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                LowDA.CloseConnection();
            }

            var setting = new Setting("Document", "StartDeliveryNoteNr", newValue);
            this.WriteSingleValueToDatabase(setting);
        }

        /// <summary>
        /// Same check, against DokumentGutschrift and the credit note subject.
        /// </summary>
        public void DowngradeDefaultStartNumberCreditNote()
        {
            var old = GetValueFromDB("Document-StartCreditNoteNr");
            var newValue = old;
            try
            {
                var downGrade = DowngradeNumberString(old);
                var query = String.Format("Select [Betreff] FROM DokumentGutschrift WHERE [Betreff]='{0}{1}'", EscapeSql(GetValueFromDB("Document-CreditNoteSubject")), downGrade);
                LowDA.OpenConnection();
                var reader = LowDA.GetDataReaderSingleRowReaded(query);
                if (!reader.HasRows)
                {
                    newValue = downGrade;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                LowDA.CloseConnection();
            }

            var setting = new Setting("Document", "StartCreditNoteNr", newValue);
            this.WriteSingleValueToDatabase(setting);
        }

        /// <summary>
        /// Same check, against DokumentBestellung and the Bestellung subject.
        /// </summary>
        public void DowngradeDefaultStartNumberBestellung()
        {
            var old = GetValueFromDB("Document-StartBestellungNr");
            var newValue = old;
            try
            {
                var downGrade = DowngradeNumberString(old);
                var query = String.Format("Select [Betreff] FROM DokumentBestellung WHERE [Betreff]='{0}{1}'", EscapeSql(GetValueFromDB("Document-BestellungSubject")), downGrade);
                LowDA.OpenConnection();
                var reader = LowDA.GetDataReaderSingleRowReaded(query);
                if (!reader.HasRows)
                {
                    newValue = downGrade;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                LowDA.CloseConnection();
            }

            var setting = new Setting("Document", "StartBestellungNr", newValue);
            this.WriteSingleValueToDatabase(setting);
        }

        /// <summary>
        /// Unlike the Store getters, an unknown key makes the Dictionary indexer throw
        /// KeyNotFoundException rather than return null.
        /// </summary>
        public String GetValueStandardText(String pSection, String pKey)
        {
            return this.StandardTextStore[pSection + "-" + pKey].Val;
        }

        /// <summary>
        /// Returns null when there is no entry.
        /// </summary>
        public String GetValue(String pSection, String pKey)
        {
            var returnSetting = this.Store[pSection + "-" + pKey] as Setting;
            return returnSetting == null ? null : returnSetting.Value;
        }

        /// <summary>
        /// The default replaces only an absent entry; an existing empty value is returned as is.
        /// </summary>
        public String GetValue(String pSection, String pKey, String defaultValue)
        {
            var returnSetting = this.Store[pSection + "-" + pKey] as Setting;
            return returnSetting == null ? defaultValue : returnSetting.Value;
        }

        /// <summary>
        /// The default covers an absent or empty value. Other text goes through Convert.ToInt32, so
        /// both "abc" and "2.5" throw a FormatException.
        /// </summary>
        public Int32 GetValue(String pSection, String pKey, Int32 defaultValue)
        {
            var returnSetting = this.Store[pSection + "-" + pKey] as Setting;
            return returnSetting == null || string.IsNullOrEmpty(returnSetting.Value) ? defaultValue : Convert.ToInt32(returnSetting.Value);
        }

        /// <summary>
        /// A present entry is true only when it is exactly "1"; the default applies only when there
        /// is no entry.
        /// </summary>
        public Boolean GetValue(String pSection, String pKey, Boolean defaultValue)
        {
            var returnSetting = this.Store[pSection + "-" + pKey] as Setting;
            return returnSetting == null ? defaultValue : returnSetting.Value == "1";
        }

        /// <summary>
        /// Yields 1 or 0. The default is used only when there is no entry: none with true gives 1,
        /// while a present "yes" gives 0.
        /// </summary>
        public Int32 GetValueI(String pSection, String pKey, Boolean defaultValue)
        {
            String value;
            var returnSetting = this.Store[pSection + "-" + pKey] as Setting;
            if (returnSetting == null)
            {
                value = defaultValue ? "1" : "0";
            }
            else
            {
                value = returnSetting.Value;
            }

            return value == "1" ? 1 : 0;
        }

        /// <summary>
        /// For an absent entry returns a new Setting built from the default; it is not added to
        /// Store, so changing it does not reach the cache.
        /// </summary>
        public Setting GetValueSetting(String pSection, String pKey, String defaultValue)
        {
            var returnSetting = this.Store[pSection + "-" + pKey] as Setting;
            return returnSetting == null ? new Setting(pSection, pKey, defaultValue, String.Empty) : returnSetting;
        }

        /// <summary>
        /// Reads one Settings value straight from the database. The argument must be "Section-Key":
        /// it is split at '-' and only the first two parts are used, so "Document-StartInvoiceNr"
        /// queries Section "Document" and Key "StartInvoiceNr", while "A-B-C" would query Key "B".
        /// No row or a NULL value yields an empty string.
        /// </summary>
        private String GetValueFromDB(String pKeyValuePair)
        {
            try
            {
                LowDA.OpenConnection();

                // The argument checks run after OpenConnection; the finally still closes the
                // connection, and the catch below rewraps the ArgumentNullException as a plain
                // Exception.
                if (String.IsNullOrEmpty(pKeyValuePair))
                    throw new ArgumentNullException("pKeyValuePair",
                                                    "Die Variable ist unbekannt, fehlerhaft oder unvollständig.");

                if (pKeyValuePair.IndexOf("-") == -1)
                    throw new ArgumentNullException("pKeyValuePair",
                                                    "Die Variable hat ein falsches Format.");

                var returnString = "";
                var sqlTemplate = "SELECT [Val] FROM Settings WHERE [Section] = '{0}' AND [Key] = '{1}'";
                object result = null;
                var split = pKeyValuePair.Split('-');
                var query = String.Format(sqlTemplate, split[0], split[1]);
                result = LowDA.GetSingleResult(query);

                if (result != null && result != DBNull.Value)
                    returnString = (String)result;

                return returnString;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                LowDA.CloseConnection();
            }
        }

        /// <summary>
        /// Goes through the Int32 GetValue overload, so an absent or empty entry counts as 0, "01"
        /// parses to 1 and counts as used, and non-numeric text throws.
        /// </summary>
        public Boolean IsExtraTextUsed()
        {
            var isUsed = GetValue("Application", "UserExtraText", 0);
            return isUsed == 1;
        }

        /// <summary>
        /// The default covers an absent entry; the check below also replaces an empty or
        /// all-whitespace value with "ExtraText".
        /// </summary>
        public String GetExtraText()
        {
            var extraText = GetValue("UserVariables", "ExtraText", "ExtraText");
            return string.IsNullOrEmpty(extraText.Trim()) ? "ExtraText" : extraText;
        }

        /// <summary>
        /// Gibt TRUE bei Nettopreis
        /// Gibt FALSE bei Bruttopreis
        /// </summary>
        /// <returns></returns>
        public Boolean GetPreiseAreNetto()
        {
            // An absent NettGross entry defaults to "1", so prices count as gross; any value other
            // than "0" gives false.
            var setting = GetValueSetting("Document", "NettGross", "1");
            return setting.Value == "0";

        }

        /// <summary>
        /// Gibt TRUE bei steuerfrei (kein % MwSt)
        /// Gibt FALSE bei Standadwert von %MwSt im Product
        /// </summary>
        /// <returns></returns>
        public Boolean IstKleinunternehmer()
        {
            // Reads the key as spelled, "Extra-MicroEnterprice"; only the value "1" gives true,
            // and an absent entry gives false.
            bool result;
            var setting = this.Store["Extra-MicroEnterprice"] as Setting;
            if (setting == null)
            {
                result = false;
            }
            else
            {
                result = setting.Value == "1";
            }

            return result;
        }

        /// <summary>
        /// String form of IstKleinunternehmer, "1" or "0".
        /// </summary>
        public String IstKleinunternehmerStr()
        {
            return IstKleinunternehmer() ? "1" : "0";
        }

        /// <summary>
        /// Null or empty gives "Arial".
        /// </summary>
        public String GetDefaultFont()
        {
            var val = GetValue("ProdListRtf", "FontName");
            return String.IsNullOrEmpty(val) ? "Arial" : val;
        }

        /// <summary>
        /// Returns the size as stored text, without checking that it is numeric; null or empty
        /// gives "9".
        /// </summary>
        public String GetDefaultFontSize()
        {
            var val = GetValue("ProdListRtf", "FontSize");
            return String.IsNullOrEmpty(val) ? "9" : val;
        }

        /// <summary>
        /// Always returns exactly three rates, for Val1, Val2 and Val3 in that order, with "0" for
        /// any entry that is absent or empty. Both branches of the loop end the same way, since
        /// GetValue returns null for an unknown key. For Val1 "19", Val2 empty and Val3 absent the
        /// result is 19, 0, 0.
        /// </summary>
        public List<String> GetMwSt()
        {
            var value = new List<String>();
            var listVat = new[] { "Val1", "Val2" };

            foreach (var keyVat in listVat)
            {
                if (Store.Contains("VAT-" + keyVat))
                {
                    if (string.IsNullOrEmpty(GetValue("VAT", keyVat)))
                        value.Add("0");
                    else
                        value.Add(GetValue("VAT", keyVat));
                }
                else
                {
                    var vat = GetValue("VAT", keyVat);
                    value.Add(vat ?? "0");
                }
            }

            if (Store.Contains("VAT-Val3"))
                if (string.IsNullOrEmpty(GetValue("VAT", "Val3")))
                    value.Add("0");
                else
                    value.Add(GetValue("VAT", "Val3"));
            else
                value.Add("0");

            return value;
        }

        /// <summary>
        /// Returns null when VAT-Default is absent, unlike GetMwSt, which fills in "0".
        /// </summary>
        public String GetDefaultMwSt()
        {
            return GetValue("VAT", "Default");
        }

        /// <summary>
        /// Like the other list getters below, returns a new sorted copy, so callers can change it
        /// without touching the cached store.
        /// </summary>
        public List<String> GetCustomerCountrys()
        {
            return (from x in CustomerCountryStore orderby x select x).ToList();
        }

        public List<String> GetDistributorGroups()
        {
            return (from x in DistributorGroupStore orderby x select x).ToList();
        }

        public List<String> GetCarrierGroups()
        {
            return (from x in CarrierGroupStore orderby x select x).ToList();
        }

        public List<String> GetCustomerGroups()
        {
            return (from x in CustomerGroupStore orderby x select x).ToList();
        }

        public List<String> GetCustomerSalutations()
        {
            return (from x in CustomerSalutationStore orderby x select x).ToList();
        }

        public List<String> GetProductCategorys()
        {
            return (from x in ProductCategoryStore orderby x select x).ToList();
        }

        public List<String> GetProductUnits()
        {
            return (from x in ProductUnitStore orderby x select x).ToList();
        }

        public List<String> GetZahlungsarten()
        {
            return (from x in ZahlungsartenStore orderby x select x).ToList();
        }

        public List<String> GetPackmittel()
        {
            return (from x in PackmittelStore orderby x select x).ToList();
        }

        public List<String> GetArtikeltyp()
        {
            return (from x in ArtikeltypStore orderby x select x).ToList();
        }

        public List<String> GetVorlagen()
        {
            return (from x in VorlagenStore orderby x select x).ToList();
        }

        public List<String> GetAbteilungen()
        {
            return (from x in AbteilungStore orderby x select x).ToList();
        }

        public List<String> GetEingangsrechnungGruppen()
        {
            return (from x in EingangsrechnungGruppeStore orderby x select x).ToList();
        }

        #region DocumentBestellung
        /// <summary>
        /// Returns the ShortText default of the document type at index 6 of
        /// CommonCode.ImplementedDocumentName through GetDefaultText. The catch, as in all the
        /// wrappers below, rethrows any failure, such as an index past the end of that array, as a
        /// plain Exception with the same message.
        /// </summary>
        public String GetDefaultTextDokumentBestellungShortText()
        {
            try
            {
                return GetDefaultText(CommonCode.ImplementedDocumentName[6], "ShortText");
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Same lookup for the EndText category.
        /// </summary>
        public String GetDefaultTextDokumentBestellungEndText()
        {
            try
            {
                return GetDefaultText(CommonCode.ImplementedDocumentName[6], "EndText");
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Same lookup for the PayCondition category.
        /// </summary>
        public String GetDefaultTextDokumentBestellungPayCondition()
        {
            try
            {
                return GetDefaultText(CommonCode.ImplementedDocumentName[6], "PayCondition");
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        public String GetDefaultTextDokumentBestellungExtraText()
        {
            try
            {
                return GetDefaultText(CommonCode.ImplementedDocumentName[6], "ExtraText");
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }
        #endregion

        #region DocumentRechnung

        /// <summary>
        /// Rechnung texts use index 1 of ImplementedDocumentName; each returns an empty string when
        /// the chosen key or its text is absent.
        /// </summary>
        public String GetDefaultTextDokumentRechnungPayCondition()
        {
            try
            {
                return GetDefaultText(CommonCode.ImplementedDocumentName[1], "PayCondition");
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        public String GetDefaultTextDokumentRechnungExtraText()
        {
            try
            {
                return GetDefaultText(CommonCode.ImplementedDocumentName[1], "ExtraText");
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        public String GetDefaultTextDokumentRechnungShortText()
        {
            try
            {
                return GetDefaultText(CommonCode.ImplementedDocumentName[1], "ShortText");
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        public String GetDefaultTextDokumentRechnungEndText()
        {
            try
            {
                return GetDefaultText(CommonCode.ImplementedDocumentName[1], "EndText");
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        #endregion

        #region DocumentAngebot

        /// <summary>
        /// Angebot texts use index 2 of ImplementedDocumentName.
        /// </summary>
        public String GetDefaultTextDokumentAngebotPayCondition()
        {
            try
            {
                return GetDefaultText(CommonCode.ImplementedDocumentName[2], "PayCondition");
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        public String GetDefaultTextDokumentAngebotExtraText()
        {
            try
            {
                return GetDefaultText(CommonCode.ImplementedDocumentName[2], "ExtraText");
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        public String GetDefaultTextDokumentAngebotShortText()
        {
            try
            {
                return GetDefaultText(CommonCode.ImplementedDocumentName[2], "ShortText");
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        public String GetDefaultTextDokumentAngebotEndText()
        {
            try
            {
                return GetDefaultText(CommonCode.ImplementedDocumentName[2], "EndText");
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        #endregion

        #region DocumentAuftrag

        /// <summary>
        /// Auftrag texts use index 3 of ImplementedDocumentName.
        /// </summary>
        public String GetDefaultTextDokumentAuftragShortText()
        {
            try
            {
                return GetDefaultText(CommonCode.ImplementedDocumentName[3], "ShortText");
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        public String GetDefaultTextDokumentAuftragEndText()
        {
            try
            {
                return GetDefaultText(CommonCode.ImplementedDocumentName[3], "EndText");
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        public String GetDefaultTextDokumentAuftragPayCondition()
        {
            try
            {
                return GetDefaultText(CommonCode.ImplementedDocumentName[3], "PayCondition");
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        public String GetDefaultTextDokumentAuftragExtraText()
        {
            try
            {
                return GetDefaultText(CommonCode.ImplementedDocumentName[3], "ExtraText");
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        #endregion

        #region DocumentGutschrift

        /// <summary>
        /// Gutschrift texts use index 5 of ImplementedDocumentName.
        /// </summary>
        public String GetDefaultTextDokumentGutschriftExtraText()
        {
            try
            {
                return GetDefaultText(CommonCode.ImplementedDocumentName[5], "ExtraText");
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        public String GetDefaultTextDokumentGutschriftShortText()
        {
            try
            {
                return GetDefaultText(CommonCode.ImplementedDocumentName[5], "ShortText");
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        public String GetDefaultTextDokumentGutschriftEndText()
        {
            try
            {
                return GetDefaultText(CommonCode.ImplementedDocumentName[5], "EndText");
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        public String GetDefaultTextDokumentGutschriftPayCondition()
        {
            try
            {
                return GetDefaultText(CommonCode.ImplementedDocumentName[5], "PayCondition");
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        #endregion

        #region DocumentLieferschein

        /// <summary>
        /// Lieferschein texts use index 4 of ImplementedDocumentName.
        /// </summary>
        public String GetDefaultTextDokumentLieferscheinShortText()
        {
            try
            {
                return GetDefaultText(CommonCode.ImplementedDocumentName[4], "ShortText");
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        public String GetDefaultTextDokumentLieferscheinPayCondition()
        {
            try
            {
                return GetDefaultText(CommonCode.ImplementedDocumentName[4], "PayCondition");
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        public String GetDefaultTextDokumentLieferscheinExtraText()
        {
            try
            {
                return GetDefaultText(CommonCode.ImplementedDocumentName[4], "ExtraText");
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        public String GetDefaultTextDokumentLieferscheinEndText()
        {
            try
            {
                return GetDefaultText(CommonCode.ImplementedDocumentName[4], "EndText");
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        #endregion
    }
}
