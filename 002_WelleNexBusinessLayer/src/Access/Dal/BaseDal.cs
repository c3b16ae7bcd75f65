using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using WelleNex.BusinessLayer.Common;

namespace WelleNex.BusinessLayer.Access.Dal
{
    /// <summary>
    /// Datenzugriff auf eine Tabelle, deren Spalten die öffentlichen Eigenschaften von T sind (ID ist der Primärschlüssel)
    /// </summary>
    public class BaseDal<T> : BaseManager where T : new()
    {
        #region Variables

        protected readonly string TableName;

        #endregion Variables

        #region Constructor

        /// <param name="dbPath">voller Pfad der main.mdb</param>
        /// <param name="tableName">Tabelle der Datensätze</param>
        public BaseDal(string dbPath, string tableName)
            : base(dbPath)
        {
            TableName = tableName;
        }

        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// Legt die Tabelle an, wenn es sie noch nicht gibt
        /// </summary>
        public void CheckTable()
        {
            if (LowDA.table_exist(TableName))
                return;

            var spalten = Eigenschaften.Select(p => p.Name == "ID" ? "ID COUNTER CONSTRAINT PrimaryKey PRIMARY KEY" : "[" + p.Name + "] " + JetTyp(p.PropertyType));
            try
            {
                LowDA.OpenConnection();
                LowDA.ExecuteNonQuery(string.Format("CREATE TABLE {0} ({1})", TableName, string.Join(", ", spalten)));
            }
            finally
            {
                LowDA.CloseConnection();
            }
        }

        /// <summary>
        /// Liest die Datensätze der Tabelle nach ID
        /// </summary>
        /// <param name="anzahl">höchstens so viele; 0 = alle</param>
        public List<T> GetAll(int anzahl)
        {
            try
            {
                LowDA.OpenConnection();
                DataTable table = LowDA.GetDataTable(string.Format("SELECT {0}* FROM {1} ORDER BY ID", anzahl > 0 ? "TOP " + anzahl + " " : "", TableName));
                return table.Rows.Cast<DataRow>().Select(Lesen).ToList();
            }
            finally
            {
                LowDA.CloseConnection();
            }
        }

        #endregion Public Methods

        #region Private Methods

        private static IEnumerable<PropertyInfo> Eigenschaften
        {
            get { return typeof(T).GetProperties().Where(p => p.CanWrite); }
        }

        private static T Lesen(DataRow row)
        {
            var item = new T();
            foreach (PropertyInfo p in Eigenschaften)
            {
                if (row.Table.Columns.Contains(p.Name) && row[p.Name] != DBNull.Value)
                    p.SetValue(item, Convert.ChangeType(row[p.Name], p.PropertyType, CultureInfo.InvariantCulture), null);
            }
            return item;
        }

        private static string JetTyp(Type typ)
        {
            if (typ == typeof(int)) return "long";
            if (typ == typeof(decimal)) return "decimal(24,6)";
            if (typ == typeof(bool)) return "BIT";
            if (typ == typeof(DateTime)) return "DATETIME";
            return "text(255)";
        }

        #endregion Private Methods
    }
}
