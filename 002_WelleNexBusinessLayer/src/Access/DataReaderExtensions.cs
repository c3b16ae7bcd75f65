using System;
using System.Data;
using System.Globalization;

namespace WelleNex.BusinessLayer.Access
{
    /// <summary>
    /// Hilfsfunktionen zum Auslesen eines DataReaders
    /// </summary>
    public static class DataReaderExtensions
    {
        /// <summary>
        /// Liest die Spalte als T; bei NULL in der Datenbank den Standardwert (0, null)
        /// </summary>
        public static T Get<T>(this IDataReader reader, string name)
        {
            object value = reader[name];
            if (value == null || value == DBNull.Value)
                return default(T);
            return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Liest die erste Zeile (falls vorhanden)
        /// </summary>
        public static void ReadOne(this IDataReader reader, Action<IDataReader> action)
        {
            if (reader.Read())
                action(reader);
        }

        /// <summary>
        /// Liest alle Zeilen
        /// </summary>
        public static void ReadAll(this IDataReader reader, Action<IDataReader> action)
        {
            while (reader.Read())
                action(reader);
        }
    }
}
