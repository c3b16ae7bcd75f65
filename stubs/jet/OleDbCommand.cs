// Stand-in für den Microsoft Jet 4.0 OLE DB Provider: Befehl und Parameter, über JetSql nach SQLite übersetzt.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// Jet-SQL-Befehl; die Parameter gehen der Reihe nach an die ? der Anweisung (Namen zählen nicht).
    /// </summary>
    public class OleDbCommand
    {
        private readonly OleDbParameterCollection _parameter = new OleDbParameterCollection();

        public OleDbCommand()
        {
            CommandText = string.Empty;
        }

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            CommandText = cmdText;
            Connection = connection;
        }

        public string CommandText { get; set; }

        public OleDbConnection Connection { get; set; }

        public OleDbTransaction Transaction { get; set; }

        public OleDbParameterCollection Parameters
        {
            get { return _parameter; }
        }

        /// <summary>
        /// Anzahl der betroffenen Zeilen bei INSERT, UPDATE, DELETE, sonst -1
        /// </summary>
        public int ExecuteNonQuery()
        {
            int anzahl = 0;
            foreach (string sql in Vorbereiten("ExecuteNonQuery"))
                using (SqliteCommand befehl = SqliteBefehl(sql))
                    anzahl += Ausfuehren(() => befehl.ExecuteNonQuery());
            return Regex.IsMatch(CommandText, @"^\s*(INSERT|UPDATE|DELETE)\b", RegexOptions.IgnoreCase) ? anzahl : -1;
        }

        /// <summary>
        /// Erster Wert der ersten Zeile; null ohne Zeile, DBNull für NULL
        /// </summary>
        public object ExecuteScalar()
        {
            using (OleDbDataReader leser = ExecuteReader())
                return leser.Read() ? leser.GetValue(0) : null;
        }

        public OleDbDataReader ExecuteReader()
        {
            return ExecuteReader(CommandBehavior.Default);
        }

        public OleDbDataReader ExecuteReader(CommandBehavior behavior)
        {
            List<string> anweisungen = Vorbereiten("ExecuteReader");
            SqliteCommand befehl = SqliteBefehl(anweisungen.Count > 0 ? anweisungen[0] : "SELECT 0 WHERE 0");
            return new OleDbDataReader(befehl, Ausfuehren(() => befehl.ExecuteReader(behavior)));
        }

        private List<string> Vorbereiten(string methode)
        {
            if (Connection == null)
                throw new InvalidOperationException(methode + ": Connection property has not been initialized.");
            if (Connection.State != ConnectionState.Open)
                throw new InvalidOperationException(methode + " requires an open and available Connection. The connection's current state is closed.");
            if (Connection.Transaktion != null && Transaction != Connection.Transaktion)
                throw new InvalidOperationException(methode + " requires the command to have a transaction when the connection assigned to the command is in a pending local transaction.  The Transaction property of the command has not been initialized.");
            return JetSql.Uebersetzen(CommandText);
        }

        private SqliteCommand SqliteBefehl(string sql)
        {
            var befehl = new SqliteCommand(sql, Connection.Sqlite);
            if (Transaction != null)
                befehl.Transaction = Transaction.Sqlite;
            for (int i = 0; i < _parameter.Liste.Count && sql.Contains("@p" + i); i++)
            {
                object wert = _parameter.Liste[i].Value ?? DBNull.Value;
                if (wert is DateTime) wert = JetSql.Speicherdatum((DateTime)wert);
                else if (wert is bool) wert = (bool)wert ? -1 : 0;
                else if (wert is decimal) wert = (double)(decimal)wert;
                befehl.Parameters.Add(new SqliteParameter("@p" + i, wert));
            }
            return befehl;
        }

        private static T Ausfuehren<T>(Func<T> aktion)
        {
            try
            {
                return aktion();
            }
            catch (SqliteException ex)
            {
                throw new OleDbException(ex.Message.Replace(Environment.NewLine, " "), ex);
            }
        }
    }

    public class OleDbParameterCollection
    {
        internal readonly List<OleDbParameter> Liste = new List<OleDbParameter>();

        public OleDbParameter AddWithValue(string parameterName, object value)
        {
            var parameter = new OleDbParameter { ParameterName = parameterName, Value = value };
            Liste.Add(parameter);
            return parameter;
        }

        public void Clear()
        {
            Liste.Clear();
        }
    }

    public class OleDbParameter
    {
        public string ParameterName { get; set; }

        public object Value { get; set; }
    }
}
