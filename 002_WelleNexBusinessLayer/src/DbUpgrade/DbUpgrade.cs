/*
 * Upgrades a Jet (Access) database to the current schema and fills it with data from old list
 * files. The constructor converts the chosen old database into the new location through
 * DoQueryJob. It then reads the old installation's settings.ini and, when a network database is in
 * use, upgrades that database in place and records it in the application's settings.ini.
 * DoQueryJob backs up any existing target, copies the old file over it, runs querys.sql and fixed
 * statements, recomputes start numbers and imports .set files, restoring the backup if an error
 * escapes. UpdateDB repeats only the schema steps on one database, silently.
 */
using System;
using System.Text;
using System.Data.OleDb;
using System.IO;
using System.Windows.Forms;
using System.Data;
using static WelleNex.BusinessLayer.Common.CommonCode;
using WelleNex.BusinessLayer.Common;

namespace WelleNex.BusinessLayer.DbUpgrade
{
    public class DbUpgrade
    {
        /// <summary>
        /// Receives each progress or error message as one German text line.
        /// </summary>
        public delegate void LogDelegate(string meldung);

        /// <summary>
        /// The {0} placeholder receives the full path of the .mdb file that is opened.
        /// </summary>
        private const string CONNECTION_STRING = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Persist Security Info=False";
        /// <summary>
        /// Backup name placed beside main.mdb by replacing "main.mdb" in the target path, e.g.
        /// C:\App\database\main.mdb becomes C:\App\database\main_Alte2010.mdb.
        /// </summary>
        private const string BACKUP_DB_NAME = "main_Alte2010.mdb";
        /// <summary>
        /// Static, so one subscriber list serves the constructor and all static methods; the
        /// constructor and DoQueryJob raise it without a null check, so a handler must be attached
        /// before they run.
        /// </summary>
        public static event LogDelegate LogEvent;

        public DbUpgrade(string pDbPathOld, string pDbPathNew)
        {
            // The result is not checked, so the network search below runs even when this
            // conversion failed.
            DoQueryJob(pDbPathOld, pDbPathNew);
            LogEvent("Netzwerk Datenbanken werden gesucht...");
            string newNetwoorkDB = GetOldNetworkDB(pDbPathOld);

            if (newNetwoorkDB != null)
            {
                // Passing the same path twice makes DoQueryJob upgrade the network database in
                // place, keeping only the backup copy.
                if (DoQueryJob(newNetwoorkDB, newNetwoorkDB))
				{
					// Runs only after a successful in-place upgrade, so the application is pointed
					// at the network database only once it has the new schema.
					SetNewNetworkDB( newNetwoorkDB);
                }
            }
        }

        private void SetNewNetworkDB(string pNewNetworkDB)
        {
            // Writes to the settings.ini of the running application, not to the one of the old
            // installation read by GetOldNetworkDB.
            string settingsFile = Path.Combine(Application.StartupPath, "settings.ini");
            bool full = Utility.WriteIniValue("Network", "InUse", "1", settingsFile);
            // Stores the share root rather than the file, e.g. X:\Firma\database\main.mdb becomes
            // X:\Firma; GetOldNetworkDB rebuilds the file path from such a root.
            bool path = Utility.WriteIniValue("Network", "Path", pNewNetworkDB.Replace(@"\database\main.mdb".Replace('\\', Path.DirectorySeparatorChar), ""), settingsFile);

        }

        private string GetOldNetworkDB(string pOldPath)
        {
            // Strips "database\main.mdb" from the old path to find the installation folder, e.g.
            // C:\Alt\database\main.mdb gives C:\Alt\settings.ini.
            string iniFile = Path.Combine(pOldPath.Replace(@"database\main.mdb".Replace('\\', Path.DirectorySeparatorChar), ""), "settings.ini");
            string full=Utility.GetIniValue("Network", "InUse", iniFile);
            string path = Utility.GetIniValue("Network", "Path", iniFile);

            // InUse must be exactly "1" after trimming; otherwise null tells the constructor that
            // no network database exists. Path X:\Firma yields X:\Firma\database\main.mdb.
            return full.Trim() == "1" ? Path.Combine(path, "database", "main.mdb") : null;
        }

