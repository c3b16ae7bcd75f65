/*
 * Stores and loads application settings in two places: Windows INI files, through the kernel32
 * profile-string functions, and the Settings and StandardTexts database tables, through LowDA.
 * Most public methods wrap a private worker in a try/catch that rethrows a plain Exception with
 * the same message and the original as InnerException. Database workers open the LowDA connection,
 * build SQL by string formatting with single quotes doubled, run it, and close the connection in a
 * finally block. Writes first look the row up so they can choose between UPDATE and INSERT, and
 * most database write paths then reload CommonCode.SettingsCache. Document default texts are
 * linked through a Settings row whose section is "Document" plus the document type and whose value
 * names a StandardTexts key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Data;
using System.Collections;


using WelleNex.BusinessLayer.Common;
using WelleNex.BusinessLayer.Apps.KingReminderBUS.ECP;

namespace WelleNex.BusinessLayer.Setting
{
    public class SettingManager : BaseManager
    {
        #region Variables
        /// <summary>
        /// Prefix joined to a document type to form the Settings section that points at a
        /// document's default standard text. For example, "Document" + "Invoice" gives
        /// "DocumentInvoice". GetDefaultSalesPriceType also uses it on its own as a plain section
        /// name.
        /// </summary>
        const string SETTING_STANDARDTEXT_PREFIX = "Document";

        private Hashtable store = new Hashtable();

        #endregion Variables

        /// <summary>
        /// Hands the database path unchanged to BaseManager. What the base class does with it is
        /// decided there.
        /// </summary>
        public SettingManager(string dbPath) : base(dbPath)
        {

        }

        /// <summary>
        /// Passes null as the database path, so BaseManager decides which database LowDA talks to.
        /// </summary>
        public SettingManager()
            : base(null)
        {

        }

        /// <summary>
        /// Stores every public property of the client as its own Settings row. The section is
        /// "ECPKlient", the key is the property name and the value is the property's ToString text.
        /// GetECPKlient reverses this by reading the same property names.
        /// </summary>
        public void SaveECPKlient(ECPKlient klient)
        {
            // Reflection over the runtime type. Properties added to ECPKlient are picked up here
            // and in GetECPKlient without further changes.
            var props = klient.GetType().GetProperties();
            foreach (var p in props)
            {
                // Each property is written through WriteSingleValueToDatabase, which opens and
                // closes its own connection and shows errors in a message box instead of throwing.
                // The settings cache is not reloaded here. A property whose value is null makes
                // ToString throw before any write for it happens.
                this.WriteSingleValueToDatabase(new Setting("ECPKlient", p.Name
                    , p.GetValue(klient, null).ToString()));               
            }
        }
        /// <summary>
        /// Rebuilds an ECPKlient from the "ECPKlient" rows that SaveECPKlient wrote. It starts from
        /// a freshly constructed instance, so properties with no stored value keep whatever the
        /// constructor gives them.
        /// </summary>
        public ECPKlient GetECPKlient()
        {
            var klient = new ECPKlient();
            var props = klient.GetType().GetProperties();
            foreach (var p in props)
            {
                // ReadSingleValueFromDatabase returns an empty Value when the row is missing or
                // NULL, so "no row" and "stored empty string" look the same here.
                var storedValue = ReadSingleValueFromDatabase(new Setting("ECPKlient", p.Name, "")).Value;
                // Skipping leaves the constructor's value in place instead of trying to parse an
                // empty string, which would throw for enum, int and DateTime properties.
                if (storedValue=="")
                {
                    continue;
                }

                // Converts the stored text back to the property type. Enums are parsed by name or
                // numeric text, as written by ToString. Int and DateTime use Parse with the
                // current culture, which matches the culture-dependent ToString in SaveECPKlient.
                // Any other type is given the raw string. Parse failures are not caught and reach
                // the caller.
                if (p.PropertyType.IsEnum)
                    p.SetValue(klient, Enum.Parse(p.PropertyType, storedValue),null);
                else
                if (p.PropertyType == typeof(int))
                    p.SetValue(klient, Int32.Parse(storedValue), null);
                else
                if (p.PropertyType == typeof(DateTime))
                p.SetValue(klient, DateTime.Parse(storedValue),null);
                else
                p.SetValue(klient, storedValue, null);
            }
            return klient;
        }

        #region Win Api Method

        /// <summary>
        /// Reads one key from an INI file into the supplied buffer, falling back to the default
        /// string when the key is absent. The return value is the number of characters copied.
        /// </summary>
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, System.Text.StringBuilder retVal, int size, string filePath);

        /// <summary>
        /// Writes one key to an INI file, creating the section or file as needed. It returns
        /// nonzero on success, which WriteIniValues turns into a bool.
        /// </summary>
        [DllImport("kernel32")]
        private static extern int WritePrivateProfileString(string section, string key, string val, string filePath);

        #endregion Win Api Method

        #region Public Methods

        /// <summary>
        /// Read Values from Ini file
        /// </summary>
        /// <param name="setting"></param>
        /// <returns></returns>
        public Setting ReadValueFromIniFile(Setting setting)
        {
            // Same wrapping as every public method here: the caller always sees System.Exception,
            // and the original exception is available as InnerException. The passed Setting is
            // filled in and returned as the same object.
            try
            {
                return this.ReadSingleValueFromIniFile(setting);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Read Values from Database
        /// </summary>
        /// <param name="setting"></param>
        /// <returns></returns>
        public Setting ReadValueFromDatabase(Setting setting)
        {
            try
            {
                // Reads from the Settings table, or from another table when IniFilePath is set, as
                // described at ReadSingleValueFromDatabase. A missing row gives an empty Value,
                // not an exception.
                return this.ReadSingleValueFromDatabase(setting);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Read values by Section from Ini File
        /// </summary>
        /// <param name="SectionName"></param>
        /// <param name="Key"></param>
        /// <param name="IniFilePath"></param>
        /// <returns></returns>
        public List<Setting> ReadSectionValuesFromIniFile(string SectionName, string[] Key, string IniFilePath)
        {
            try
            {
                // Returns one Setting per requested key, in the order given. Keys missing from the
                // file come back with an empty Value.
                return ReadValuesBySectionFromIniFile(SectionName, Key, IniFilePath);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Read values by Section from Database
        /// </summary>
        /// <param name="SectionName"></param>
        /// <param name="Key"></param>
        /// <returns></returns>
        public List<Setting> ReadSectionValuesFromDatabase(string SectionName, string[] Key)
        {
            try
            {
                // Unlike the INI variant, only keys that exist in the table are returned, sorted
                // by key. A null or empty key array returns the whole section.
                return ReadValuesBySectionFromDatabase(SectionName, Key);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Write Value to Ini File
        /// </summary>
        /// <param name="setting"></param>
        /// <returns></returns>
        public bool WriteValueToIniFile(Setting setting)
        {
            try
            {
                // True when the Win32 write reported success. Failures of the API are reported
                // through the return value, not as exceptions.
                return this.WriteSingleValueToIniFile(setting);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Write Value to Database
        /// </summary>
        /// <param name="setting"></param>
        /// <returns></returns>
        public bool WriteValueToDatabase(Setting setting)
        {
            try
            {
                // The private writer catches its own errors and returns false, so this line
                // normally completes even when nothing was stored.
                bool erg = this.WriteSingleValueToDatabase(setting);
                // Reloads the shared cache after every write attempt, so readers of
                // CommonCode.SettingsCache see the new value. It runs even when the write returned
                // false.
                CommonCode.SettingsCache.ReadValuesFromDatabase();
                return erg;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Write values to Ini File
        /// </summary>
        /// <param name="settings"></param>
        /// <returns></returns>
        public bool WriteValuesToIniFile(List<Setting> settings)
        {
            try
            {
                // Each Setting carries its own IniFilePath, so one list can write to several
                // files. The result is true only when every entry succeeded.
                return this.WriteValueListToIniFile(settings);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Write values to Database
        /// </summary>
        /// <param name="settings"></param>
        /// <returns></returns>
        public bool WriteValuesToDatabase(List<Setting> settings)
        {
            try
            {
                // Any database error here throws, so the cache reload below is skipped on failure.
                bool erg = this.WriteValueListToDatabase(settings);
                // Keeps CommonCode.SettingsCache in step with the rows just written or inserted.
                CommonCode.SettingsCache.ReadValuesFromDatabase();
                return erg;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Get special User Settings 
        /// </summary>
        /// <returns></returns>
        public Hashtable GetMainUserSettingsValues()
        {
            try
            {
                // Keys in the returned table have the form "Section-Key", which is the same form
                // UpdateMainUserSettingsValues splits again. Missing rows map to an empty string.
                return MainUserSettingsValues();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Write special User Settings into database
        /// </summary>
        /// <param name="pMainUserSettingsValues"></param>
        public void UpdateMainUserSettingsValues(Hashtable pMainUserSettingsValues)
        {
            try
            {
                // Accepts the table returned by GetMainUserSettingsValues, possibly with changed
                // values, and writes each entry back as an update or insert.
                WriteMainUserSettingsValues(pMainUserSettingsValues);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Check VAT-values and Currency for Country-Setting
        /// </summary>
        /// <returns></returns>
        public bool CheckVatValuesAndCurrency(ref CountrySetting cs)
        {
            try
            {
                // The ref argument is replaced by the country setting for the stored country code,
                // so the caller's CountrySetting object changes only when a country row exists.
                return VatValuesAndCurrencyCheck(ref cs);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Write StandardText in Database
        /// </summary>
        /// <param name="setting"></param>
        /// <param name="Mode"></param>
        /// <param name="AsDefault"></param>
        /// <param name="OldKey"></param>
        /// <returns></returns>
        public bool WriteStandardText(Setting setting, string Mode, string AsDefault, string OldKey)
        {
            try
            {
                // Mode is compared against the exact strings "New", "Update" and "Delete".
                // AsDefault names a document type and OldKey supports renaming during an update.
                return this.WriteStandardTextInDatabase(setting, Mode, AsDefault, OldKey);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Write StandardText in Database
        /// </summary>
        /// <param name="setting"></param>
        /// <param name="Mode"></param>
        /// <param name="AsDefault"></param>
        /// <param name="OldKey"></param>
        /// <returns></returns>
        private bool WriteStandardTextInDatabase(Setting setting, string Mode, string AsDefault, string OldKey)
        {
            // Accumulates affected-row counts from every statement run below. The method returns
            // true when at least one row changed.
            int iResult = 0;

            try
            {
                // One connection covers all statements of this call and is closed in the finally
                // block.
                LowDA.OpenConnection();
                string SQL = "";

                // In StandardTexts, setting.Section is the text category, for example "EndText",
                // and setting.Key identifies one text within it, for example "4".
                if (Mode == "New")
                {
                    SQL = String.Format("INSERT INTO StandardTexts ([Category], [Key], [Val]) " +
                            "VALUES ('{0}', '{1}', '{2}') "
                            , setting.Section.Replace("'", "''")
                            , setting.Key.Replace("'", "''")
                            , setting.Value.Replace("'", "''")
                            );
                }
                else if (Mode == "Update")
                {
                    // Without an old key, only the text of the existing category/key row is
                    // replaced.
                    if (OldKey == "")
                    {
                        SQL = String.Format("UPDATE StandardTexts SET [Val] = '{0}' " +
                                "WHERE [Category] = '{1}' AND [Key] = '{2}'"
                                , setting.Value.Replace("'", "''")
                                , setting.Section.Replace("'", "''")
                                , setting.Key.Replace("'", "''")
                                );
                    }
                    else
                    {
                        // With an old key, the row found by OldKey gets both the new text and the
                        // new key, which renames it. Placeholder {2} is the new key and {3} the
                        // old one.
                        SQL = String.Format("UPDATE StandardTexts SET [Val] = '{0}', [Key] = '{2}' " +
                                "WHERE [Category] = '{1}' AND [Key] = '{3}'"
                                , setting.Value.Replace("'", "''")
                                , setting.Section.Replace("'", "''")
                                , setting.Key.Replace("'", "''")
                                , OldKey.Replace("'", "''")
                                );
                    }
                }

                // A mode other than "New" or "Update" leaves SQL empty, so no StandardTexts
                // statement runs at this point.
                if (SQL != "")
                    iResult = LowDA.ExecuteNonQuery(SQL);

                // Discover whether it should be a default standard text
                if (AsDefault != "")
                {
                    // Looks for an existing default pointer. Its section is "Document" +
                    // AsDefault, its key is the category, and its value is the text key. For
                    // example, the section is "DocumentInvoice", the key is "EndText" and the
                    // value is "4".
                    string strSQL = "SELECT [Val] FROM Settings " +
                        "WHERE [Section] = '{0}{1}' AND [Key] = '{2}'";

                    object objResult = null;
                    SQL = String.Format(strSQL
                        , SETTING_STANDARDTEXT_PREFIX
                        , EscapeSql(AsDefault)
                        , EscapeSql(setting.Section)
                        );

                    objResult = LowDA.GetSingleResult(SQL);
                    // An existing pointer row is overwritten with the new text key. Otherwise a
                    // new pointer row is inserted, so each document type and category has at most
                    // one pointer created through this method.
                    if (objResult != null && objResult != DBNull.Value)
                    {
                        SQL = String.Format("UPDATE Settings SET [Val] = '{0}' WHERE [Section] = '{1}{2}' AND [Key] = '{3}'"
                            , setting.Key.Replace("'", "''")
                            , SETTING_STANDARDTEXT_PREFIX
                            , AsDefault.Replace("'", "''")
                            , setting.Section.Replace("'", "''")
                            );
                    }
                    else
                    {
                        SQL = String.Format("INSERT INTO Settings ([Section], [Key], [Val]) " +
                                    "VALUES ('{0}{1}', '{2}', '{3}') "
                                    , SETTING_STANDARDTEXT_PREFIX
                                    , AsDefault.Replace("'", "''")
                                    , setting.Section.Replace("'", "''")
                                    , setting.Key.Replace("'", "''")
                                    );
                    }

                    // Added to the StandardTexts count, so setting a default alone is enough for a
                    // true result.
                    iResult += LowDA.ExecuteNonQuery(SQL);
                }

                // Runs after the default step. With Mode "Delete" and a non-empty AsDefault, the
                // pointer written just above is removed again by the second delete below.
                if (Mode == "Delete")
                {
                    SQL = String.Format("DELETE FROM StandardTexts WHERE [Category] = '{0}' AND [Key] = '{1}'"
                        , setting.Section.Replace("'", "''")
                        , setting.Key.Replace("'", "''")
                        );

                    iResult += LowDA.ExecuteNonQuery(SQL);

                    // Removes every default pointer that targets the deleted text, across all
                    // document types. In pointer rows, Key holds the category and Val holds the
                    // text key, which is why Section and Key are bound to those columns here.
                    SQL = String.Format("DELETE FROM Settings WHERE [Key] = '{0}' AND [Val] = '{1}'"
                        , setting.Section.Replace("'", "''")
                        , setting.Key.Replace("'", "''")
                        );

                    iResult += LowDA.ExecuteNonQuery(SQL);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                // Closing in finally keeps the connection from staying open when a statement
                // throws.
                LowDA.CloseConnection();
            }

            // Reached only when no exception was thrown, so a failed write leaves the cache as it
            // was.
            CommonCode.SettingsCache.ReadValuesFromDatabase();

            return (iResult > 0);
        }

        /// <summary>
        /// Liefert die Default-VAT aus dem aktuellem Setting
        /// </summary>
        /// <returns></returns>
        public string GetDefaultVAT()
        {
            try
            {
                // Reads Settings section "VAT", key "Default". An empty string means no row or a
                // NULL value.
                Setting setting = this.ReadValueFromDatabase(new Setting("VAT", "Default", ""));
                return setting.Value;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Liefert den Default-Text aus
        /// den Standardtexten des aktuellen Dokuments
        /// </summary>
        /// <param name="pTextCategory"></param>
        /// <param name="pSettingSection"></param>
        /// <returns></returns>
        public string GetDocumentDefaultText(string pTextCategory, string pSettingSection)
        {
            try
            {
                // The argument order is swapped to match GetDefaultText, which takes the document
                // type first and the category second.
                return GetDefaultText(pSettingSection, pTextCategory);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Returns default text of document ( Invoice, offer, .. )
        /// </summary>
        /// <param name="pDocumentType"></param>
        /// <param name="pCategory"></param>
        /// <returns></returns>
        private string GetDefaultText(string pDocumentType, string pCategory)
        {
            // Stays empty when no default is configured or the pointed-to text does not exist.
            string strResult = "";

            try
            {
                LowDA.OpenConnection();
                // Beispiel: Setting -> Category=Document, Key=Invoice, Val=4 AND StandardText -> Category=Invoice, Key=4, Val=Testvalue
                string strSQL = "SELECT [Val] FROM StandardTexts WHERE [Category] = '{0}' AND [Key] = (SELECT [Val] FROM Settings " + 
                                "WHERE [Section] = '{1}{2}' AND [Key] = '{0}')";

                // Placeholder {0} is used twice, as the StandardTexts category and as the Settings
                // key. For example, the category "EndText" and the document type "Invoice" look up
                // section "DocumentInvoice", key "EndText". Its value, say "4", then selects
                // StandardTexts row category "EndText", key "4".
                string strTempSQL = String.Format(strSQL, EscapeSql(pCategory), SETTING_STANDARDTEXT_PREFIX, EscapeSql(pDocumentType));

                object objResult = LowDA.GetSingleResult(strTempSQL);
                // When the pointer row is missing, the subquery yields NULL and no text row
                // matches, so the method returns an empty string. The cast expects Val to come
                // back as a string.
                if (objResult != null && objResult != DBNull.Value)
                    strResult = (string)objResult;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                LowDA.CloseConnection();
            }

            return strResult;
        }

        /// <summary>
        /// Check VAT-values and Currency for Country-Setting
        /// </summary>
        /// <returns></returns>
        private bool VatValuesAndCurrencyCheck(ref CountrySetting cs)
        {
            // Starts true and is cleared whenever one of the VAT or currency rows is missing.
            // Those checks do not stop the method, so every present value is still copied into cs.
            bool blResult = true;
            
            try
            {
                decimal dec = 0;
                LowDA.OpenConnection();

#region Country
                string strSQL = "SELECT [Val] FROM Settings WHERE [Section] = '{0}' AND [Key] = '{1}'";
                string strTempSQL = String.Format(strSQL, "Application", "Country");

                // Without a stored country there is no CountrySetting to fill, so the method
                // returns false at once. The finally block still closes the connection.
                object objResult = LowDA.GetSingleResult(strTempSQL);
                if (objResult == null || objResult == DBNull.Value)
                    return false;

                // Replaces the caller's object. The VAT and currency values below are written into
                // this new instance.
                cs = CommonCode.GetCountrySetting((string)objResult);
#endregion Country

#region VAT
                strSQL = "SELECT [Val] FROM Settings WHERE [Section] = '{0}' AND [Key] = '{1}'";
                strTempSQL = String.Format(strSQL, "VAT", "Val1");

                // Each value is read with its own query against section and key. The country, VAT
                // and currency lookups share the connection opened above.
                objResult = LowDA.GetSingleResult(strTempSQL);
                if (objResult != null && objResult != DBNull.Value)
                {
                    // Parsing uses the current culture. Text that does not parse leaves dec at 0,
                    // so cs receives 0 rather than an error.
                    Decimal.TryParse(objResult.ToString(), out dec);
                    // Only indexes 1 and 2 of Vat are set here, from keys "Val1" and "Val2". Other
                    // entries keep what GetCountrySetting put there.
                    cs.Vat[1] = dec;
                }
                else
                    blResult = false;

                strSQL = "SELECT [Val] FROM Settings WHERE [Section] = '{0}' AND [Key] = '{1}'";
                strTempSQL = String.Format(strSQL, "VAT", "Val2");

                objResult = LowDA.GetSingleResult(strTempSQL);
                if (objResult != null && objResult != DBNull.Value)
                {
                    dec = 0;
                    Decimal.TryParse(objResult.ToString(), out dec);
                    cs.Vat[2] = dec;
                }
                else
                    blResult = false;

                // Sets DefaultVat from key "Default", the same row GetDefaultVAT reads.
                strSQL = "SELECT [Val] FROM Settings WHERE [Section] = '{0}' AND [Key] = '{1}'";
                strTempSQL = String.Format(strSQL, "VAT", "Default");

                objResult = LowDA.GetSingleResult(strTempSQL);
                if (objResult != null && objResult != DBNull.Value)
                {
                    dec = 0;
                    Decimal.TryParse(objResult.ToString(), out dec);
                    cs.DefaultVat = dec;
                }
                else
                    blResult = false;
#endregion VAT

#region Currency
                // The currency code is read from section "Currency", key "Standard". The cast
                // expects the value to be a string.
                strSQL = "SELECT [Val] FROM Settings WHERE [Section] = '{0}' AND [Key] = '{1}'";
                strTempSQL = String.Format(strSQL, "Currency", "Standard");

                objResult = LowDA.GetSingleResult(strTempSQL);
                if (objResult != null && objResult != DBNull.Value)
                {
                    cs.CurrencyCode = (string)objResult;
                }
                else
                    blResult = false;
#endregion Currency
            }
            catch (Exception ex)
            {
                // Clearing the flag has no effect on the result, because the exception is
                // rethrown. The finally block still closes the connection.
                blResult = false;
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                LowDA.CloseConnection();
            }

            return blResult;
        }

        /// <summary>
        /// Returns StandardTexts for Section
        /// </summary>
        /// <param name="pSectionName"></param>
        /// <returns></returns>
        public System.Collections.Hashtable GetStandardUserText (string pSectionName)
        {
            try
            {
                // Returns key-to-text pairs for one category. An unknown category gives an empty
                // table, not null.
                return MainStandardText(pSectionName);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }


        /// <summary>
        /// Returns StandardTexts for Section
        /// </summary>
        /// <param name="pSectionName"></param>
        /// <returns></returns>
        private Hashtable MainStandardText(string pSectionName)
        {

            // Keys are StandardTexts keys and values are their texts, both converted with
            // ToString, so NULL columns become empty strings.
            Hashtable hash = new Hashtable();
            try
            {
                LowDA.OpenConnection();

                string SQL = string.Format("SELECT [Key], [Val] FROM StandardTexts WHERE [Category] = '{0}'"
                    , EscapeSql(pSectionName) 
                    );

                // Rows come back in whatever order the database returns them, because the query
                // has no ORDER BY.
                DataTable dt = LowDA.GetDataTable(SQL);
                if (dt.Rows.Count != 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        string strKey = dt.Rows[i].ItemArray[0].ToString();
                        // If two rows share a key, the first one read is kept and later ones are
                        // ignored. Hashtable.Add would throw on a duplicate key.
                        if (!hash.Contains(strKey))
                            hash.Add(strKey, dt.Rows[i].ItemArray[1].ToString());
                    }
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

            return hash;
        }

        /// <summary>
        /// Write special User Settings into database
        /// </summary>
        /// <param name="pMainUserSettingsValues"></param>
        private void WriteMainUserSettingsValues(Hashtable pMainUserSettingsValues)
        {
            try
            {
                LowDA.OpenConnection();

                // An empty table does nothing beyond opening and closing the connection, and the
                // cache is not reloaded.
                if (pMainUserSettingsValues.Count > 0)
                {
                    string strSQL = "SELECT [Val] FROM Settings WHERE [Section] = '{0}' " +
                                      "AND [Key] = '{1}'";
                    string SQL = "";

                    object objResult = null;

                    string strThisVal = "";
                    foreach (DictionaryEntry entry in pMainUserSettingsValues)
                    {
                        // The entry key must look like "Section-Key". Only the first two
                        // hyphen-separated parts are used, and a key without a hyphen fails at
                        // index 1 with an exception.
                        string[] strSection_Key = entry.Key.ToString().Split('-');
                        // A null value is stored as an empty string. Other values are stored as
                        // their string form.
                        strThisVal = entry.Value != null ? entry.Value + "" : "";

                        SQL = string.Format(strSQL, EscapeSql(strSection_Key[0]), EscapeSql(strSection_Key[1]));

                        // Any non-null result, including DBNull for a row whose Val is NULL,
                        // counts as an existing row and leads to an UPDATE. Only a null result
                        // leads to an INSERT.
                        objResult = LowDA.GetSingleResult(SQL);
                        SQL = "";
                        if (objResult != null)
                        {
                            SQL = String.Format("UPDATE Settings SET [Val] = '{0}' " +
                                                    "WHERE [Section] = '{1}' AND [Key] = '{2}'"
                                                    , EscapeSql(strThisVal)
                                                    , EscapeSql(strSection_Key[0])
                                                    , EscapeSql(strSection_Key[1])
                                                    );
                        }
                        else
                        {
                            SQL = String.Format("INSERT INTO Settings ([Section], [Key], [Val]) " +
                                                    "VALUES ('{0}', '{1}', '{2}') "
                                                    , EscapeSql(strSection_Key[0])
                                                    , EscapeSql(strSection_Key[1])
                                                    , EscapeSql(strThisVal)
                                                    );
                        }

                        LowDA.ExecuteNonQuery(SQL);
                    }

                    // Reloaded once after all entries are written, not per entry.
                    CommonCode.SettingsCache.ReadValuesFromDatabase();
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
        }

        /// <summary>
        /// Returns the standard Payment conditions for order documents  
        /// </summary>
        /// <returns></returns>
        public string GetDefaultTextDokumentAuftragPayCondition()
        {
            try
            {
                // Uses entry 3 of CommonCode.ImplementedDocumentName as the document type, so the
                // pointer row is looked up in section "Document" plus that entry. The same pattern
                // is used with entries 1, 2, 4 and 5 by the methods below.
                return GetDefaultText(CommonCode.ImplementedDocumentName[3], "PayCondition");
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Returns the standard extra text for order documents  
        /// </summary>
        /// <returns></returns>
        public string GetDefaultTextDokumentAuftragExtraText()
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

        /// <summary>
        /// Returns the standard short text for order documents  
        /// </summary>
        /// <returns></returns>
        public string GetDefaultTextDokumentAuftragShortText()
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

        /// <summary>
        /// Returns the standard end text for order documents 
        /// </summary>
        /// <returns></returns>
        public string GetDefaultTextDokumentAuftragEndText()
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

        /// <summary>
        /// Returns the standard Payment conditions for offer documents 
        /// </summary>
        /// <returns></returns>
        public string GetDefaultTextDokumentAngebotPayCondition()
        {
            try
            {
                // Entry 2 of ImplementedDocumentName is the document type used by all four Angebot
                // methods.
                return GetDefaultText(CommonCode.ImplementedDocumentName[2], "PayCondition");
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Returns the standard extra text for offer documents 
        /// </summary>
        /// <returns></returns>
        public string GetDefaultTextDokumentAngebotExtraText()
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

        /// <summary>
        /// Returns the standard short text for offer documents 
        /// </summary>
        /// <returns></returns>
        public string GetDefaultTextDokumentAngebotShortText()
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

        /// <summary>
        /// Returns the standard end text for offer documents 
        /// </summary>
        /// <returns></returns>
        public string GetDefaultTextDokumentAngebotEndText()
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

        /// <summary>
        /// Returns the standard Payment conditions for delivery notes documents 
        /// </summary>
        /// <returns></returns>
        public string GetDefaultTextDokumentLieferscheinPayCondition()
        {
            try
            {
                // Entry 4 of ImplementedDocumentName is the document type used by all four
                // Lieferschein methods.
                return GetDefaultText(CommonCode.ImplementedDocumentName[4], "PayCondition");
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Returns the standard extra text for delivery notes documents 
        /// </summary>
        /// <returns></returns>
        public string GetDefaultTextDokumentLieferscheinExtraText()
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

        /// <summary>
        /// Returns the standard end text for delivery notes documents 
        /// </summary>
        /// <returns></returns>
        public string GetDefaultTextDokumentLieferscheinEndText()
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

        /// <summary>
        /// Returns the standard short text for delivery notes documents 
        /// </summary>
        /// <returns></returns>
        public string GetDefaultTextDokumentLieferscheinShortText()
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

        /// <summary>
        /// Returns the standard end text for credit documents 
        /// </summary>
        /// <returns></returns>
        public string GetDefaultTextDokumentGutschriftEndText()
        {
            try
            {
                // Entry 5 of ImplementedDocumentName is the document type used by all four
                // Gutschrift methods.
                return GetDefaultText(CommonCode.ImplementedDocumentName[5], "EndText");
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Returns the standard extra text for credit documents 
        /// </summary>
        /// <returns></returns>
        public string GetDefaultTextDokumentGutschriftExtraText()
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

        /// <summary>
        /// Returns the standard short text for credit documents 
        /// </summary>
        /// <returns></returns>
        public string GetDefaultTextDokumentGutschriftShortText()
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

        /// <summary>
        /// Returns the standard payment condition for credit documents 
        /// </summary>
        /// <returns></returns>
        public string GetDefaultTextDokumentGutschriftPayCondition()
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

        /// <summary>
        /// Returns the standard payment condition for invoice documents 
        /// </summary>
        /// <returns></returns>
        public string GetDefaultTextDokumentRechnungPayCondition()
        {
            try
            {
                // Entry 1 of ImplementedDocumentName is the document type used by all four
                // Rechnung methods.
                return GetDefaultText(CommonCode.ImplementedDocumentName[1], "PayCondition");
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Returns the standard extra for invoice documents  
        /// </summary>
        /// <returns></returns>
        public string GetDefaultTextDokumentRechnungExtraText()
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

        /// <summary>
        /// Returns the standard short text for invoice documents  
        /// </summary>
        /// <returns></returns>
        public string GetDefaultTextDokumentRechnungShortText()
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

        /// <summary>
        /// Returns the standard end text for invoice documents  
        /// </summary>
        /// <returns></returns>
        public string GetDefaultTextDokumentRechnungEndText()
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
        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Doubles single quotes so the value can be used inside a SQL string literal
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSql(string value)
        {
            // For example, O'Brien becomes O''Brien. Null stays null, which String.Format then
            // renders as an empty string inside the query.
            return value == null ? null : value.Replace("'", "''");
        }

        #region Read Values
        /// <summary>
        /// Read Values from Ini file
        /// </summary>
        /// <param name="Section"></param>
        /// <param name="Key"></param>
        /// <param name="IniPath"></param>
        /// <returns></returns>
        private string ReadIniValue(string Section, string Key, string IniPath)
        {
            try
            {
                // The 512-character buffer limits the value. Longer INI values come back cut to
                // fit the buffer.
                System.Text.StringBuilder strBuilder = new System.Text.StringBuilder(512);
                GetPrivateProfileString(Section, Key, "", strBuilder, 512, IniPath);
                // The default "" is returned for a missing key, and Trim removes leading and
                // trailing whitespace from stored values.
                return strBuilder.ToString().Trim();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Write Values in Ini File
        /// </summary>
        /// <param name="Section"></param>
        /// <param name="Key"></param>
        /// <param name="Value"></param>
        /// <param name="IniFile"></param>
        /// <returns></returns>
        private bool WriteIniValues(string Section, string Key, string Value, string IniFile)
        {
            try
            {
                // Converts the Win32 nonzero-success convention into a bool.
                return WritePrivateProfileString(Section, Key, Value, IniFile) != 0;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Read Values from Ini file
        /// </summary>
        /// <param name="setting"></param>
        /// <returns></returns>
        private Setting ReadSingleValueFromIniFile(Setting setting)
        {
            // Mutates and returns the same Setting instance the caller passed in.
            setting.Value = this.ReadIniValue(setting.Section, setting.Key, setting.IniFilePath);
            return setting;
        }

        /// <summary>
        /// Read Values from Database
        /// </summary>
        /// <param name="setting"></param>
        /// <returns></returns>
        private Setting ReadSingleValueFromDatabase(Setting setting)
        {
            string SQL = "";
            string strRetVal = "";

            try
            {
                LowDA.OpenConnection();
                
                // Wenn filepath leer ist dann hole die Daten aus in der Tabelle Settings
                if (setting.IniFilePath == "")
                {
                    // With no IniFilePath, the lookup goes to the Settings table by section and
                    // key.
                    SQL = String.Format("SELECT [Val] FROM Settings " +
                        "WHERE [Section] = '{0}' AND [Key] = '{1}'"
                        , EscapeSql(setting.Section)
                        , EscapeSql(setting.Key) 
                        );
                }
                // sonst hole die Daten aus der Tabelle mit dem Name, der im Feld IniFilePath steht
                else
                {
                    // Otherwise IniFilePath is used as a table name and Key as a numeric ID. For
                    // example, IniFilePath "T", Key "7" and Section "S" give SELECT [Val] FROM T
                    // WHERE [ID] = 7 AND [Section] = 'S'. The table name and ID are inserted
                    // without quoting, so they must be valid SQL as they stand.
                    string tabelle = setting.IniFilePath;
                    SQL = String.Format("SELECT [Val] FROM {0} " +
                        "WHERE [ID] = {1} AND [Section] = '{2}'"
                        , tabelle
                        , setting.Key
                        , EscapeSql(setting.Section)
                        );
                }
                

                object objRetVal = LowDA.GetSingleResult(SQL);
                // DBNull.ToString() returns an empty string, so both a missing row and a NULL
                // value end up as "".
                if (objRetVal != null)
                    strRetVal = objRetVal.ToString();

                // Overwrites any Value the caller set, so a default supplied in the Setting does
                // not survive the read.
                setting.Value = strRetVal;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                LowDA.CloseConnection();
            }
                       
            return setting;
        }

        /// <summary>
        /// Read values by Section from Ini File
        /// </summary>
        /// <param name="SectionName"></param>
        /// <param name="Key"></param>
        /// <param name="IniFilePath"></param>
        /// <returns></returns>
        public List<Setting> ReadValuesBySectionFromIniFile (string SectionName, string[] Key, string IniFilePath)
        {
            // Reads each key separately through ReadIniValue. The Key array must not be null.
            List<Setting> settings = new List<Setting>();
            for (int i = 0; i < Key.Length; i++)
            {
                string iniValue = this.ReadIniValue(SectionName, Key[i], IniFilePath);
                // Each result keeps the file path, so the list can be passed straight to
                // WriteValuesToIniFile.
                Setting newSetting = new Setting(SectionName, Key[i], iniValue, IniFilePath);
                settings.Add(newSetting);
            }
            return settings;
        }

        /// <summary>
        /// Read values by Section from Database
        /// </summary>
        /// <param name="SectionName"></param>
        /// <param name="Key"></param>
        /// <returns></returns>
        public List<Setting> ReadValuesBySectionFromDatabase(string SectionName, string[] Key)
        {
            List<Setting> rList = new List<Setting>();

            DataTable dt = new DataTable();
            
            try
            {
                LowDA.OpenConnection();

                // Used when no key filter is given and returns every key in the section.
                string SQL = string.Format("SELECT [Key], [Val] FROM Settings " +
                                             "WHERE [Section] = '{0}' " + 
                                             "ORDER BY [Key]", EscapeSql(SectionName) );

                // With keys given, the query is narrowed to an IN list built from the escaped
                // keys.
                if (Key != null && Key.Length > 0)
                {
                    StringBuilder keyList = new StringBuilder();
                    keyList.Append("('");
                    for (int i = 0; i < Key.Length; i++)
                    {
                        keyList.Append(EscapeSql(Key[i]));
                        keyList.Append("','");
                    }
                    // Removes the trailing comma and opening quote left by the loop. For keys A
                    // and B, the builder holds ('A','B',' which becomes ('A','B' and then
                    // ('A','B') once the bracket is added.
                    keyList.Remove(keyList.Length - 2, 2);
                    keyList.Append(")");

                    SQL = string.Format("SELECT [Key], [Val] FROM Settings " +
                                             "WHERE [Section] = '{0}' " +
                                             "AND [Key] IN {1} " +
                                             "ORDER BY [Key]", EscapeSql(SectionName), keyList);
                }

                dt = LowDA.GetDataTable(SQL);

                if (dt.Rows.Count != 0)
                {                    
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // Results get an empty IniFilePath, so passing them back to
                        // ReadValueFromDatabase reads from the Settings table.
                        Setting set = new Setting(SectionName, dt.Rows[i].ItemArray[0].ToString(), dt.Rows[i].ItemArray[1].ToString(), "");
                        rList.Add(set);
                    }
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

            return rList ;
        }

        #endregion Read Values

        #region Write Values
        /// <summary>
        /// Write Value to Ini File
        /// </summary>
        /// <param name="setting"></param>
        /// <returns></returns>
        private bool WriteSingleValueToIniFile(Setting setting)
        {
            // The target file comes from the Setting itself.
            return this.WriteIniValues(setting.Section, setting.Key, setting.Value, setting.IniFilePath);
        }

        /// <summary>
        /// Write Value to Database
        /// </summary>
        /// <param name="setting"></param>
        /// <returns></returns>
        private bool WriteSingleValueToDatabase(Setting setting)
        {
            int iResult = 0;

            try
            {
                LowDA.OpenConnection();
                string SQL = string.Format("SELECT [Val] FROM Settings " +
                                                "WHERE [Section] = '{0}' " +
                                                "AND [Key] = '{1}'"
                                                , EscapeSql(setting.Section)
                                                , EscapeSql(setting.Key)
                                                );

                // The existence check decides between UPDATE and INSERT. Both statements use the
                // same section and key, so the pair acts as the row identity.
                DataTable dt = LowDA.GetDataTable(SQL);

                SQL = "";
                // Any existing row, including one with a NULL value, is updated rather than
                // duplicated.
                if (dt.Rows.Count != 0)
                {
                        SQL = String.Format("UPDATE Settings SET [Val] = '{0}' " +
                                                "WHERE [Section] = '{1}' AND [Key] = '{2}'"
                                                , EscapeSql(setting.Value)
                                                , EscapeSql(setting.Section)
                                                , EscapeSql(setting.Key)
                                                );
                }
                else
                {
                    SQL = String.Format("INSERT INTO Settings ([Section], [Key], [Val]) " +
                                                "VALUES ('{0}', '{1}', '{2}') "
                                                , EscapeSql(setting.Section)
                                                , EscapeSql(setting.Key)
                                                , EscapeSql(setting.Value) 
                                                );
                }

                if (SQL != "")
                    iResult = LowDA.ExecuteNonQuery(SQL);
            }
            catch (Exception ex)
            {
                // Errors are shown to the user in a message box and not rethrown. The method then
                // returns false, so callers such as SaveECPKlient keep going after a failed write.
                MessageBox.Show(ex.Message, "Hinweis");
            }
            finally
            {
                LowDA.CloseConnection();
            }

            // True only when exactly one row was affected. If several rows already share the
            // section and key, the update touches them all and this returns false.
            return (iResult == 1);
        }

        /// <summary>
        /// Write Values to Ini file
        /// </summary>
        /// <param name="settings"></param>
        /// <returns></returns>
        private bool WriteValueListToIniFile(List<Setting> settings)
        {
            int iResult = 0;
            int iCount = settings.Count;

            // Each entry is written independently, so a failed entry does not stop the ones after
            // it.
            for (int i = 0; i < iCount; i++)
            {
                if (this.WriteIniValues(settings[i].Section, settings[i].Key, settings[i].Value, settings[i].IniFilePath))
                    iResult++;
            }

            // An empty list gives 0 == 0 and therefore true.
            return (iResult == iCount);
        }

        /// <summary>
        /// Write Values to Database
        /// </summary>
        /// <param name="settings"></param>
        /// <returns></returns>
        private bool WriteValueListToDatabase(List<Setting> settings)
        {
            int iResult = 0;
            int iCount = settings.Count;

            try
            {
                // One connection serves the whole list. An exception stops the loop, so entries
                // before it stay written and later ones are not attempted.
                LowDA.OpenConnection();
                for (int i = 0; i < iCount; i++)
                {
                    string SQL = string.Format("SELECT [Val] FROM Settings " +
                                                    "WHERE [Section] = '{0}' " +
                                                    "AND [Key] = '{1}'"
                                                    , EscapeSql(settings[i].Section)
                                                    , EscapeSql(settings[i].Key)
                                                    );

                    DataTable dt = LowDA.GetDataTable(SQL);

                    SQL = "";
                    if (dt.Rows.Count != 0)
                    {
                            SQL = String.Format("UPDATE Settings SET [Val] = '{0}' " +
                                                    "WHERE [Section] = '{1}' AND [Key] = '{2}'"
                                                    , EscapeSql(settings[i].Value)
                                                    , EscapeSql(settings[i].Section)
                                                    , EscapeSql(settings[i].Key)
                                                    );
                    }
                    else
                    {
                        SQL = String.Format("INSERT INTO Settings ([Section], [Key], [Val]) " +
                                                    "VALUES ('{0}', '{1}', '{2}') "
                                                    , EscapeSql(settings[i].Section)
                                                    , EscapeSql(settings[i].Key)
                                                    , EscapeSql(settings[i].Value)
                                                    );
                    }

                    // Affected-row counts are summed across entries and compared with the entry
                    // count below.
                    if (SQL != "")
                        iResult += LowDA.ExecuteNonQuery(SQL);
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

            // True when the total equals the number of entries, which holds when each statement
            // changed one row. An empty list returns true.
            return (iResult == iCount);
        }

        #endregion Write Values 

        #region Special Variables
        /// <summary>
        /// Get special User Settings 
        /// </summary>
        /// <returns></returns>
        private Hashtable MainUserSettingsValues()
        {
            // Keys are in "Section-Key" form, matching what WriteMainUserSettingsValues splits
            // when writing them back.
            Hashtable hash = new Hashtable();
		    
            try
            {
                // GetValueFromSettingsTable does not open a connection itself, so all lookups
                // below rely on this one.
                LowDA.OpenConnection();

#region Currency
                // Each key is added once. Adding the same key twice would make Hashtable.Add
                // throw.
                hash.Add("Currency-standard", GetValueFromSettingsTable("Currency-standard"));
#endregion Currency

#region VAT
                hash.Add("VAT-Val1", GetValueFromSettingsTable("VAT-Val1"));
                hash.Add("VAT-Val2", GetValueFromSettingsTable("VAT-Val2"));
                hash.Add("VAT-Val3", GetValueFromSettingsTable("VAT-Val3"));
                hash.Add("VAT-Default", GetValueFromSettingsTable("VAT-Default"));
#endregion VAT

#region Document
                hash.Add("Document-NettGross", GetValueFromSettingsTable("Document-NettGross"));
#endregion Document

#region Format
                hash.Add("Format-DecimalPlaces", GetValueFromSettingsTable("Format-DecimalPlaces"));
#endregion Format

                hash.Add("Extra-MicroEnterprice", GetValueFromSettingsTable("Extra-MicroEnterprice"));
                hash.Add("Extra-Round5", GetValueFromSettingsTable("Extra-Round5"));

#region Betreffzeilen
                hash.Add("Document-InvoiceSubject", GetValueFromSettingsTable("Document-InvoiceSubject"));
                hash.Add("Document-StartInvoiceNr", GetValueFromSettingsTable("Document-StartInvoiceNr"));
                hash.Add("Document-OfferSubject", GetValueFromSettingsTable("Document-OfferSubject"));
                hash.Add("Document-StartOfferNr", GetValueFromSettingsTable("Document-StartOfferNr"));
                hash.Add("Document-OrderSubject", GetValueFromSettingsTable("Document-OrderSubject"));
                hash.Add("Document-StartOrderNr", GetValueFromSettingsTable("Document-StartOrderNr"));
                hash.Add("Document-DeliveryNoteSubject", GetValueFromSettingsTable("Document-DeliveryNoteSubject"));
                hash.Add("Document-StartDeliveryNoteNr", GetValueFromSettingsTable("Document-StartDeliveryNoteNr"));
                hash.Add("Document-CreditNoteSubject", GetValueFromSettingsTable("Document-CreditNoteSubject"));
                hash.Add("Document-StartCreditNoteNr", GetValueFromSettingsTable("Document-StartCreditNoteNr"));
                hash.Add("Document-BestellungSubject", GetValueFromSettingsTable("Document-BestellungSubject"));
                hash.Add("Document-StartBestellungNr", GetValueFromSettingsTable("Document-StartBestellungNr"));                
#endregion Betreffzeilen

                hash.Add("Application-UserExtraText", GetValueFromSettingsTable("Application-UserExtraText"));

#region Benutzervariablen
                hash.Add("UserVariables-ExtraText", GetValueFromSettingsTable("UserVariables-ExtraText"));
#endregion Benutzervariablen                
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                LowDA.CloseConnection();
            }

            return hash;
        }

        /// <summary>
        /// Holt den Wert einer Variable aus der Tabelle Settings 
        /// anhand des gegebenen Strings pKeyValuePair
        /// </summary>
        /// <param name="pKeyValuePair">ist ein String übergbeben im Format Section-Key</param>
        /// <returns></returns>
        private string GetValueFromSettingsTable(string pKeyValuePair)
        {
            // Both checks throw ArgumentNullException, even the format check where the argument is
            // not null.
            if (string.IsNullOrEmpty(pKeyValuePair))
                throw new ArgumentNullException("pKeyValuePair", @"Die Variable ist unbekannt, fehlerhaft oder unvollständig.");

            // Only the presence of a hyphen is checked. For "Document-InvoiceSubject", the split
            // gives section "Document" and key "InvoiceSubject".
            if (pKeyValuePair.IndexOf("-") == -1)
                throw new ArgumentNullException("pKeyValuePair", @"Die Variable hat ein falsches Format.");

            string erg = "";

            string SQL = "SELECT [Val] FROM Settings " +
                                                "WHERE [Section] = '{0}' " +
                                                "AND [Key] = '{1}'";
            
            object res = null;
            // Only the first two parts of the split are used, so any text after a second hyphen is
            // ignored.
            string[] sectionKey = pKeyValuePair.Split('-');
            
            string tempSql = string.Format(SQL, EscapeSql(sectionKey[0]), EscapeSql(sectionKey[1]));

			// Runs on the connection its caller opened. A missing row or NULL value gives an empty
			// string, and the cast expects Val to be a string.
			res = LowDA.GetSingleResult(tempSql);
			if (res != null && res != DBNull.Value)
                erg = (string)res;

            return erg;
        }
        #endregion

        #endregion Private Methods

        public string GetDefaultSalesPriceType()
        {
            try
            {
                // The "1" in the constructor is overwritten by the database read, which sets Value
                // to "" when no row exists.
                Setting setting = this.ReadValueFromDatabase(new Setting(SETTING_STANDARDTEXT_PREFIX, "NettGross", "1"));
                // Supplies the fallback itself, so a missing or empty Settings row
                // "Document"/"NettGross" yields "1".
                return setting.Value == "" ? "1" : setting.Value;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }
    }
}
