namespace WelleNex.BusinessLayer.IniSettings
{
    ///<summary>
    /// A key line of an INI file in the form "key = value".
    ///</summary>
    public class INIKey : INILine
    {
        ///<summary>
        /// Gets the key of this line.
        ///</summary>
        public string GetKey { get; private set; }

        ///<summary>
        /// Gets the value of this line.
        ///</summary>
        public string GetValue { get; private set; }

        ///<summary>
        /// Constructor.
        ///</summary>
        public INIKey(string line)
            : base(line.Trim(), KEY)
        {
            int pos = LineValue.IndexOf('=');
            GetKey = (pos < 0 ? LineValue : LineValue.Substring(0, pos)).Trim();
            GetValue = pos < 0 ? "" : LineValue.Substring(pos + 1).Trim();
        }

        ///<summary>
        /// Sets the value of this key.
        ///</summary>
        public void setValue(string keyValue)
        {
            GetValue = keyValue;
            LineValue = GetKey + " = " + keyValue;
        }
    }
}
