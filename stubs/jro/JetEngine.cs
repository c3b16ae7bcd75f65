// Stand-in für JRO (Microsoft Jet and Replication Objects, COM): JetEngine.CompactDatabase schreibt eine komprimierte Kopie
// der Datenbank (SQLite-Datei des Jet-Stand-ins) mit VACUUM INTO an das Ziel; Fehler wie bei Jet als COMException.
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace JRO
{
    public class JetEngine
    {
        /// <summary>
        /// Komprimiert die Datenbank aus der Quell-Verbindungszeichenfolge in die Datei der Ziel-Verbindungszeichenfolge.
        /// </summary>
        public void CompactDatabase(string SourceConnection, string Destconnection)
        {
            string quelle = Datei(SourceConnection), ziel = Datei(Destconnection);
            if (!File.Exists(quelle))
                throw new COMException(string.Format("Could not find file '{0}'.", quelle), unchecked((int)0x80004005));
            if (File.Exists(ziel))
                throw new COMException("Database already exists.", unchecked((int)0x80004005));
            using (var verbindung = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = quelle }.ConnectionString))
            {
                try
                {
                    verbindung.Open();
                    var befehl = new SqliteCommand("VACUUM INTO @ziel", verbindung);
                    befehl.Parameters.Add(new SqliteParameter("@ziel", ziel));
                    befehl.ExecuteNonQuery();
                }
                catch (SqliteException)
                {
                    throw new COMException(string.Format("Unrecognized database format '{0}'.", quelle), unchecked((int)0x80004005));
                }
            }
        }

        /// <summary>
        /// Dateipfad aus "Data Source=..." (Windows-Trenner werden unter Linux zu /)
        /// </summary>
        private static string Datei(string verbindung)
        {
            string pfad = Regex.Match(verbindung, @"(?:^|;)\s*Data Source\s*=\s*(""[^""]*""|[^;]*)", RegexOptions.IgnoreCase).Groups[1].Value.Trim().Trim('"');
            return Path.DirectorySeparatorChar == '\\' ? pfad : pfad.Replace('\\', Path.DirectorySeparatorChar);
        }
    }
}
