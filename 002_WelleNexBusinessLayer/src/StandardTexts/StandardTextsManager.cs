/*
 * Reads and writes rows of the StandardTexts table through the inherited LowDA object, and records
 * in the Settings table which text is the default for a document type. Every method builds its SQL
 * string, opens the connection, runs the statement and closes the connection in a finally block,
 * so no connection stays open between calls. String inputs go through SqlText or CleanSql before
 * they are placed in the SQL. The CRUD methods wrap failures in a new Exception that keeps the
 * original as its inner exception, while the Settings methods let exceptions pass unchanged. A
 * Settings row links a Documents name (Section) and a Categorys name (Key) to a text name (Val).
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Text;
using WelleNex.BusinessLayer.Common;
using System.Collections.Generic;

namespace WelleNex.BusinessLayer.StandardTexts
{
    public class StandardTextsManager:BaseManager
    {
        public StandardTextsManager(string dbPath)
            : base(dbPath)
        {
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, for example
        /// O'Brien becomes O''Brien. Null stays null, and string.Format then inserts it as an empty
        /// string.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        public List<StandardTexts> GetByCategory(string pCategoryName)
        {
            // The category is matched with LIKE, and SqlText only doubles quotes, so any pattern
            // characters in pCategoryName keep their LIKE meaning. Results are ordered by Key.
            string sql = string.Format("SELECT ID, Category, [Key], [Val] FROM StandardTexts WHERE (Category like '{0}') order by Key ASC", SqlText(pCategoryName));
            var list = new List<StandardTexts>();
            try
            {
                // OpenConnection must come before GetDataTable, and the finally block closes the
                // connection on success and on failure alike.
                LowDA.OpenConnection();
                DataTable dt = LowDA.GetDataTable(sql);
                if (dt.Rows.Count != 0)
                {
                    for (int row = 0; row < dt.Rows.Count; row++)
                    {
                        var text = new StandardTexts();
                        // Columns are read by position, so the order of the SELECT list (ID,
                        // Category, Key, Val) must not change.
                        text.ID = Convert.ToInt32(dt.Rows[row].ItemArray[0]);
                        text.Category = dt.Rows[row].ItemArray[1].ToString();
                        text.Key = dt.Rows[row].ItemArray[2].ToString();
                        text.Val = dt.Rows[row].ItemArray[3].ToString();
                        list.Add(text);
                    }
                }
            }
            catch (Exception ex)
            {
                // Rethrowing as a plain Exception keeps the message and sets the original as
                // InnerException, so callers cannot catch the provider's specific exception type
                // directly.
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                LowDA.CloseConnection();
            }
            return list;
        }

        /// <summary>
        /// Get a single Text, If not fount returns the default text 
        /// </summary>
        public StandardTexts GetText(string pCategoryName, int pIndex, string pDefaulValue)
        {
            // This query has no ORDER BY, so which row pIndex selects depends on the order the
            // provider returns the rows in.
            string sql = string.Format("SELECT ID, Category, [Key], [Val] FROM StandardTexts WHERE (Category like '{0}')", SqlText(pCategoryName));
            var list = new List<StandardTexts>();
            try
            {
                LowDA.OpenConnection();
                DataTable dt = LowDA.GetDataTable(sql);
                if (dt.Rows.Count != 0)
                {
                    for (int row = 0; row < dt.Rows.Count; row++)
                    {
                        var text = new StandardTexts();
                        text.ID = Convert.ToInt32(dt.Rows[row].ItemArray[0]);
                        text.Category = dt.Rows[row].ItemArray[1].ToString();
                        text.Key = dt.Rows[row].ItemArray[2].ToString();
                        text.Val = dt.Rows[row].ItemArray[3].ToString();
                        list.Add(text);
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
            // pIndex is zero-based and must not be negative. With 3 matching rows, pIndex 2
            // returns the third row, and pIndex 3 falls through to the default object.
            if (list.Count > pIndex)
            {
                return list[pIndex];
            }
            else
            {
                // The fallback is never saved. It carries the literal key "Key", the given default
                // text, and an ID left at its default value.
                return new StandardTexts() { Category = pCategoryName, Key = "Key", Val = pDefaulValue };
            }
        }

        public List<StandardTexts> GetAll()
        {
            string sql = string.Format("SELECT ID, Category, [Key], [Val] FROM StandardTexts");

            var list = new List<StandardTexts>();
            try
            {
                LowDA.OpenConnection();

                DataTable dt = LowDA.GetDataTable(sql);
                if (dt.Rows.Count != 0)
                {
                    for (int row = 0; row < dt.Rows.Count; row++)
                    {
                        var text = new StandardTexts();
                        text.ID = Convert.ToInt32(dt.Rows[row].ItemArray[0]);
                        text.Category = dt.Rows[row].ItemArray[1].ToString();
                        text.Key = dt.Rows[row].ItemArray[2].ToString();
                        text.Val = dt.Rows[row].ItemArray[3].ToString();
                        list.Add(text);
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
            return list;
        }

        public StandardTexts GetById(int pId)
        {
            // pId is an int, so it is formatted straight into the SQL without quoting.
            string sql = string.Format("SELECT ID, Category, [Key], [Val] FROM StandardTexts WHERE ID = {0}", pId);
            try
            {
                LowDA.OpenConnection();
                OleDbDataReader reader = LowDA.GetDataReaderSingleRowReaded(sql);

                // Returns null when no row has this ID. The object is built before the finally
                // block closes the connection.
                if (reader.HasRows)
                {
                    return new StandardTexts()
                    {
                        ID = reader.GetInt32(0),
                        Category = reader.GetString(1),
                        Key = reader.GetString(2),
                        Val = reader.GetString(3)
                    };
                }
                return null;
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
        /// Returns the value LowDA.ExecuteNonQuery reports for the UPDATE, which callers can check
        /// to see whether the ID matched a row.
        /// </summary>
        public int Update(StandardTexts pItem)
        {
            if (pItem == null) throw new ArgumentNullException("pItem", "Die StandardTexts sind fehlerhaft oder unvollständig.");
            int res;
            try
            {
                LowDA.OpenConnection();

                // Category is escaped with SqlText, while Key and Val use the CleanSql extension,
                // and the WHERE clause identifies the row by pItem.ID alone.
                string sql =
                    string.Format(
                        "UPDATE StandardTexts SET Category = '{0}', [Key] = '{1}', [Val] = '{2}' WHERE ID = {3}",
                        SqlText(pItem.Category), pItem.Key.CleanSql(), pItem.Val.CleanSql(),
                        pItem.ID);
                res = LowDA.ExecuteNonQuery(sql);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            finally
            {
                LowDA.CloseConnection();
            }
            return res;

        }

        public StandardTexts Insert(StandardTexts pItem)
        {
            if (pItem == null) throw new ArgumentNullException("pItem", "Die StandardTexts sind fehlerhaft oder unvollständig.");
            try
            {
                LowDA.OpenConnection();
                string sql =
                    string.Format(
                        "INSERT INTO StandardTexts ([Category], [Key], [Val]) VALUES ('{0}', '{1}', '{2}')",
                        SqlText(pItem.Category), pItem.Key.CleanSql(), pItem.Val.CleanSql());
                // The new identity is written back into the caller's object, and that same
                // instance is returned.
                pItem.ID = LowDA.InsertDataAndGetIdentity(sql);
                return pItem;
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

        public void Delete(int pId)
        {
            try
            {
                LowDA.OpenConnection();
                // Deleting an ID that does not exist is not treated as an error, and the
                // affected-row count is discarded.
                string sql = string.Format("DELETE FROM StandardTexts WHERE ID = {0}", pId);
                LowDA.ExecuteNonQuery(sql);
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
        /// string.Format writes enum values by name, so the Section column stores text such as
        /// DocumentRechnung, and renaming a member changes what is stored and matched.
        /// </summary>
        public enum Documents
        {
            None,
            DocumentAngebot,
            DocumentRechnung,
            DocumentAuftragsbestätigung,
            DocumentGutschrift,
            DocumentLieferschein,
            DocumentBestellung,
            DocumentStatus
        }

        /// <summary>
        /// These names become the Key column of Settings rows, so they must match the Category
        /// strings that IsDefaultText and GetSettingsSection compare against.
        /// </summary>
        public enum Categorys
        {
            PayCondition,
            ShortText,
            EndText,
            ExtraText,
            Status
        }

        /// <summary>
        /// For example, (DocumentRechnung, EndText, "Standard") first removes the current EndText
        /// default of DocumentRechnung. It then removes any EndText row whose value is "Standard"
        /// under any section, and finally inserts ('DocumentRechnung','EndText','Standard').
        /// Afterwards the document has one default for that category, and that text is the default
        /// of only this document.
        /// </summary>
        public void SaveDefaultText(Documents document, Categorys category, string textName)
        {
            try
            {
                string sqlDelSection =string.Format("delete from Settings where [Section]='{0}' and [Key]='{1}'",document, category);
                string sqlDelOldValues = string.Format("delete from Settings where [Key]='{0}' and [Val]='{1}'",category, SqlText(textName));
                string sqlInsert = string.Format("insert into Settings ([Section],[Key],[Val]) values ('{0}','{1}','{2}')", document, category, SqlText(textName));
                // The three statements run one after another on one open connection. There is no
                // catch block, so exceptions reach the caller unwrapped.
                LowDA.OpenConnection();
                LowDA.ExecuteNonQuery(sqlDelSection);
                LowDA.ExecuteNonQuery(sqlDelOldValues);
                LowDA.ExecuteNonQuery(sqlInsert);
            }
            finally
            {
                LowDA.CloseConnection();
            }
        }

        /// <summary>
        /// Compares Settings.Key with text.Category and Settings.Val with text.Key, matching how
        /// SaveDefaultText stores the category name and the text name. The result is true if any
        /// section uses the text.
        /// </summary>
        public bool IsDefaultText(StandardTexts text)
        {
            try
            {
                string sql = string.Format("select * from Settings where [Key]='{0}' and [Val]='{1}'", SqlText(text.Category),
                                           SqlText(text.Key));
                LowDA.OpenConnection();
                var t = LowDA.GetDataTable(sql);
                if(t.Rows.Count>0)return true;
                return false;    
            }
            finally
            {
                LowDA.CloseConnection();
            }
        }

        /// <summary>
        /// Returns the Section of the first matching Settings row, or an empty string when the text
        /// is not a default anywhere.
        /// </summary>
        public string GetSettingsSection(StandardTexts text)
        {
            try
            {
                string sql = string.Format("select [Section] from Settings where [Key]='{0}' and [Val]='{1}'", SqlText(text.Category),
                                           SqlText(text.Key));
                LowDA.OpenConnection();
                var t = LowDA.GetDataTable(sql);
                if(t.Rows.Count>0)return (string)t.Rows[0]["Section"];
                return string.Empty;    
            }
            finally
            {
                LowDA.CloseConnection();
            }
        }


        /// <summary>
        /// Runs the same two deletes as SaveDefaultText without the insert. The first delete
        /// removes the document's default for the category whatever text it points to, and the
        /// second removes the given text from every section for that category.
        /// </summary>
        public void DeleteDefaultText(Documents document, Categorys category, string textName)
        {
            try
            {
                string sqlDelSection = string.Format("delete from Settings where [Section]='{0}' and [Key]='{1}'", document, category);
                string sqlDelOldValues = string.Format("delete from Settings where [Key]='{0}' and [Val]='{1}'", category, SqlText(textName));
                LowDA.OpenConnection();
                LowDA.ExecuteNonQuery(sqlDelSection);
                LowDA.ExecuteNonQuery(sqlDelOldValues);
            }
            finally
            {
                LowDA.CloseConnection();
            }
        }
    }
}
