/*
 * Reads and writes contact rows in the Ansprechpartner table through the LowDA helper that
 * BaseManager supplies, building each SQL statement as a formatted string. Each query and write
 * method opens the connection, runs its statement and closes the connection in a finally block.
 * Read methods turn each returned row into an Ansprechpartner through
 * LoadAnsprechpartnerFromDataReader. Insert and update pass every text field through EscapeSql
 * first. check_table prepares the schema: it creates the table when it is absent, and otherwise
 * upgrades an older layout that keyed contacts by DistributorID.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using WelleNex.BusinessLayer.Access;
using WelleNex.BusinessLayer.Common;

namespace WelleNex.BusinessLayer.Ansprechpartner
{
    public class AnsprechpartnerDal:BaseManager
    {
        /// <summary>
        /// Used both for the table-existence check in check_table and as the parameter name in
        /// InsertAnsprechpartner's null-argument exception.
        /// </summary>
        private const string TABLE_NAME = "Ansprechpartner";

        private const string MainFields = "[FremdID], [FremdIdTyp], [Vorname], [Nachname], [Funktion], [Telefon], [Mobil], [Email], [Adresse], [PLZ], [Ort], [Firma]";



        /// <summary>
        /// The path goes straight to BaseManager, which provides the LowDA connection helper used
        /// by every method here.
        /// </summary>
        public AnsprechpartnerDal(string dbPath) : base(dbPath) { }


        #region load

        /// <summary>
        /// Maps the reader's current row to a new object. The column names must match those
        /// selected by the queries below. ID, FremdID, FremdIdTyp and PLZ are read as int, and the
        /// rest as strings.
        /// </summary>
        private Ansprechpartner LoadAnsprechpartnerFromDataReader(System.Data.IDataReader reader)
        {
            return new Ansprechpartner
                                      {

                                          ID = reader.Get<int>("ID"),

                                    FremdID = reader.Get<int>("FremdID"),

                                          FremdIdTyp = reader.Get<int>("FremdIdTyp"),

                              Vorname = reader.Get<string>("Vorname"),

                              Nachname = reader.Get<string>("Nachname"),

                              Funktion = reader.Get<string>("Funktion"),

                              Telefon = reader.Get<string>("Telefon"),

                              Mobil = reader.Get<string>("Mobil"),

                              Email = reader.Get<string>("Email"),

                              Adresse = reader.Get<string>("Adresse"),

                              PLZ = reader.Get<int>("PLZ"),

                              Ort = reader.Get<string>("Ort"),

                                          Firma = reader.Get<string>("Firma")

                                      };
        }
        #endregion

        /// <summary>
        /// Doubles each single quote so a value can sit inside the '...' literals of the INSERT and
        /// UPDATE strings; for example O'Brien becomes O''Brien. Null stays null, and string.Format
        /// renders a null argument as empty text, so that column is written as ''.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }


        /// <summary>
        /// Retrieves ansprechpartner objects from database Table by id
        /// </summary>
        /// <param name="pID">The ansprechpartner's id.</param>
        public Ansprechpartner GetAnsprechpartnerByID(int pID)
        {
            // An id of zero is treated as missing and rejected before any connection is opened.
            if (pID == 0)
                throw new ArgumentNullException("pID", "Die Daten sind fehlerhaft oder unvollständig.");
            
            Ansprechpartner ansprechpartner = null;
            try
            {
                // The open happens inside the try, so a connection failure is also wrapped by the
                // catch below, and the finally still calls CloseConnection.
                LowDA.OpenConnection();
                string strProc = string.Format("SELECT ID, [FremdID], [FremdIdTyp], [Vorname], [Nachname], [Funktion], [Telefon], [Mobil], [Email], [Adresse], [PLZ], [Ort], [Firma] FROM Ansprechpartner WHERE ID = {0}", pID);
                using (var reader = LowDA.GetDataReader(strProc))
                {
                    // ansprechpartner keeps its null start value unless the callback runs, so the
                    // caller gets null whenever no row is passed to it.
                    reader.ReadOne(r => ansprechpartner = LoadAnsprechpartnerFromDataReader(r));
                }
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as a plain Exception whose message is the method name
                // and whose InnerException is the original error.
                throw new Exception("GetAnsprechpartnerByID", ex);
            }
            finally
            {
                LowDA.CloseConnection();
            }
            return ansprechpartner;
        }

        // Die Funktion wird verwendet für Kunden oder Gruppen
        // KundenID = FremdID wenn Kunde
        // GruppenID = FremdID wenn Gruppe
        /// <summary>
        /// Retrieves ansprechpartner objects from database Table by id
        /// </summary>
        /// <param name="pID">The ansprechpartner's id.</param>
        public List<Ansprechpartner> GetAnsprechpartnerByFremdID(int pID)
        {
            if (pID == 0)
                throw new ArgumentNullException("pID", "Die Daten sind fehlerhaft oder unvollständig.");

            var ansprechpartners = new List<Ansprechpartner>();
            // Filters on FremdID alone, so rows of every FremdIdTyp that share this number come
            // back together. The overload below narrows the result to a single type.
            string strProc = string.Format("SELECT ID, [FremdID], [FremdIdTyp], [Vorname], [Nachname], [Funktion], [Telefon], [Mobil], [Email], [Adresse], [PLZ], [Ort], [Firma] FROM Ansprechpartner WHERE FremdID = {0}", pID);
            if (pID == 0)
                throw new ArgumentNullException("pID", "Die Daten sind fehlerhaft oder unvollständig.");

            // Unlike GetAnsprechpartnerByID, the open is outside the try and there is no catch. A
            // failed open therefore propagates as is, and reader errors pass through unwrapped.
            LowDA.OpenConnection();
            try
            {
                using (var reader = LowDA.GetDataReader(strProc))
                {
                    // When no row matches, the caller receives an empty list, not null.
                    reader.ReadAll(r => ansprechpartners.Add(LoadAnsprechpartnerFromDataReader(r)));
                }
            }
            finally
            {
                LowDA.CloseConnection();
            }

            return ansprechpartners;
        }

        // Die Funktion wird verwendet für Kunden oder Gruppen
        // KundenID = FremdID wenn Kunde
        // GruppenID = FremdID wenn Gruppe

        public List<Ansprechpartner> GetAnsprechpartnerByFremdID(int pID, AnspechpartnerTyp anspechpartnerTyp)
        {
            if (pID == 0) throw new ArgumentNullException("pID", "Die Daten sind fehlerhaft oder unvollständig.");
            var ansprechpartners = new List<Ansprechpartner>();
            // The enum is cast to int to match the integer FremdIdTyp column. The upgrade in
            // UpdateDataFieds stores 1 for rows carried over from DistributorID.
            string strProc = string.Format("SELECT ID, [FremdID], [FremdIdTyp], [Vorname], [Nachname], [Funktion], [Telefon], [Mobil], [Email], [Adresse], [PLZ], [Ort], [Firma] FROM Ansprechpartner WHERE FremdID = {0} And FremdIdTyp = {1}", pID, (int)anspechpartnerTyp);
            LowDA.OpenConnection();
            try
            {
                using (var reader = LowDA.GetDataReader(strProc))
                {
                    reader.ReadAll(r => ansprechpartners.Add(LoadAnsprechpartnerFromDataReader(r)));
                }
            }
            finally
            {
                LowDA.CloseConnection();
            }
            return ansprechpartners;
        }

        /// <summary>
        /// Retrieves all ansprechpartners from database
        /// </summary>
        /// <returns>List ansprechpartners</returns>
        public  List<Ansprechpartner> GetAll()
        {
            var ansprechpartners = new List<Ansprechpartner>();
            // Rows are returned in ascending ID order. Because ID is a COUNTER column (see
            // create_table), this follows the order in which the rows were created.
            const string strProc = "SELECT ID, [FremdID], [FremdIdTyp], [Vorname], [Nachname], [Funktion], [Telefon], [Mobil], [Email], [Adresse], [PLZ], [Ort], [Firma] FROM Ansprechpartner ORDER BY ID ASC";
            LowDA.OpenConnection();
            try
            {
                using (var reader = LowDA.GetDataReader(strProc))
                {
                    reader.ReadAll(r => ansprechpartners.Add(LoadAnsprechpartnerFromDataReader(r)));
                }
            }
            finally
            {
                LowDA.CloseConnection();
            }
            return ansprechpartners;
        }


        /// <summary>
        /// Saves unsaved ansprechpartner to database
        /// </summary>
        /// <param name="ansprechpartner">The ansprechpartner to saved.</param>
        public void InsertAnsprechpartner(Ansprechpartner ansprechpartner)
        {
            // A null object is rejected before any connection is opened.
            if (ansprechpartner == null) 
                throw new ArgumentNullException(TABLE_NAME, "Die Daten sind fehlerhaft oder unvollständig.");
            try
            {
                LowDA.OpenConnection();
                // Placeholders 0 to 11 follow the column list in order. The numeric fields
                // FremdID, FremdIdTyp and PLZ are formatted directly, without EscapeSql.
                const string strFormat = "INSERT INTO Ansprechpartner ([FremdID], [FremdIdTyp], [Vorname], [Nachname], [Funktion], [Telefon], [Mobil], [Email], [Adresse], [PLZ], [Ort], [Firma]) VALUES ('{0}', '{1}', '{2}', '{3}', '{4}', '{5}', '{6}', '{7}', '{8}', '{9}', '{10}', '{11}')";
                string strProc = string.Format(strFormat, ansprechpartner.FremdID, ansprechpartner.FremdIdTyp,
                            EscapeSql(ansprechpartner.Vorname), EscapeSql(ansprechpartner.Nachname), EscapeSql(ansprechpartner.Funktion),
                            EscapeSql(ansprechpartner.Telefon), EscapeSql(ansprechpartner.Mobil), EscapeSql(ansprechpartner.Email), EscapeSql(ansprechpartner.Adresse),
                            ansprechpartner.PLZ, EscapeSql(ansprechpartner.Ort), EscapeSql(ansprechpartner.Firma));

                // The new identity is written back to the object only after a non-zero result. A
                // zero result is turned into an exception, which the catch then wraps.
                int ansprechpartnerID = LowDA.InsertDataAndGetIdentity(strProc);
                if (ansprechpartnerID == 0)
                    throw new Exception("Fehler beim speichern.");

                ansprechpartner.ID = ansprechpartnerID;
            }
            catch (Exception ex)
            {
                // As with the read method, the wrapper's message is the method name and the
                // original error is kept as the inner exception.
                throw new Exception("InsertAnsprechpartner", ex);
            }
            finally
            {
                LowDA.CloseConnection();
            }
        }

        /// <summary>
        /// Save changed object on ansprechpartner table
        /// </summary>
        /// <param name="ansprechpartner">The ansprechpartner to saved.</param>
        public int Save(Ansprechpartner ansprechpartner)
        {
            if (ansprechpartner == null) 
                throw new ArgumentNullException("Ansprechpartner c", "Die Daten sind fehlerhaft oder unvollständig.");

            int affected = 0;
            try
            {
                LowDA.OpenConnection();
                // Placeholder 12 is the row ID in the WHERE clause. Every column is overwritten
                // from the object, so a null text property clears the stored value to ''.
                const string strFormat = "UPDATE Ansprechpartner SET " +
                                         " FremdID='{0}', FremdIdTyp = '{1}', Vorname = '{2}', Nachname = '{3}', Funktion = '{4}', Telefon = '{5}', Mobil = '{6}', Email = '{7}', Adresse = '{8}', PLZ = '{9}', Ort = '{10}', Firma= '{11}' "+
                                         "WHERE ID = {12}";
                string strProc = string.Format(strFormat, ansprechpartner.FremdID, ansprechpartner.FremdIdTyp,
                            EscapeSql(ansprechpartner.Vorname), EscapeSql(ansprechpartner.Nachname), EscapeSql(ansprechpartner.Funktion),
                            EscapeSql(ansprechpartner.Telefon), EscapeSql(ansprechpartner.Mobil), EscapeSql(ansprechpartner.Email), EscapeSql(ansprechpartner.Adresse),
                            ansprechpartner.PLZ, EscapeSql(ansprechpartner.Ort), EscapeSql(ansprechpartner.Firma), ansprechpartner.ID);

                // The affected-row count is passed back to the caller as is; this method does not
                // check it.
                affected = LowDA.ExecuteNonQuery(strProc);
            }
            catch (Exception e)
            {
                // The error is rewrapped with its own message, so the caller still sees the
                // original text and the inner exception.
                throw new Exception(e.Message, e);
            }
            finally
            {
                LowDA.CloseConnection();
            }

            return affected;
        }

        public int Delete(int id)
        {
            // Rejects zero and negative ids. Only positive values reach the DELETE statement.
            if (!(id > 0))
                throw new ArgumentNullException("Ansprechpartner id", "Die Daten sind fehlerhaft oder unvollständig.");

            int affected = 0;
            try
            {
                LowDA.OpenConnection();
                const string strFormat = "Delete FROM Ansprechpartner WHERE ID = {0}";
                string strProc = string.Format(strFormat, id);

                affected = LowDA.ExecuteNonQuery(strProc);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e);
            }
            finally
            {
                LowDA.CloseConnection();
            }

            return affected;
        }

        /// <summary>
        /// Clears the ansprechpartner table!
        /// </summary>
        public int ClearAnsprechpartnerTable()
        {
            int affected = 0;
            try
            {
                LowDA.OpenConnection();
                // Removes every row but leaves the table and its columns in place. The number of
                // deleted rows is returned.
                const string strProc = "DELETE FROM Ansprechpartner";
                affected = LowDA.ExecuteNonQuery(strProc);
            }
            catch (Exception e)
            {
                throw new Exception(e.Message, e);
            }
            finally
            {
                LowDA.CloseConnection();
            }

            return affected;
        }
        #region CheckTable/upgrade

        /// <summary>
        /// Chooses one of three cases from the table's current columns. With no FremdID it runs the
        /// full migration; with FremdID but no Firma it adds Firma; otherwise it changes nothing.
        /// Each case closes the connection itself.
        /// </summary>
        private void UpdateDataFieds()
        {
            string selectQuery = "select * from Ansprechpartner";
            LowDA.OpenConnection();
            // Only the column names of this result are inspected, to detect which layout the table
            // has.
            var dt = LowDA.GetDataTable(selectQuery);
            if (!dt.ColumnExistsInTable("FremdID"))
            {
                try
                {
                    LowDA.BeginTrans();
                    // All of the new columns are added in a single ALTER statement, inside the
                    // transaction begun above.
                    string query = "ALTER TABLE Ansprechpartner ADD COLUMN [FremdID] integer, [FremdIdTyp] integer, [Adresse] text(255), [PLZ] integer, [Ort] text(255), [Firma] text(255)";
                    LowDA.ExecuteTransactionNonQuery(query);
                    // Copies each row's DistributorID into the new FremdID. This must run before
                    // the DROP below, or the values would be lost.
                    query = "update Ansprechpartner set [FremdID]=[DistributorID]";
                    LowDA.ExecuteTransactionNonQuery(query);
                    // Marks the copied rows with type 1. Rows whose DistributorID was null keep a
                    // null FremdID and a null FremdIdTyp.
                    query = "update Ansprechpartner set [FremdIdTyp]=1 where [FremdID] IS NOT NULL";
                    LowDA.ExecuteTransactionNonQuery(query);
                    query = "ALTER TABLE Ansprechpartner DROP COLUMN [DistributorID]";
                    LowDA.ExecuteTransactionNonQuery(query);
                    LowDA.CommitTrans();
                }
                catch
                {
                    // Any failure rolls back the whole upgrade and rethrows the original
                    // exception.
                    LowDA.Rollback();
                    throw;
                }
                finally
                {
                    LowDA.CloseConnection();
                }
            }
            else if (!dt.ColumnExistsInTable("Firma"))
            {
                try
                {
                    LowDA.BeginTrans();
                    // This branch is for tables that already have the FremdID columns but not
                    // Firma, so only that one column is added.
                    string query = "ALTER TABLE Ansprechpartner ADD COLUMN  [Firma] text(255)";
                    LowDA.ExecuteTransactionNonQuery(query);
                    LowDA.CommitTrans();
                }
                catch
                {
                    LowDA.Rollback();
                    throw;
                }
                finally
                {
                    LowDA.CloseConnection();
                }
            }
            else
            {
                LowDA.CloseConnection();
            }
        }

        /// <summary>
        /// Creates the current layout, with ID as an auto-numbered primary key and the same columns
        /// the queries select. check_table calls it when the table does not exist.
        /// </summary>
        public void create_table()
        {
            const string query = "create table Ansprechpartner (ID COUNTER CONSTRAINT PrimaryKey PRIMARY KEY, [FremdID] integer, [FremdIdTyp] integer, [Vorname] text(255), [Nachname] text(255), [Funktion] text(255), [Telefon] text(255), [Mobil] text(255), [Email] text(255), [Adresse] text(255), [PLZ] integer, [Ort] text(255), [Firma] text(255))";
            try
            {
                LowDA.OpenConnection();
                LowDA.BeginTrans();
                LowDA.ExecuteTransactionNonQuery(query);
                LowDA.CommitTrans();
            }
            catch
            {
                LowDA.Rollback();
                throw;
            }
            finally
            {
                LowDA.CloseConnection();
            }
        }
        /// <summary>
        /// Entry point for schema setup: it creates the table or upgrades it. The catch rethrows
        /// unchanged, so any errors from table_exist, create_table or UpdateDataFieds reach the
        /// caller as they are.
        /// </summary>
        public void check_table()
        {
            try
            {
                var exist = LowDA.table_exist(TABLE_NAME);
                if (!exist)
                {
                    create_table();
                }
                else
                {
                    UpdateDataFieds();
                }
            }
            catch
            {
                throw;
            }
        }
        #endregion

    }
}
