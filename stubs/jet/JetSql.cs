// Stand-in für den Microsoft Jet 4.0 OLE DB Provider: übersetzt das Jet-SQL, das WelleNex sendet, nach SQLite.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace System.Data.OleDb
{
    /// <summary>
    /// Übersetzt eine Jet-SQL-Anweisung in eine oder mehrere SQLite-Anweisungen (kein Parser, nur Ersetzungen).
    /// </summary>
    internal static class JetSql
    {
        private const RegexOptions IC = RegexOptions.IgnoreCase | RegexOptions.Singleline;

        // Zeichenketten, [Namen] und "Texte" werden nicht übersetzt
        private static readonly Regex Literale = new Regex(@"('(?:[^']|'')*'|""[^""]*""|\[[^\]]*\])");
        private static readonly Regex Ddl = new Regex(@"^\s*(CREATE|ALTER)\s+TABLE\b", IC);
        private static readonly Regex Alter = new Regex(@"^\s*ALTER\s+TABLE\s+(\[[^\]]+\]|\S+)\s+(ADD|DROP|ALTER)\s+(?:COLUMN\s+)?(.*)$", IC);
        private static readonly Regex Top = new Regex(@"^(\s*SELECT\s+(?:DISTINCT\s+)?)TOP\s+(\d+)\s+", IC);
        private static readonly Regex Jahr = new Regex(@"\bYEAR\s*\(", IC);
        private const string Jetzt = "(datetime('now','localtime'))";
        private static readonly string[] DatumsFormate = { "M/d/yyyy H:m:s", "M/d/yyyy", "H:m:s", "M/d/yyyy h:m:s tt" };

        /// <summary>
        /// Liefert die SQLite-Anweisungen; ? wird zu @p0, @p1, ...
        /// </summary>
        public static List<string> Uebersetzen(string sql)
        {
            bool ddl = Ddl.IsMatch(sql);
            int param = 0;
            string[] teile = Literale.Split(sql.Trim().TrimEnd(';', ' ', '\r', '\n', '\t'));
            for (int i = 0; i < teile.Length; i++)
            {
                if (i % 2 == 1)
                {
                    if (teile[i][0] == '"')
                        teile[i] = "'" + teile[i].Substring(1, teile[i].Length - 2).Replace("'", "''") + "'";
                    continue;
                }
                string t = Regex.Replace(teile[i], @"#([^#]+)#", m => "'" + JetDatum(m.Groups[1].Value) + "'");
                t = Regex.Replace(t, @"\bNOW\s*\(\s*\)", Jetzt, IC);
                t = Regex.Replace(t, @"\bDATE\s*\(\s*\)", "(date('now','localtime')||' 00:00:00')", IC);
                t = Regex.Replace(t, @"\bTRUE\b", "-1", IC);
                t = Regex.Replace(t, @"\bFALSE\b", "0", IC);
                t = Regex.Replace(t, @"@@IDENTITY\b", "last_insert_rowid()", IC);
                t = Regex.Replace(t, @"\?", m => "@p" + param++);
                if (ddl)
                {
                    t = Regex.Replace(t, @"\b(long|integer)\b", "INT", IC);
                    t = Regex.Replace(t, @"\bCOUNTER\b", "INTEGER", IC);
                    t = Regex.Replace(t, @"\bmemo\b", "TEXT COLLATE NOCASE", IC);
                    t = Regex.Replace(t, @"\btext\s*(\(\s*\d+\s*\))", "TEXT$1 COLLATE NOCASE", IC);
                }
                teile[i] = t;
            }
            sql = Jahre(string.Concat(teile));

            Match top = Top.Match(sql);
            if (top.Success)
                sql = top.Groups[1].Value + sql.Substring(top.Length) + " LIMIT " + top.Groups[2].Value;

            var ergebnis = new List<string>();
            Match alter = Alter.Match(sql);
            if (!alter.Success)
                ergebnis.Add(sql);
            else if (alter.Groups[2].Value.ToUpperInvariant() != "ALTER") // ALTER COLUMN: SQLite braucht keine Typänderung
                foreach (string spalte in Spalten(alter.Groups[3].Value))
                    ergebnis.AddRange(SpalteAendern(alter.Groups[1].Value, alter.Groups[2].Value.ToUpperInvariant(), spalte));
            else // wie bei Jet: Tabelle und Spalte müssen bestehen
                ergebnis.Add("SELECT " + Regex.Match(alter.Groups[3].Value, @"^(\[[^\]]+\]|\S+)").Value + " FROM " + alter.Groups[1].Value + " LIMIT 0");
            return ergebnis;
        }

        /// <summary>
        /// Eine Spalte je ALTER TABLE; ein DEFAULT NOW() setzt SQLite beim Hinzufügen nicht, das übernimmt ein Trigger.
        /// </summary>
        private static IEnumerable<string> SpalteAendern(string tabelle, string art, string spalte)
        {
            if (art == "ADD" && spalte.Contains(Jetzt))
            {
                string name = Regex.Match(spalte, @"^(\[[^\]]+\]|\S+)").Value.Trim('[', ']');
                yield return "ALTER TABLE " + tabelle + " ADD COLUMN " + Regex.Replace(spalte.Replace(Jetzt, ""), @"\bDEFAULT\b|\bNOT\s+NULL\b", "", IC);
                yield return string.Format("CREATE TRIGGER [{0}_{1}_Jetzt] AFTER INSERT ON {2} WHEN NEW.[{1}] IS NULL BEGIN UPDATE {2} SET [{1}]={3} WHERE rowid=NEW.rowid; END",
                    tabelle.Trim('[', ']'), name, tabelle, Jetzt);
            }
            else
                yield return "ALTER TABLE " + tabelle + " " + art + " COLUMN " + spalte;
        }

        /// <summary>
        /// Trennt "a integer, b decimal(9,4)" an den Kommas außerhalb von Klammern
        /// </summary>
        private static IEnumerable<string> Spalten(string liste)
        {
            int tiefe = 0, start = 0;
            for (int i = 0; i <= liste.Length; i++)
            {
                if (i == liste.Length || (liste[i] == ',' && tiefe == 0))
                {
                    if (liste.Substring(start, i - start).Trim().Length > 0)
                        yield return liste.Substring(start, i - start).Trim();
                    start = i + 1;
                }
                else if (liste[i] == '(') tiefe++;
                else if (liste[i] == ')') tiefe--;
            }
        }

        /// <summary>
        /// YEAR(x) wird zu CAST(strftime('%Y',x) AS INT)
        /// </summary>
        private static string Jahre(string sql)
        {
            Match m;
            while ((m = Jahr.Match(sql)).Success)
            {
                int tiefe = 1, i = m.Index + m.Length;
                for (; i < sql.Length && tiefe > 0; i++)
                    tiefe += sql[i] == '(' ? 1 : sql[i] == ')' ? -1 : 0;
                if (tiefe > 0) break;
                string arg = sql.Substring(m.Index + m.Length, i - 1 - m.Index - m.Length);
                sql = sql.Substring(0, m.Index) + "CAST(strftime('%Y'," + arg + ") AS INT)" + sql.Substring(i);
            }
            return sql;
        }

        /// <summary>
        /// #m/d/yyyy h:m:s# bzw. #h:m:s# (Uhrzeit am 30.12.1899 wie bei Jet) als Text, den der Speicher vergleicht
        /// </summary>
        private static string JetDatum(string text)
        {
            DateTime d = DateTime.ParseExact(text.Trim(), DatumsFormate, CultureInfo.InvariantCulture, DateTimeStyles.NoCurrentDateDefault);
            if (d.Year == 1) d = new DateTime(1899, 12, 30) + d.TimeOfDay;
            return Speicherdatum(d);
        }

        public static string Speicherdatum(DateTime d)
        {
            return d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }
    }
}
