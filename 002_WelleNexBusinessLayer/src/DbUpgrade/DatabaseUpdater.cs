/*
 * Upgrades the application's Jet/Access .mdb file in numbered schema steps and fills in missing
 * INI grid layouts. UpdateDatabase first makes sure the grid settings and order tables exist, then
 * reads the stored schema version from the Settings row (Section 'Database', Key 'Version'). It
 * collects the SQL of every step that is still due and runs it over one OLE DB connection,
 * reporting each failing statement through OnUpdateException and moving on. It then writes the new
 * version back through WriteDbVersion. UpdateOnlineDatabase takes a separate path: it backs up the
 * file, runs DbUpgrade.UpdateDB, restores the backup on failure and then imports images. Every
 * method works on the file at CommonCode.FullPathDataSource.
 */
namespace WelleNex.BusinessLayer.DbUpgrade
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.OleDb;
    using System.IO;
    using System.Linq;

    using WelleNex.BusinessLayer.Access.Classes;
    using WelleNex.BusinessLayer.Access.Dal;
    using WelleNex.BusinessLayer.Apps.KingPaymentsBUS.DataAccess;
    using WelleNex.BusinessLayer.Common;
    using WelleNex.BusinessLayer.Invoice;
    using WelleNex.BusinessLayer.Teamwork;

    #endregion Using Directives

    /// <summary>
    /// Apart from the event, the class keeps no state: each method builds its own connection or
    /// data-access objects from the shared data-source path.
    /// </summary>
    public class DatabaseUpdater
    {
        #region Properties

        /// <summary>
        /// Jet 4.0 OLE DB connection template; {0} is filled with CommonCode.FullPathDataSource in
        /// UpdateDatabase, WriteDbVersion and GetDbVersion.
        /// </summary>
        private const string CONNECTION_STRING = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Persist Security Info=False";

        #endregion Properties

        #region Events

        public delegate void UpdateExceptionHandler(object sender, Exception ex);

        /// <summary>
        /// UpdateDatabase raises this once for every statement that throws. With no handler
        /// attached, those failures are dropped and the remaining statements still run.
        /// </summary>
        public event UpdateExceptionHandler OnUpdateException;

        #endregion Events

        #region Public Methods

        /// <summary>
        /// DB-Update ( mdb-Baustelle )
        /// </summary>
        public void UpdateDatabase(Version kbVersion)
        {
            // Runs on every call, whatever the versions are; it only writes INI entries that are
            // empty or missing.
            this.CheckGridSettings();
            // The return value is ignored here. DokumentBestellung has to exist before steps 2, 4
            // and 5, which alter or update it.
            this.CheckOrderTables();

            var cmds = new List<string>();

            // Yields 0 when the Settings row is missing or its value does not parse, so a database
            // with no version runs every step that the application major version allows.
            int dbVersion = this.GetDbVersion();

            bool update = false;

            // Each step N runs when the stored version is at most N-1, so the steps add up in
            // order. Example: stored 5 with Major 7 appends steps 6 to 12; Major 6 can only reach
            // steps 1 to 3. Step 1 tests for equality with 0, so a negative stored value skips it
            // but runs step 2 onward.
            update = dbVersion == 0 && kbVersion.Major >= 6;
            if (update)
            {
                // The list builders run here, at collection time. Steps 6 to 9 already touch the
                // database (CheckTable calls and reads) before any collected statement has run.
                cmds.AddRange(this.DbUpdateVersion1());
            }

            update = dbVersion <= 1 && kbVersion.Major >= 6;
            if (update)
            {
                cmds.AddRange(this.DbUpdateVersion2());
            }

            update = dbVersion <= 2 && kbVersion.Major >= 6;
            if (update)
            {
                cmds.AddRange(this.DbUpdateVersion3());
            }

            update = dbVersion <= 3 && kbVersion.Major >= 7;
            if (update)
            {
                cmds.AddRange(this.DbUpdateVersion4());
            }

            update = dbVersion <= 4 && kbVersion.Major >= 7;
            if (update)
            {
                cmds.AddRange(this.DbUpdateVersion5());
            }

            update = dbVersion <= 5 && kbVersion.Major >= 7;
            if (update)
            {
                cmds.AddRange(this.DbUpdateVersion6());
            }

            update = dbVersion <= 6 && kbVersion.Major >= 7;
            if (update)
            {
                cmds.AddRange(this.DbUpdateVersion7());
            }

            update = dbVersion <= 7 && kbVersion.Major >= 7;
            if (update)
            {
                cmds.AddRange(this.DbUpdateVersion8());
            }

            update = dbVersion <= 8 && kbVersion.Major >= 7;
            if (update)
            {
                cmds.AddRange(this.DbUpdateVersion9());
            }

            update = dbVersion <= 9 && kbVersion.Major >= 7;
            if (update)
            {
                cmds.AddRange(this.DbUpdateVersion10());
            }

            update = dbVersion <= 10 && kbVersion.Major >= 7;
            if (update)
            {
                cmds.AddRange(this.DbUpdateVersion11());
            }

            update = dbVersion <= 11 && kbVersion.Major >= 7;
            if (update)
            {
                cmds.AddRange(this.DbUpdateVersion12());
            }


            // Nothing is due, for example when the stored version is 12, or when it is 3 and Major
            // is 6: the method returns without writing a version.
            if (cmds.Count == 0)
            {
                return;
            }

            string connectionstring = string.Format(CONNECTION_STRING, CommonCode.FullPathDataSource);
            // One connection and one command are reused for all statements. The open-state check
            // inside the loop reopens the connection if it is not open when the next statement
            // comes.
            var conn = new OleDbConnection(connectionstring);
            var cmd = new OleDbCommand();
            cmd.Connection = conn;

            // DB Updates ausfuehren
            foreach (string cmdToExcec in cmds)
            {
                // The try sits inside the loop, so one failing statement, such as adding a column
                // that already exists, does not stop the statements after it. A step can therefore
                // end up partly applied.
                try
                {
                    if (conn.State != ConnectionState.Open)
                    {
                        conn.Open();
                    }

                    cmd.CommandText = cmdToExcec;
                    cmd.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    if (this.OnUpdateException != null)
                    {
                        this.OnUpdateException(this, ex);
                    }
                }
            }

            // The connection is closed once, after the last statement. The version that follows is
            // written even when statements failed: 12 if Major is 7 or higher, otherwise 3. A
            // Major 6 run on a fresh file stores 3, and a later Major 7 run then applies steps 4
            // to 12.
            if (conn != null && conn.State == ConnectionState.Open)
            {
                conn.Close();
            }

            // WelleNex 6 kennt nur die Updates bis Version 3
            this.WriteDbVersion(kbVersion.Major >= 7 ? 12 : 3);
        }

        /// <summary>
        /// Update auf Online/SaaS-Datenbanken ( KB_install.exe Baustelle )
        /// </summary>
        public void UpdateOnlineDatabase()
        {
            // Only a database with no stored version (0) is migrated; any positive version returns
            // at once.
            int dbVersion = this.GetDbVersion();

            if (dbVersion > 0)
            {
                return;
            }

            // The backup sits next to the data file as main_backup.mdb. A stale backup is deleted
            // first and delete errors are ignored. If that delete failed, the File.Copy below
            // throws, because this overload does not overwrite an existing file.
            string backup = "main_backup.mdb";
            string dir = Path.GetDirectoryName(CommonCode.FullPathDataSource);
            string path = Path.Combine(dir, backup);

            try
            {
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }
            catch
            {
            }

            // Without a data file there is nothing to migrate, so the method returns before
            // calling UpdateDB.
            if (File.Exists(CommonCode.FullPathDataSource))
            {
                // Backup machen
                File.Copy(CommonCode.FullPathDataSource, path);
            }
            else
            {
                return;
            }

            // A false result triggers the restore below; the backup is taken beforehand so that
            // UpdateDB always works on a file with a copy beside it.
            bool hasbeenMigrated = DbUpgrade.UpdateDB(CommonCode.FullPathDataSource);

            #region Fehler aufgetreten: Backup einspielen

            // Restore: delete the working file, copy the backup over it, then remove the backup.
            // Errors are swallowed, so a failed restore leaves whatever state the file operations
            // reached. After a successful migration the backup file is kept.
            if (!hasbeenMigrated)
            {
                try
                {
                    File.Delete(CommonCode.FullPathDataSource);
                    File.Copy(path, CommonCode.FullPathDataSource);
                    File.Delete(path);
                }
                catch
                {
                }

                return;
            }

            #endregion Fehler aufgetreten: Backup einspielen

            try
            {
                // Runs only after a successful migration; its exceptions are ignored, so the
                // method still ends normally.
                PreviousUpgrade.import_db_images(CommonCode.FullPathDataSource);
            }
            catch
            {
            }
        }

        /// <summary>
        ///  Prüft, ob die Bestellungstabellen vorhanden sind, und legt sie gegebenenfalls an
        /// </summary>
        public bool CheckOrderTables()
        {
            // Table existence is probed by querying the table: any exception from either SELECT is
            // taken to mean that a table is missing.
            var dal = new DataController();
            dal.InitGenericManager(CommonCode.FullPathDataSource);

            string sql = "select TOP 1 * from DokumentBestellung";
            string sqlDetails = "select TOP 1 * from DokumentBestellungProdukte";

            // Set right after the header query succeeds. When only DokumentBestellungProdukte is
            // missing, only that table is created; when the header is missing, the detail query is
            // never reached and both CREATEs run.
            bool orderTableExists = false;
            try
            {
                dal.GenericMan.GetGenericData(sql);
                orderTableExists = true;
                dal.GenericMan.GetGenericData(sqlDetails);
            }
            catch
            {
                // Tabellen sind noch nicht vorhanden
                string createdsql = "Create Table DokumentBestellung (ID COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,"
                    + "Status text(50), " + "Betreff text(255)," + "Referenz text(255)," + "Datum DATETIME DEFAULT NOW() NOT NULL, "
                    + "Leistungszeitraum text(255), " + "ZeigeLogo smallint DEFAULT 0," + "Waehrung text(5)," + "ZeigeSumme smallint DEFAULT 1,"
                    + "KundeID long, " + "Anrede text(255), " + "KundenName text(255), " + "Kontaktperson text(255), " + "Adresse text(255), "
                    + "Plz text(255), " + "Ort text(255), " + "Land text(255), " + "UID text(255), " + "MwStAktiv smallint DEFAULT 1, "
                    + "RabattProzent decimal(24,6), " + "SummeNetto decimal(24,6), " + "SummeMwst decimal(24,6), " + "SummeBrutto decimal(24,6),"
                    + "Vortext memo, " + "ExtraText memo, " + "Zahlungsbedingung memo, " + "Schlusstext memo, " + "Bearbeiter text(255), " + "LieferAdresse text(255))"; 

                // The detail table has its own counter key. Its rows carry AuftragID and ProdID as
                // plain long columns, with no constraint between the tables.
                string createddetailssql = "Create Table DokumentBestellungProdukte (ID COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,"
                    + "AuftragID long, " + "ProdID long, " + "Artikelname text(255), " + "Beschreibung memo, " + "EinzelpreisNetto decimal(24,6), "
                    + "Einheit text(255), " + "Menge decimal(24,6), " + "RabattProzent decimal(24,6), " + "RabattWert decimal(24,6), "
                    + "MwStProzent decimal(24,6), " + "MwStWert decimal(24,6), " + "SummeNetto decimal(24,6), " + "SummeBrutto decimal(24,6), "
                    + "HauptGruppe text(255), " + "SubGruppe text(255), " + "SortID smallint default 0, " + "Positionsnummer text(50))"; 

                try
                {
                    // If either CREATE throws, for example on a detail table that already existed,
                    // the method returns false even when the header table was just created.
                    // Otherwise, and when both tables were already there, it returns true.
                    if (!orderTableExists) dal.GenericMan.ExecuteDirectQuery(createdsql);
                    dal.GenericMan.ExecuteDirectQuery(createddetailssql);
                }
                catch
                {
                    return false;
                }
            }

            return true;
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        ///  Schreibt DB-Version in die Settings-Tabelle
        /// </summary>
        private void WriteDbVersion(int version)
        {
            // Works as an upsert. ExecuteScalar returns null only when no row matches, and then
            // the insert is used. A row whose Val is NULL yields DBNull, not null, so that case
            // takes the update path.
            string sql = "select Val from Settings where [Section]='Database' AND [Key]='Version'";
            // The version is stored as text in Val, for example '12', which GetDbVersion parses
            // back with int.TryParse.
            string upd = string.Format("Update Settings set [Val]='{0}' where [Section]='Database' AND [Key]='Version'", version);
            string ins = string.Format("Insert Into Settings ([Section],[Key],[Val]) values('Database','Version','{0}')", version);

            string connectionstring = string.Format(CONNECTION_STRING, CommonCode.FullPathDataSource);
            var conn = new OleDbConnection(connectionstring);
            var cmd = new OleDbCommand();
            try
            {
                // Exceptions from Open or from the queries propagate to UpdateDatabase; the
                // finally block only makes sure the connection is closed.
                conn.Open();
                cmd.Connection = conn;
                cmd.CommandText = sql;
                object result = cmd.ExecuteScalar();

                if (result == null)
                {
                    cmd.CommandText = ins;
                }
                else
                {
                    cmd.CommandText = upd;
                }

                cmd.ExecuteNonQuery();
            }
            finally
            {
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// DB-Version aus Access-Datenbank lesen
        /// </summary>
        private int GetDbVersion()
        {
            // Reads the same Settings row that WriteDbVersion writes.
            string sql = "select Val from Settings where [Section]='Database' AND [Key]='Version'";

            // now we need to put the path together in one complete string
            string connectionstring = string.Format(CONNECTION_STRING, CommonCode.FullPathDataSource);
            var conn = new OleDbConnection(connectionstring);

            var cmd = new OleDbCommand(sql, conn);
            int dbVersion = 0;

            // A failing Open, for example when the data file is missing, throws to the caller; the
            // finally block still closes the connection.
            try
            {
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }

                // Convert.ToString turns a null (no row) or DBNull result into an empty string.
                // TryParse then fails and leaves dbVersion at 0.
                var result = Convert.ToString(cmd.ExecuteScalar());
                int.TryParse(result, out dbVersion);
            }
            finally
            {
                if (conn != null && conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
            }

            return dbVersion;
        }

        /// <summary>
        /// Checkt GridsConfiguration
        /// </summary>
        private void CheckGridSettings()
        {
            // Default layout strings, each written verbatim to one INI section under the key
            // GridInfo. Existing non-empty values are never overwritten, so a user's stored
            // layouts survive.
            string v510 = "1:100:0|1:100:1|1:100:2|1:100:3|1:100:4|1:100:5|1:100:6|1:100:7|0:100:8|0:100:9|0:100:10|0:100:11|" +
                "0:100:12|0:100:13|0:100:14|0:100:15|0:100:16|0:100:17|0:100:18|0:100:19|0:100:20|0:100:21|";

            string v513 = "1:100:0|1:100:1|1:100:2|1:100:3|1:100:4|1:100:5|0:100:6|0:100:7|0:100:8|0:100:9|0:100:10|0:100:11|" +
                "0:100:12|0:100:13|0:100:14|0:100:15|0:100:16|0:100:17|0:100:18|0:100:19|0:100:20|0:100:21|0:100:22|";

            string v576 = "0:100:0|1:100:1|1:100:2|1:100:3|0:100:4|0:100:5|1:100:6|0:100:7|1:100:8|1:100:9|1:100:10|0:100:11|" +
                "0:100:12|0:100:13|1:100:14|0:100:15|0:100:16|0:100:17|0:100:18|0:100:19|0:100:20|0:100:21|0:100:22|";

            string v600 = "0:100:0|1:100:1|1:100:2|1:100:3|1:100:4|0:100:5|0:100:6|0:100:7|0:100:8|0:100:9|0:100:10|0:100:11|";

            string v700 = "0:100:0|1:100:1|1:100:2|1:100:3|0:100:4|0:100:5|1:100:6|0:100:7|1:100:8|1:100:9|1:100:10|0:100:11|0:100:12|0:100:13|" +
                "1:100:14|0:100:15|0:100:16|0:100:17|0:100:18|0:100:19|0:100:20|0:100:21|0:100:22|0:100:23|";

            // All five keys are read before any write. Each key is checked and written on its own,
            // so a partly filled INI only gets its gaps filled.
            string grid1 =
                Utility.GetIniValue("kryptonPanel.customerGrid", "GridInfo", CommonCode.WELLENEX_INI_PATH);
            string grid2 =
                Utility.GetIniValue(
                    "panelHintergrund.productGrid", "GridInfo", CommonCode.WELLENEX_INI_PATH);
            string grid3 =
                Utility.GetIniValue(
                    "panelHintergrund.dataGridDistributors", "GridInfo", CommonCode.WELLENEX_INI_PATH);
            string grid4 =
                Utility.GetIniValue(
                    "kryptonSplitContainer1.Panel2.dataGrid", "GridInfo", CommonCode.WELLENEX_INI_PATH);
            string grid5 =
                Utility.GetIniValue("kryptonPanel.carrierGrid", "GridInfo", CommonCode.WELLENEX_INI_PATH);

            if (string.IsNullOrEmpty(grid1))
            {
                Utility.WriteIniValue("kryptonPanel.customerGrid", "GridInfo", v510, CommonCode.WELLENEX_INI_PATH);
            }

            if (string.IsNullOrEmpty(grid2))
            {
                Utility.WriteIniValue("panelHintergrund.productGrid", "GridInfo", v513, CommonCode.WELLENEX_INI_PATH);
            }

            if (string.IsNullOrEmpty(grid3))
            {
                Utility.WriteIniValue("panelHintergrund.dataGridDistributors", "GridInfo", v576, CommonCode.WELLENEX_INI_PATH);
            }

            if (string.IsNullOrEmpty(grid4))
            {
                // Note the pairing: v600 goes to the dataGrid section and v700 to carrierGrid. The
                // variable names do not follow the grid numbering.
                Utility.WriteIniValue("kryptonSplitContainer1.Panel2.dataGrid", "GridInfo", v600, CommonCode.WELLENEX_INI_PATH);
            }

            if (string.IsNullOrEmpty(grid5))
            {
                Utility.WriteIniValue("kryptonPanel.carrierGrid", "GridInfo", v700, CommonCode.WELLENEX_INI_PATH);
            }
        }

        /// <summary>
        /// Routine zur Datenbank-Anpassung (ab Nachfolgeversion vom original WelleNex 6)
        /// </summary>
        private List<string> DbUpdateVersion1()
        {
            // Adds columns to Distributors and creates Ansprechpartner, DistributorItems,
            // Buchungen and Kontenplan. The Buchungen statement is joined from several literals
            // into one CREATE TABLE, so it runs as a single command.
            return new List<string>
                       {
                           "Alter Table Distributors add column MyCustomerNumber text(255)",
                           "Alter Table Distributors add column UID text(255)",
                           "Alter Table Distributors add column PayConditions memo",
                           "Alter Table Distributors add column DeliveryTerms memo",
                           "Alter Table Distributors add column [Group] text(255)",
                           "Alter Table Distributors add column SupplierNumber text(255)",
                           "Alter Table Distributors add column Added DATETIME DEFAULT NOW()",
                           "Alter Table Distributors add column UseVat BIT DEFAULT TRUE",
                           "Alter Table Distributors add column Field1 text(255)",
                           "Alter Table Distributors add column Field2 text(255)",
                           "Alter Table Distributors add column Field3 text(255)",
                           "Alter Table Distributors add column Field4 text(255)",
                           "Alter Table Distributors add column Field5 text(255)",
                           "Create Table Ansprechpartner(ID COUNTER CONSTRAINT PrimaryKey PRIMARY KEY, DistributorID long, Vorname Text(255),Nachname text(255),Funktion text(255),Telefon text(255),Mobil text(255),Email text(255))",
                           "Create Table DistributorItems(ID COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,DistributorID long,ProductID long)",
                           "create table Buchungen( ID COUNTER CONSTRAINT PrimaryKey PRIMARY KEY," + "Konto long," + "Nummer text(255)," +
                           "Datum DATETIME DEFAULT  NOW() NOT NULL," + "Beschreibung text(255)," + "MwStProzent decimal(24,6)," +
                           "Brutto decimal(24,6))",
                           "Create Table Kontenplan(ID COUNTER CONSTRAINT PrimaryKey PRIMARY KEY, Nummer text(255),Typ text(255),Beschreibung text(255),Standardtext text(255),MwSt decimal(24,6),Anfangssaldo decimal(24,6),NummerExport text(255))",
                       };
        }

        /// <summary>
        /// Routine zur Datenbank-Anpassung (ab Nachfolgeversion vom original WelleNex 6)
        /// </summary>
        private List<string> DbUpdateVersion2()
        {
            // Changes LieferAdresse to memo in seven tables. DokumentBestellung is included
            // because CheckOrderTables has created it with a text(255) LieferAdresse.
            var updates = new List<string>();

            // Länger machen
            updates.Add("Alter Table Customers alter LieferAdresse memo");
            updates.Add("Alter table OffRptHeads alter LieferAdresse memo");
            updates.Add("Alter table DokumentAuftrag alter LieferAdresse memo");
            updates.Add("Alter table DokumentBestellung alter LieferAdresse memo");
            updates.Add("Alter table DokumentGutschrift alter LieferAdresse memo");
            updates.Add("Alter table DokumentLieferschein alter LieferAdresse memo");
            updates.Add("Alter table InRptHeads alter LieferAdresse memo");

            return updates;
        }

        /// <summary>
        /// Routine zur Datenbank-Anpassung (ab Nachfolgeversion vom original WelleNex 6)
        /// </summary>
        private List<string> DbUpdateVersion3()
        {
            // Creates the ActionLog table; ActionTime is filled by its NOW() default when a row is
            // inserted.
            var updates = new List<string>();

            // Tabelle für aktionslogs
            updates.Add(
                "Create Table ActionLog (ID COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,Task long,FromTyp long,FromID long,ToTyp long,ToID long,ActionTime DATETIME DEFAULT NOW() NOT NULL)");

            return updates;
        }

        /// <summary>
        /// Routine zur Datenbank-Anpassung (WelleNex 7 AND Nachfolgeversionen)
        /// </summary>
        private List<string> DbUpdateVersion4()
        {
            // Creates DocumentStatus. The updates below then overwrite every existing Status in
            // four document tables, and Stat in Offers, with 0.
            var updates = new List<string>();

            // Tabelle für Dokumentenstatus anlegen
            updates.Add("CREATE TABLE DocumentStatus(ID COUNTER CONSTRAINT PrimaryKey PRIMARY KEY, DocumentID long, DocumentType long, Comment text(255), " + "CreateTime DATETIME DEFAULT NOW() NOT NULL, RememberMe BIT, RememberDate DATETIME DEFAULT NOW() NOT NULL)");

            // Status-Felder auf Null setzen bei Dokumenten und Angeboten
            updates.Add("update DokumentAuftrag set Status=0");
            updates.Add("update DokumentLieferschein set Status=0");
            updates.Add("update DokumentGutschrift set Status=0");
            updates.Add("update DokumentBestellung set Status=0");
            updates.Add("update Offers set Stat=0");

            return updates;
        }

        /// <summary>
        /// Routine zur Datenbank-Anpassung (WelleNex 7 AND Nachfolgeversionen)
        /// </summary>
        private List<string> DbUpdateVersion5()
        {
            // Each ALTER is followed by an update that sets Template to an empty string, so
            // existing rows end up with '' rather than NULL. The pair order per table must be
            // kept, because the update needs the new column.
            var updates = new List<string>();

            // Vorlage für die Dokumente

            updates.Add("Alter Table InRptHeads add column Template text(255)");
            updates.Add("update InRptHeads set Template=''");
            updates.Add("Alter Table OffRptHeads add column Template text(255)");
            updates.Add("update OffRptHeads set Template=''");
            updates.Add("Alter Table DokumentAuftrag add column Template text(255)");
            updates.Add("update DokumentAuftrag set Template=''");
            updates.Add("Alter Table DokumentLieferschein add column Template text(255)");
            updates.Add("update DokumentLieferschein set Template=''");
            updates.Add("Alter Table DokumentGutschrift add column Template text(255)");
            updates.Add("update DokumentGutschrift set Template=''");
            updates.Add("Alter Table DokumentBestellung add column Template text(255)");
            updates.Add("update DokumentBestellung set Template=''");

            return updates;
        }

        /// <summary>
        /// Routine zur Datenbank-Anpassung (WelleNex 7 AND Nachfolgeversionen)
        /// </summary>
        private List<string> DbUpdateVersion6()
        {
            // Unlike the other steps, this one reads data while the list is being built.
            // CheckTable and GetAll run immediately, before any collected statement from earlier
            // steps has executed.
            var updates = new List<string>();

            // Provision neu berechnen bisher nur möglich, wenn Netto-Betrag noch nicht berechnet worden ist.

            var provisionDal = new ProvisionDal(CommonCode.FullPathDataSource);
            provisionDal.CheckTable();

            // Only provisions with an amount of exactly 0 and Verrechnet false are recalculated;
            // all others keep their values.
            List<Provision> allZeroProvisions = provisionDal.GetAll(0).Where(
                provision => (provision.Provisionsbetrag == 0) && provision.Verrechnet == false).ToList();

            var dal = new InvoicesDal(CommonCode.FullPathDataSource);

            foreach (Provision provision in allZeroProvisions)
            {
                Invoices invoices = dal.GetInvoiceByID(provision.InvoiceId);

                // Rechnung oder Rechnungszeile gelöscht: Provision bleibt wie sie ist
                if (invoices == null || !invoices.ItemList.Any(i => i.ID == provision.InRptDetailId)) continue;

                // First cannot throw here, because the Any check on the line above already found a
                // matching item.
                decimal netSum = invoices.ItemList.Where(i => i.ID == provision.InRptDetailId).Select(i => i.Summe).First();

                // Percentage of the item's net sum; for example Prozent 5 and Summe 200 give 5 *
                // (200 / 100) = 10.
                provision.Provisionsbetrag = provision.Prozent * (netSum / 100);
                provision.ProvisionTyp = 0; // Nettobetrag

                // The amount goes through FixDecimalPoint before it is inlined into the SQL text;
                // the command itself has no parameters.
                updates.Add(
                    string.Format(
                        "UPDATE TeamworkProvision SET [Provisionsbetrag]={0}, [ProvisionTyp]={1} WHERE ID={2}",
                        provision.Provisionsbetrag.FixDecimalPoint(),
                        provision.ProvisionTyp,
                        provision.ID));
            }

            return updates;
        }

        /// <summary>
        /// Routine zur Datenbank-Anpassung (WelleNex 7 AND Nachfolgeversionen)
        /// </summary>
        private List<string> DbUpdateVersion7()
        {
            // CheckTable on both DALs runs at list-building time, so the new cash-book tables
            // exist before the statements below are executed.
            var updates = new List<string>();

            // Umstellung des Kassenbuchs
            var accountDal = new KassenbuchKasseDal(CommonCode.FullPathDataSource);
            accountDal.CheckTable();

            var itemDal = new KassenbuchEintragDal(CommonCode.FullPathDataSource);
            itemDal.CheckTable();

            // Anzulegende SQL-Statements
            updates.Add("INSERT INTO BuchhaltungKassenbuchKasse ([Name]) SELECT [Val] FROM Lists WHERE [Section]='BuchhaltungKasse'");
            // Fills in zero defaults for ResetStyle and Anfangssaldo on rows where either is NULL,
            // such as those just inserted.
            updates.Add("UPDATE BuchhaltungKassenbuchKasse SET ResetStyle=0, Anfangssaldo=0 WHERE (ResetStyle Is Null OR  Anfangssaldo Is Null)");
            updates.Add("DELETE FROM Lists WHERE Section='BuchhaltungKasse'");

            // Moves the old entries and swaps the register name for the new register ID. Because
            // of the INNER JOIN, entries whose Kasse name has no matching register row are not
            // copied.
            updates.Add(
                @"INSERT INTO BuchhaltungKassenbuchEintrag (Datum, Nummer, Kasse, Buchungstext, Bearbeiter, Einnahmen, Ausgaben, Umsatzsteuer) SELECT BuchhaltungKassenbuch.Datum, BuchhaltungKassenbuch.Nummer, BuchhaltungKassenbuchKasse.ID AS Kasse, BuchhaltungKassenbuch.Buchungstext, BuchhaltungKassenbuch.Bearbeiter, BuchhaltungKassenbuch.Einnahmen, BuchhaltungKassenbuch.Ausgaben, BuchhaltungKassenbuch.Umsatzsteuer FROM BuchhaltungKassenbuch INNER JOIN BuchhaltungKassenbuchKasse ON BuchhaltungKassenbuch.Kasse=BuchhaltungKassenbuchKasse.Name");

            // Runs even if the copy above failed, since a statement failure does not stop the loop
            // in UpdateDatabase.
            updates.Add("DROP TABLE BuchhaltungKassenbuch");

            return updates;
        }

        /// <summary>
        /// Routine zur Datenbank-Anpassung (WelleNex 7 AND Nachfolgeversionen)
        /// </summary>
        private List<string> DbUpdateVersion8()
        {
            var access = new TeamworkEmployeeAccess(CommonCode.FullPathDataSource);
            var updates = new List<string>();

            // Statements are queued only when CheckTable(false) returns true; otherwise this step
            // contributes nothing.
            if (access.CheckTable(false))
            {
                updates.Add("alter table TeamworkEmployee add column [Urlaubstage] integer default 25");
                // The update sets Urlaubstage to 25 on all existing rows, in addition to the
                // column default.
                updates.Add("update TeamworkEmployee set [Urlaubstage]=25");
            }

            return updates;
        }

        /// <summary>
        /// Routine zur Datenbank-Anpassung (WelleNex 7 AND Nachfolgeversionen)
        /// </summary>
        private List<string> DbUpdateVersion9()
        {
            var access = new TeamworkEmployeeAccess(CommonCode.FullPathDataSource);
            var updates = new List<string>();

            // Same condition as step 8. BerechnungStart is added NOT NULL with a Now() default,
            // and the two integer start columns are then set to 25 and 0 on all existing rows.
            if (access.CheckTable(false))
            {
                updates.Add("alter table TeamworkEmployee add column [UrlaubstageStart] integer default 25");
                updates.Add("alter table TeamworkEmployee add column [UeberstundenStart] integer default 0");
                updates.Add("alter table TeamworkEmployee add column [BerechnungStart] DATETIME default Now() NOT NULL");
                updates.Add("update TeamworkEmployee set [UrlaubstageStart]=25");
                updates.Add("update TeamworkEmployee set [UeberstundenStart]=0");
            }

            return updates;
        }

        /// <summary>
        /// Routine zur Datenbank-Anpassung (WelleNex 7.5 AND Nachfolgeversionen)
        /// </summary>
        private List<string> DbUpdateVersion10()
        {
            var updates = new List<string>();

            // Changes the column type of MahnStatus to long.
            updates.Add("ALTER TABLE Invoices ALTER COLUMN MahnStatus long");

            return updates;
        }

        /// <summary>
        /// Routine zur Datenbank-Anpassung (WelleNex 8 AND Nachfolgeversionen)
        /// </summary>
        private List<string> DbUpdateVersion11()
        {
            var updates = new List<string>();

            // Adds the KassenbuchEintragID column, default 0, to EingangsrechnungenZahlungen and
            // to Payments, and changes Buchungsnummer to text(255).
            updates.Add("alter table EingangsrechnungenZahlungen add column [KassenbuchEintragID] integer default 0");
            updates.Add("alter table Payments add column [KassenbuchEintragID] integer default 0");
            updates.Add("alter table Eingangsrechnungen ALTER COLUMN [Buchungsnummer] text(255)");

            return updates;
        }

        /// <summary>
        /// Routine zur Datenbank-Anpassung (WelleNex 8 AND Nachfolgeversionen)
        /// </summary>
        private List<string> DbUpdateVersion12()
        {
            var updates = new List<string>();

            // This repeats the last ALTER of step 11, so when both steps are due the statement
            // runs twice. Lieferantennummer is added to Customers.
            updates.Add("alter table Eingangsrechnungen ALTER COLUMN [Buchungsnummer] text(255)");
            updates.Add("alter table [Customers] add column [Lieferantennummer] text(255)");

            return updates;
        }

        #endregion Private Methods
    }
}
