using System.Data.OleDb;
using System.IO;

namespace WelleNex.BusinessLayer.DbUpgrade
{
    /// <summary>
    /// Schritte der früheren Umstellung, die nach der ersten Migration einer Online-Datenbank nachgeholt werden
    /// </summary>
    public static class PreviousUpgrade
    {
        private const string CONNECTION_STRING = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Persist Security Info=False";

        /// <summary>
        /// Übernimmt die Bilddateien aus dem Ordner "Artikelbilder" der Installation (neben dem Ordner Database) in die Tabelle Bilder (Name, Bild),
        /// damit die Online-Datenbank sie selbst enthält; legt die Tabelle an, wenn es sie noch nicht gibt.
        /// </summary>
        public static void import_db_images(string mdbPath)
        {
            string folder = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(mdbPath)), "Artikelbilder");
            if (!Directory.Exists(folder))
                return;

            using (var conn = new OleDbConnection(string.Format(CONNECTION_STRING, mdbPath)))
            {
                conn.Open();
                var cmd = new OleDbCommand("create table Bilder (ID COUNTER CONSTRAINT PrimaryKey PRIMARY KEY, [Name] text(255), [Bild] image)", conn);
                try { cmd.ExecuteNonQuery(); }
                catch (OleDbException) { } // Tabelle gibt es schon

                foreach (string file in Directory.GetFiles(folder))
                {
                    cmd.CommandText = "insert into Bilder ([Name],[Bild]) values (?,?)";
                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValue("@Name", Path.GetFileName(file));
                    cmd.Parameters.AddWithValue("@Bild", File.ReadAllBytes(file));
                    cmd.ExecuteNonQuery();
                }
            }
        }
    }
}
