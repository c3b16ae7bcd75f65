namespace WelleNex.BusinessLayer.IniSettings
{
    ///<summary>
    /// A single line of an INI file: a section header, a comment,
    /// a blank line or a key line.
    ///</summary>
    public class INILine
    {
        public const int SECTION = 0;
        public const int COMMENT = 1;
        public const int BLANK = 2;
        public const int KEY = 3;

        ///<summary>
        /// Gets or sets the text of this line.
        ///</summary>
        public string LineValue { get; set; }

        ///<summary>
        /// Gets or sets the line this line belongs to (a section, or the contents of the file).
        ///</summary>
        public INILine ParentLine { get; set; }

        ///<summary>
        /// Gets the type of this line (SECTION, COMMENT, BLANK or KEY).
        ///</summary>
        public int GetLineType { get; private set; }

        ///<summary>
        /// Gets or sets whether keys are compared case sensitively.
        ///</summary>
        public bool CaseSensitive { get; set; }

        ///<summary>
        /// Constructor.
        ///</summary>
        public INILine(string line, int type)
        {
            LineValue = line;
            GetLineType = type;
        }

        ///<summary>
        /// Helper function to qualify a comment line.
        ///</summary>
        public static string qualifyCommentLine(string line)
        {
            if (!line.StartsWith(";") && !line.StartsWith("#"))
            {
                line = "; " + line;
            }
            return line;
        }

        ///<summary>
        /// Compares one string value to this line.
        ///</summary>
        public virtual bool equals(string line)
        {
            return LineValue == line;
        }

        ///<summary>
        /// Compares one line to another.
        ///</summary>
        public virtual bool equals(INILine iniLine)
        {
            return iniLine != null && iniLine.GetLineType == GetLineType && equals(iniLine.LineValue);
        }
    }
}
