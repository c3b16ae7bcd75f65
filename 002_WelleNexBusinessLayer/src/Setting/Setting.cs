using System;

namespace WelleNex.BusinessLayer.Setting
{
    /// <summary>
    /// Eine einzelne Einstellung (Section, Key, Value) aus der Tabelle Settings oder einer INI-Datei
    /// </summary>
    public class Setting
    {
        #region Properties

        public string Section { get; set; }

        public string Key { get; set; }

        public string Value { get; set; }

        /// <summary>
        /// Pfad der INI-Datei; beim Lesen aus der Datenbank der Name der Tabelle, leer = Tabelle Settings
        /// </summary>
        public string IniFilePath { get; set; }

        public string TableName { get; set; }

        /// <summary>
        /// Schlüssel im Format Section-Key
        /// </summary>
        public string FullKey
        {
            get { return Section + "-" + Key; }
        }

        #endregion Properties

        #region Constructor

        public Setting()
            : this(String.Empty, String.Empty, String.Empty)
        {
        }

        public Setting(string section, string key, string value)
            : this(section, key, value, String.Empty)
        {
        }

        public Setting(string section, string key, string value, string iniFilePath)
            : this(section, key, value, iniFilePath, String.Empty)
        {
        }

        public Setting(string section, string key, string value, string iniFilePath, string tableName)
        {
            Section = section;
            Key = key;
            Value = value;
            IniFilePath = iniFilePath;
            TableName = tableName;
        }

        #endregion Constructor
    }
}
