using System;
using System.IO;
using WelleNex.BusinessLayer.Access.Code;

namespace WelleNex.Tests
{
    /// <summary>
    /// A fresh main.mdb in a temporary folder, built from main.sql through OleDbDataAccess; Dispose deletes the folder.
    /// </summary>
    public sealed class TestDatabase : IDisposable
    {
        public string Folder { get; }
        public string MdbPath { get; }
        public string ConnectionString { get; }

        public TestDatabase()
        {
            Folder = Path.Combine(Path.GetTempPath(), "WelleNexTest_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            MdbPath = Path.Combine(Folder, "main.mdb");
            File.WriteAllBytes(MdbPath, new byte[0]);
            ConnectionString = string.Format(OleDbDataAccess.CONNECTION_STRING_TEMPLATE, MdbPath);
            string schema = Path.Combine(Path.GetDirectoryName(typeof(TestDatabase).Assembly.Location), "Database", "main.sql");
            Execute(File.ReadAllLines(schema));
        }

        /// <summary>An OleDbDataAccess on this database with its connection open (the caller closes it).</summary>
        public OleDbDataAccess Open()
        {
            var da = new OleDbDataAccess(ConnectionString);
            da.OpenConnection();
            return da;
        }

        /// <summary>Runs Jet SQL statements (blank ones are skipped), e.g. rows a test needs.</summary>
        public void Execute(params string[] statements)
        {
            OleDbDataAccess da = Open();
            try
            {
                foreach (string sql in statements)
                    if (sql.Trim().Length > 0)
                        da.ExecuteNonQuery(sql);
            }
            finally
            {
                da.CloseConnection();
            }
        }

        /// <summary> Writes a text file below the folder, creating its folders </summary>
        public static void WriteFile(string folder, string file, string text)
        {
            string path = Path.Combine(folder, file);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
        }

        public void Dispose()
        {
            if (Directory.Exists(Folder))
                Directory.Delete(Folder, true);
        }
    }
}
