using System;
using System.Collections;

namespace WelleNex.BusinessLayer.IniSettings
{
    ///<summary>
    /// The contents of an INI file. Lines are appended to the active section;
    /// a section header line starts a new active section.
    ///</summary>
    public class INIContents : INILine
    {
        ///<summary>
        /// Gets or sets the section that appended lines go to.
        ///</summary>
        public INISection ActiveSection { get; set; }

        ///<summary>
        /// Constructor.
        ///</summary>
        public INIContents()
            : base("", BLANK) { }

        ///<summary>
        /// Appends one line of the file: a section header starts a new active section,
        /// any other line is added to the active section.
        ///</summary>
        public void appendLine(string line)
        {
            string text = line.Trim();
            if (text.StartsWith("[") && text.EndsWith("]"))
            {
                var section = new INISection(text);
                section.ParentLine = this;
                section.CaseSensitive = CaseSensitive;
                ActiveSection = section;
            }
            else if (ActiveSection == null)
            {
                return;
            }
            else if (text.Length == 0)
            {
                ActiveSection.addBlankLine();
            }
            else if (text.StartsWith(";") || text.StartsWith("#"))
            {
                ActiveSection.addCommentLine(text);
            }
            else
            {
                ActiveSection.addLine(new INIKey(text));
            }
        }

        ///<summary>
        /// Copies a list of lines into an array, sorted by their text if asked for.
        ///</summary>
        public static INILine[] toArray(ArrayList list, bool sort)
        {
            var lines = (INILine[])list.ToArray(typeof(INILine));
            if (sort)
            {
                Array.Sort(lines, (a, b) => String.CompareOrdinal(a.LineValue, b.LineValue));
            }
            return lines;
        }
    }
}
