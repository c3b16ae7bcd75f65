// Stand-in für den Microsoft Jet 4.0 OLE DB Provider: Leser und DataAdapter, die Werte mit den .NET-Typen von Jet liefern.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// Liest das Ergebnis eines Befehls; ganze Zahlen kommen als Int32, Datumstexte von Ausdrücken als DateTime (wie bei Jet).
    /// </summary>
    public class OleDbDataReader : DbDataReader
    {
        private static readonly Regex Datumstext = new Regex(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d$");
        private readonly SqliteCommand _befehl;
        private readonly SqliteDataReader _leser;

        internal OleDbDataReader(SqliteCommand befehl, SqliteDataReader leser)
        {
            _befehl = befehl;
            _leser = leser;
        }

        public override object GetValue(int ordinal)
        {
            object wert = _leser.GetValue(ordinal);
            if (wert is long && (long)wert >= int.MinValue && (long)wert <= int.MaxValue)
                return (int)(long)wert;
            if (wert is string && _leser.GetDataTypeName(ordinal) == string.Empty && Datumstext.IsMatch((string)wert))
                return DateTime.Parse((string)wert, Globalization.CultureInfo.InvariantCulture);
            return wert;
        }

        public override Type GetFieldType(int ordinal)
        {
            Type typ = _leser.GetFieldType(ordinal);
            return typ == typeof(long) ? typeof(int) : typ;
        }

        public override int GetValues(object[] values)
        {
            int anzahl = Math.Min(values.Length, FieldCount);
            for (int i = 0; i < anzahl; i++)
                values[i] = GetValue(i);
            return anzahl;
        }

        public override object this[int ordinal] { get { return GetValue(ordinal); } }
        public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }
        public override int Depth { get { return 0; } }
        public override int FieldCount { get { return _leser.FieldCount; } }
        public override bool HasRows { get { return _leser.HasRows; } }
        public override bool IsClosed { get { return _leser.IsClosed; } }
        public override int RecordsAffected { get { return _leser.RecordsAffected; } }
        public override bool Read() { return _leser.Read(); }
        public override bool NextResult() { return _leser.NextResult(); }
        public override string GetName(int ordinal) { return _leser.GetName(ordinal); }
        public override int GetOrdinal(string name) { return _leser.GetOrdinal(name); }
        public override string GetDataTypeName(int ordinal) { return _leser.GetDataTypeName(ordinal); }
        public override bool IsDBNull(int ordinal) { return _leser.IsDBNull(ordinal); }
        public override bool GetBoolean(int ordinal) { return (bool)GetValue(ordinal); }
        public override byte GetByte(int ordinal) { return (byte)GetValue(ordinal); }
        public override char GetChar(int ordinal) { return (char)GetValue(ordinal); }
        public override DateTime GetDateTime(int ordinal) { return (DateTime)GetValue(ordinal); }
        public override decimal GetDecimal(int ordinal) { return (decimal)GetValue(ordinal); }
        public override double GetDouble(int ordinal) { return (double)GetValue(ordinal); }
        public override float GetFloat(int ordinal) { return (float)GetValue(ordinal); }
        public override Guid GetGuid(int ordinal) { return (Guid)GetValue(ordinal); }
        public override short GetInt16(int ordinal) { return (short)GetValue(ordinal); }
        public override int GetInt32(int ordinal) { return (int)GetValue(ordinal); }
        public override long GetInt64(int ordinal) { return Convert.ToInt64(GetValue(ordinal)); }
        public override string GetString(int ordinal) { return (string)GetValue(ordinal); }
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { return _leser.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { return _leser.GetChars(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override IEnumerator GetEnumerator() { return new DbEnumerator(this); }
        public override DataTable GetSchemaTable() { return _leser.GetSchemaTable(); }

        public override void Close()
        {
            _leser.Close();
            _befehl.Dispose();
        }
    }

    /// <summary>
    /// Füllt eine DataTable mit dem Ergebnis einer Abfrage (öffnet und schließt die Verbindung bei Bedarf selbst).
    /// </summary>
    public class OleDbDataAdapter
    {
        private readonly OleDbCommand _befehl;

        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            _befehl = new OleDbCommand(selectCommandText, selectConnection);
        }

        public int Fill(DataSet dataSet)
        {
            return Fill(dataSet.Tables.Contains("Table") ? dataSet.Tables["Table"] : dataSet.Tables.Add("Table"));
        }

        public int Fill(DataTable dataTable)
        {
            bool oeffnen = _befehl.Connection.State != ConnectionState.Open;
            if (oeffnen)
                _befehl.Connection.Open();
            try
            {
                using (OleDbDataReader leser = _befehl.ExecuteReader())
                {
                    var zeilen = new List<object[]>();
                    while (leser.Read())
                    {
                        var zeile = new object[leser.FieldCount];
                        leser.GetValues(zeile);
                        zeilen.Add(zeile);
                    }
                    // Spaltentyp nach dem ersten Wert (Ausdrücke haben keinen deklarierten Typ), doppelte Namen bekommen 1, 2, ...
                    var spalten = new DataColumn[leser.FieldCount];
                    var namen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                    for (int i = 0; i < spalten.Length; i++)
                    {
                        string name = leser.GetName(i);
                        for (int n = 1; !namen.Add(name); n++)
                            name = leser.GetName(i) + n;
                        object[] erster = zeilen.Find(z => !(z[i] is DBNull));
                        Type typ = erster != null ? erster[i].GetType() : leser.GetFieldType(i);
                        spalten[i] = dataTable.Columns.Contains(name) ? dataTable.Columns[name] : dataTable.Columns.Add(name, typ);
                    }
                    foreach (object[] werte in zeilen)
                    {
                        DataRow zeile = dataTable.NewRow();
                        for (int i = 0; i < spalten.Length; i++)
                            zeile[spalten[i]] = werte[i];
                        dataTable.Rows.Add(zeile);
                        zeile.AcceptChanges();
                    }
                    return zeilen.Count;
                }
            }
            finally
            {
                if (oeffnen)
                    _befehl.Connection.Close();
            }
        }
    }
}