        public static bool DoQueryJob(string pDbPathOld, string pDbPathNew)
        {
            string newDbPath = pDbPathNew;
            // The old .set list files sit in a "list" folder beside the database folder, e.g.
            // C:\Alt\list.
            string oldListDir = Path.Combine(pDbPathOld.Replace(@"\database\main.mdb".Replace('\\', Path.DirectorySeparatorChar), ""), "list");
            string queryFile = Path.Combine(Application.StartupPath, "querys.sql");
            string employeeSetFile = Path.Combine(oldListDir, "Employee.set");
            string[] listFiles = new string[] { Path.Combine(oldListDir, "CustCountry.set"), Path.Combine(oldListDir, "CustGroup.set"), Path.Combine(oldListDir, "CustSalutation.set"), Path.Combine(oldListDir, "ProdGroup.set"), Path.Combine(oldListDir, "ProdUnit.set") };
            // Parallel to listFiles: the entry at the same index names the Lists section that
            // file's lines are stored under.
            string[] lists = new string[] { "CustomerCountry", "CustomerGroup", "CustomerSalutation", "ProductCategory", "ProductUnit" };
            string[] otherNewQuerys =new string[] 
            {
                "Create Table Employees(ID COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,[Nachname] text(255),[Vorname] text(255),[Titel] text(255),[Position] text(255),[Straße] text(255),[PLZ] text(255),[Ort] text(255),[Land] text(255),[OfficeTelefon] text(255),[OfficeFax] text(255),[OfficeEmail] text(255),[PrivatTelefon1] text(255),[PrivatTelefon2] text(255),[PrivatEmail] text(255),[Gruppe] text(255),[Username] text(255),[Bemerkungen] memo)",
                "DROP TABLE  Templates;",
                "DROP TABLE  Reports;",
                "Alter Table InRptTexts add column [ExtraText] memo;",
                "Alter Table OffRptTexts add column [ExtraText] memo;",
                "update InRepetitions set Zeit ='Monate' where Zeit ='Monaten'",
                "update inrepetitions set bisgesamt=5 where bisgesamt=0",
                "update inrepetitions set bisgesamt=0 where bisgesamt=1",
                "update inrepetitions set bisgesamt=1 where bisgesamt=5",
            
            };
            // Yields the stored start value plus the highest existing number plus one, e.g. Val 0
            // and max ReNr 41 give 42. An empty table or a missing Settings row yields NULL.
            string[] startNrQuerys = new string[] { "SELECT SUM([Val]+ (SELECT max([ReNr])+1 FROM Invoices)) FROM Settings WHERE [Section]='Document' AND [Key]='StartInvoiceNr'"
                                                  , "SELECT SUM([Val]+ (SELECT max([KVNr])+1 FROM Offers)) FROM Settings WHERE [Section]='Document' AND [Key]='StartOfferNr'" };
            string[] startNrSetQuerys = new string[] { "UPDATE Settings SET [Val]={0} WHERE [Section]='Document' AND [Key]='StartInvoiceNr'"
                                                     , "UPDATE Settings SET [Val]={0} WHERE [Section]='Document' AND [Key]='StartOfferNr'" };


            if (!File.Exists(queryFile))
            {
                LogEvent(string.Format("FEHLER:{0}Die Abtragen für die Datenbank wurden nicht gefunden!", Environment.NewLine));
                return false;
            }

			if (File.Exists(pDbPathOld))
			{
				LogEvent(string.Format("Alte DB: {0}", pDbPathOld));
				LogEvent("Die alte DB wird kopiert...");
				// An existing target is backed up first. The user may cancel if a backup already
				// exists, because File.Copy with overwrite true would replace it.
				if (File.Exists(newDbPath))
				{
					if (File.Exists(newDbPath.Replace("main.mdb", BACKUP_DB_NAME)))
					{
						DialogResult msgRes = MessageBox.Show("Ein derzeitige Sicherungskopie der Datenbank existiert bereits.\r\nSoll diese überschrieben werden?",
							"Hinweis", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
						if (msgRes == DialogResult.No)
						{
							LogEvent("Sicherungskopie existiert breits. Convertierung wurde abgebrochen!");
							return false;
						}
					}
					File.Copy(pDbPathNew, newDbPath.Replace("main.mdb", BACKUP_DB_NAME), true);
					// Deleting the target lets the File.Copy below create it, since that copy does
					// not overwrite. In the in-place case nothing is deleted, and the backup is
					// the only copy.
					if (pDbPathOld != pDbPathNew) File.Delete(pDbPathNew);
				}
				else if (Directory.Exists(newDbPath))
					newDbPath = Path.Combine(pDbPathNew, "main.mdb");

				if (pDbPathOld != pDbPathNew)
				{
					File.Copy(pDbPathOld, newDbPath);
					LogEvent(string.Format("Die alte Datenbank liegt nun in '{0}'", newDbPath));
				}
			}
			else
			{ 
				LogEvent(string.Format("Die von Ihnen gewählte Datenbank existiert nicht!{0}Fehler in '{1}'", Environment.NewLine, pDbPathOld));
				return false; 
			}
			
			
			
			
			// Because queryFile is an absolute path, Path.Combine returns it unchanged, so this
			// reads querys.sql from the application folder.
			TextReader tr = new StreamReader(Path.Combine(oldListDir, queryFile), System.Text.Encoding.GetEncoding("iso-8859-1"));
            string line = null;

			LogEvent("Connenction wird aufgebaut...");
            var conn = new OleDbConnection();
			try
			{
				conn.ConnectionString = string.Format(CONNECTION_STRING, newDbPath);
				var cmd = new OleDbCommand("", conn);


				conn.Open();
                LogEvent(string.Format("{0}Datenbank Convertierung läuft...{0}", Environment.NewLine));
                // Each line of querys.sql is one statement. A failing line is ignored and the next
                // one runs, so statements already applied in an earlier run do not stop the
                // conversion.
                while ((line = tr.ReadLine()) != null)
                {
                    cmd.CommandText = line;
                    try { cmd.ExecuteNonQuery(); } catch (Exception) { }
                }
                


                // Index i pairs each select with the update at the same index in startNrSetQuerys:
                // invoices first, then offers.
                for (int i = 0; i < startNrQuerys.Length; i++)
                {
                    try
                    {
                        DataTable rs = new DataTable();
                        OleDbDataAdapter cs = new OleDbDataAdapter(startNrQuerys[i], conn);
                        cs.Fill(rs);
                        if (rs.Rows[0].ItemArray[0] == DBNull.Value) continue; // keine Rechnungen bzw. Angebote: die Startnummer bleibt

                        // An aggregate query always returns exactly one row, so Rows[0] exists
                        // whenever Fill succeeds.
                        int val = Convert.ToInt32(rs.Rows[0].ItemArray[0].DBNullValue());
                        cmd.CommandText = string.Format(startNrSetQuerys[i], val);
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception ex) { if (LogEvent != null) LogEvent(ex.Message); }
                }


                // Runs after querys.sql, and must run before the employee import below, because it
                // creates the Employees table that import writes into.
                foreach (string query in otherNewQuerys)
                {
                    try
                    {
                        cmd.CommandText = query;
                        cmd.ExecuteNonQuery();
                    }
                    catch (OleDbException ex) { if (LogEvent != null) LogEvent(ex.Message); }
                }
                if (LogEvent != null)
                    LogEvent("");

                LogEvent("Set Files werden gesucht...");


                if (File.Exists(employeeSetFile))
                {
                    LogEvent("Employees wurden gefunden");
                    tr.Dispose();
                    tr = new StreamReader(employeeSetFile, System.Text.Encoding.GetEncoding("iso-8859-1"));
                    string ele = "";
                    // Each line becomes one employee name with every '|' removed and the text
                    // trimmed, e.g. "|Müller |" becomes "Müller". These inserts have no inner
                    // catch, so a failure restores the backup.
                    while ((ele = tr.ReadLine()) != null)
                    {
                        cmd.CommandText = "INSERT INTO Employees(Nachname)VALUES(?);";
                        cmd.Parameters.Clear();
                        // OleDb binds '?' placeholders by the order of the parameters, not by
                        // their names, so the order of these AddWithValue calls must match the
                        // placeholders.
                        cmd.Parameters.AddWithValue("@Nachname", ele.Replace("|", "").Trim());
                        cmd.ExecuteNonQuery();
                    }
                }

                int listFilesFound = 0;
                foreach (var fi in listFiles)
                {
                    if (File.Exists(fi))
                    {
                        // The previous reader is released before tr is pointed at the next file;
                        // the finally block disposes whichever reader is current.
                        tr.Dispose();
                        tr = new StreamReader(fi, System.Text.Encoding.GetEncoding("iso-8859-1"));
                        string ele = "";
                        while ((ele = tr.ReadLine()) != null)
                        {
                            cmd.CommandText = "INSERT INTO Lists([Section],[Val])VALUES(?,?);";
                            cmd.Parameters.Clear();
                            // Array.IndexOf finds the file's position in listFiles, which selects
                            // the matching section name, e.g. ProdUnit.set goes to ProductUnit.
                            cmd.Parameters.AddWithValue("@Section", lists[Array.IndexOf(listFiles, fi)]);
                            cmd.Parameters.AddWithValue("@Val", ele.Replace("|", "").Trim());
                            cmd.ExecuteNonQuery();
                        }
                        listFilesFound++;
                    }
                }
                if (listFilesFound > 0)
                    LogEvent(string.Format("{0} 'Lists' Files gefunden.", listFilesFound));


                LogEvent(string.Format("{0}\tHabe fertig Datenbank Convertierung!", Environment.NewLine));
                return true;
            }
            catch (Exception ex)
            {
                LogEvent(string.Format("FEHLER:{0}{1}{0}", Environment.NewLine, ex.Message));
                // The connection is closed before RevertDB so the Jet file is no longer held open
                // when it is deleted and replaced.
                conn.Close();
                RevertDB(newDbPath);
                return false;
            }
            finally
            {
                if (conn.State != ConnectionState.Closed) conn.Close();
                tr.Dispose();
            }
        }

        /// <summary>
        /// Uses the cached setting values rather than querying the database, and sets each of the
        /// five document start numbers that reads below 1 to 1.
        /// </summary>
        static void CheckSubjectStartNr(OleDbCommand cmd)
        {
            string[] nrKeys = new string[] { "StartOfferNr", "StartOrderNr", "StartDeliveryNoteNr", "StartInvoiceNr", "StartCreditNoteNr" };

            foreach (var nrKey in nrKeys)
            {
                if (SettingsCache.GetValue("Document", nrKey).ToInteger() < 1)
                {
                    cmd.CommandText = "Update Settings SET [Val]=1 WHERE [Section] = 'Document' AND [Key]='" + nrKey + "'";
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Deletes the new database and copies the backup back under main.mdb, then removes the
        /// backup. When no backup exists, the new file is only deleted. Returns false if any file
        /// operation throws.
        /// </summary>
        static bool RevertDB(string pNewDbPath)
        {
            LogEvent("Ein Fehler ist aufgetreten! Sicherungskopie wird wiederhergestellt.");
            try
            {
                if (File.Exists(pNewDbPath))
                {
                    File.Delete(pNewDbPath);
                    string backupFile = pNewDbPath.Replace("main.mdb", BACKUP_DB_NAME);
                    if (File.Exists(backupFile))
                    {
                        File.Copy(backupFile, backupFile.Replace(BACKUP_DB_NAME, "main.mdb"));
                        File.Delete(backupFile);
                    }
                }
                return true;
            }
            catch (Exception) { return false; }
        }

        /// <summary>
        /// Runs the same schema steps as DoQueryJob on the database at path, with no copy, backup,
        /// import or logging. It returns false when querys.sql is missing or an error escapes the
        /// inner handlers, such as failing to open the connection.
        /// </summary>
        public static bool UpdateDB(string path)
        {
            string queryFile = Path.Combine(Application.StartupPath, "querys.sql");
            string[] otherNewQuerys =new string[] 
            {
                "Create Table Employees(ID COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,[Nachname] text(255),[Vorname] text(255),[Titel] text(255),[Position] text(255),[Straße] text(255),[PLZ] text(255),[Ort] text(255),[Land] text(255),[OfficeTelefon] text(255),[OfficeFax] text(255),[OfficeEmail] text(255),[PrivatTelefon1] text(255),[PrivatTelefon2] text(255),[PrivatEmail] text(255),[Gruppe] text(255),[Username] text(255),[Bemerkungen] memo)",
                "DROP TABLE  Templates;",
                "DROP TABLE  Reports;",
                "Alter Table InRptTexts add column [ExtraText] memo;",
                "Alter Table OffRptTexts add column [ExtraText] memo;",
                "update InRepetitions set Zeit ='Monate' where Zeit ='Monaten'",
                "update inrepetitions set bisgesamt=5 where bisgesamt=0",
                "update inrepetitions set bisgesamt=0 where bisgesamt=1",
                "update inrepetitions set bisgesamt=1 where bisgesamt=5",
            
            };
            string[] startNrQuerys = new string[] { "SELECT SUM([Val]+ (SELECT max([ReNr])+1 FROM Invoices)) FROM Settings WHERE [Section]='Document' AND [Key]='StartInvoiceNr'"
                                                  , "SELECT SUM([Val]+ (SELECT max([KVNr])+1 FROM Offers)) FROM Settings WHERE [Section]='Document' AND [Key]='StartOfferNr'" };
            string[] startNrSetQuerys = new string[] { "UPDATE Settings SET [Val]={0} WHERE [Section]='Document' AND [Key]='StartInvoiceNr'"
                                                     , "UPDATE Settings SET [Val]={0} WHERE [Section]='Document' AND [Key]='StartOfferNr'" };
            


            if (!File.Exists(queryFile))
                return false;

            TextReader tr = new StreamReader(queryFile, System.Text.Encoding.GetEncoding("iso-8859-1"));
            string line = null;

            var conn = new OleDbConnection();
            try
            {
                conn.ConnectionString = string.Format(CONNECTION_STRING, path);
                var cmd = new OleDbCommand("", conn);


                conn.Open();
                while ((line = tr.ReadLine()) != null)
                {
                    cmd.CommandText = line;
                    try { cmd.ExecuteNonQuery(); }
                    catch (Exception) { }
                }

                for (int i = 0; i < startNrQuerys.Length; i++)
                {
                    try
                    {
                        DataTable rs = new DataTable();
                        OleDbDataAdapter cs = new OleDbDataAdapter(startNrQuerys[i], conn);
                        cs.Fill(rs);
                        if (rs.Rows[0].ItemArray[0] == DBNull.Value) continue; // keine Rechnungen bzw. Angebote: die Startnummer bleibt

                        int val = Convert.ToInt32(rs.Rows[0].ItemArray[0].DBNullValue());
                        cmd.CommandText = string.Format(startNrSetQuerys[i], val);
                        cmd.ExecuteNonQuery();
                    }
                    catch { }
                }


                foreach (string query in otherNewQuerys)
                {
                    try
                    {
                        cmd.CommandText = query;
                        cmd.ExecuteNonQuery();
                    }
                    catch  { }
                }

                return true;
            }
            catch { conn.Close();  return false; }
            finally { if (conn.State != ConnectionState.Closed) conn.Close(); tr.Dispose(); }

        }
    }
}
