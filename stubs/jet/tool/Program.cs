// Werkzeug zum Jet-Stand-in: legt eine Datenbankdatei an (wie Access eine leere .mdb) und führt ein Jet-SQL-Skript aus,
// eine Anweisung je Zeile. Aufruf: mono JetSql.exe <mdb> <script.sql>
using System;
using System.Data.OleDb;
using System.IO;

namespace JetSql
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("Aufruf: JetSql.exe <mdb> <script.sql>");
                return 2;
            }
            if (!File.Exists(args[0]))
                File.WriteAllBytes(args[0], new byte[0]);

            using (var verbindung = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + args[0]))
            {
                verbindung.Open();
                string[] zeilen = File.ReadAllLines(args[1]);
                for (int i = 0; i < zeilen.Length; i++)
                {
                    if (zeilen[i].Trim().Length == 0)
                        continue;
                    try
                    {
                        new OleDbCommand(zeilen[i], verbindung).ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        Console.Error.WriteLine("{0}({1}): {2}", args[1], i + 1, ex.Message);
                        return 1;
                    }
                }
            }
            return 0;
        }
    }
}
