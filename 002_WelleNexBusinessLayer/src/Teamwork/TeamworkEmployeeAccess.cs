using System;
using WelleNex.BusinessLayer.Access.Code;

namespace WelleNex.BusinessLayer.Teamwork
{
    /// <summary>
    /// Mitarbeiterdaten der Zeiterfassung (Tabelle TeamworkEmployee)
    /// </summary>
    public class TeamworkEmployeeAccess : OleDbDataAccess
    {
        private const string TABLE_NAME = "TeamworkEmployee";

        public TeamworkEmployeeAccess(string db_path)
        {
            ConnString = String.Format(CONNECTION_STRING_TEMPLATE, db_path);
        }

        /// <summary>
        /// Prüft, ob es die Tabelle schon gibt, und legt sie mit create an, wenn nicht
        /// </summary>
        /// <returns>true, wenn es die Tabelle schon gab</returns>
        public bool CheckTable(bool create)
        {
            bool exists = table_exist(TABLE_NAME);
            if (!exists && create)
            {
                create_table();
            }
            return exists;
        }

        private void create_table()
        {
            try
            {
                OpenConnection();
                ExecuteNonQuery("create table TeamworkEmployee (ID COUNTER CONSTRAINT PrimaryKey PRIMARY KEY,Employee_ID long,[Urlaubstage] integer default 25,"
                    + "[UrlaubstageStart] integer default 25,[UeberstundenStart] integer default 0,[BerechnungStart] DATETIME default Now() NOT NULL)");
            }
            finally
            {
                CloseConnection();
            }
        }
    }
}
