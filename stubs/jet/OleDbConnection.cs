// Stand-in für den Microsoft Jet 4.0 OLE DB Provider: Verbindung, Transaktion, Schema und Fehler, gespeichert in einer SQLite-Datei (Mono.Data.Sqlite).
using System;
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// Verbindung zur Datenbankdatei aus "Data Source=..."; eine leere Datei ist eine leere Datenbank.
    /// </summary>
    public class OleDbConnection : IDisposable
    {
        internal SqliteConnection Sqlite;
        internal OleDbTransaction Transaktion;

        public OleDbConnection()
        {
            ConnectionString = string.Empty;
        }

        public OleDbConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString { get; set; }

        public ConnectionState State
        {
            get { return Sqlite == null ? ConnectionState.Closed : ConnectionState.Open; }
        }

        public void Open()
        {
            if (Sqlite != null)
                throw new InvalidOperationException("The connection was not closed. The connection's current state is open.");
            string pfad = Regex.Match(ConnectionString, @"(?:^|;)\s*Data Source\s*=\s*(""[^""]*""|[^;]*)", RegexOptions.IgnoreCase).Groups[1].Value.Trim().Trim('"');
            if (Path.DirectorySeparatorChar != '\\')
                pfad = pfad.Replace('\\', Path.DirectorySeparatorChar);
            if (!File.Exists(pfad))
                throw new OleDbException(string.Format("Could not find file '{0}'.", pfad));

            var sqlite = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = pfad }.ConnectionString);
            try
            {
                sqlite.Open();
                new SqliteCommand("SELECT count(*) FROM sqlite_master", sqlite).ExecuteScalar();
            }
            catch (SqliteException)
            {
                sqlite.Dispose();
                throw new OleDbException(string.Format("Unrecognized database format '{0}'.", pfad));
            }
            Sqlite = sqlite;
        }

        public void Close()
        {
            if (Sqlite == null)
                return;
            Transaktion = null;
            Sqlite.Dispose();
            Sqlite = null;
        }

        public void Dispose()
        {
            Close();
        }

        public OleDbTransaction BeginTransaction()
        {
            if (Sqlite == null)
                throw new InvalidOperationException("BeginTransaction requires an open and available Connection.");
            Transaktion = new OleDbTransaction(this, Sqlite.BeginTransaction());
            return Transaktion;
        }

        public OleDbCommand CreateCommand()
        {
            return new OleDbCommand(string.Empty, this);
        }

        /// <summary>
        /// Nur OleDbSchemaGuid.Tables: TABLE_CATALOG, TABLE_SCHEMA, TABLE_NAME, TABLE_TYPE; Einschränkung 2 = Name, 3 = Typ
        /// </summary>
        public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
        {
            if (schema != OleDbSchemaGuid.Tables)
                throw new ArgumentException("Schema wird nicht unterstützt: " + schema);
            var tabelle = new DataTable("Tables");
            foreach (string spalte in new[] { "TABLE_CATALOG", "TABLE_SCHEMA", "TABLE_NAME", "TABLE_TYPE" })
                tabelle.Columns.Add(spalte, typeof(string));
            object name = restrictions != null && restrictions.Length > 2 ? restrictions[2] : null;
            object typ = restrictions != null && restrictions.Length > 3 ? restrictions[3] : null;
            using (var befehl = new SqliteCommand("SELECT name, type FROM sqlite_master WHERE type IN ('table','view') ORDER BY name", Sqlite))
            using (var leser = befehl.ExecuteReader())
                while (leser.Read())
                {
                    string tabellenName = leser.GetString(0);
                    string tabellenTyp = leser.GetString(1) == "view" ? "VIEW" : tabellenName.StartsWith("sqlite_") ? "SYSTEM TABLE" : "TABLE";
                    if ((name == null || string.Equals(name.ToString(), tabellenName, StringComparison.OrdinalIgnoreCase))
                        && (typ == null || typ.ToString() == tabellenTyp))
                        tabelle.Rows.Add(DBNull.Value, DBNull.Value, tabellenName, tabellenTyp);
                }
            return tabelle;
        }
    }

    /// <summary>
    /// Lokale Transaktion einer Verbindung
    /// </summary>
    public class OleDbTransaction
    {
        private readonly OleDbConnection _verbindung;
        internal readonly SqliteTransaction Sqlite;

        internal OleDbTransaction(OleDbConnection verbindung, SqliteTransaction sqlite)
        {
            _verbindung = verbindung;
            Sqlite = sqlite;
        }

        public void Commit()
        {
            Beenden();
            Sqlite.Commit();
        }

        public void Rollback()
        {
            Beenden();
            Sqlite.Rollback();
        }

        private void Beenden()
        {
            if (_verbindung.Transaktion != this)
                throw new InvalidOperationException("This OleDbTransaction has completed; it is no longer usable.");
            _verbindung.Transaktion = null;
        }
    }

    public static class OleDbSchemaGuid
    {
        public static readonly Guid Tables = new Guid("c8b52229-5cf3-11ce-ade5-00aa0044773d");
    }

    /// <summary>
    /// Fehler der Datenbank, wie Jet ihn meldet
    /// </summary>
    [Serializable]
    public class OleDbException : DbException
    {
        public OleDbException(string message) : base(message, unchecked((int)0x80004005))
        {
        }

        public OleDbException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
