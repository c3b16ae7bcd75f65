using System;
using System.Collections;

namespace WelleNex.BusinessLayer.IniSettings
{
    ///<summary>
    /// This is a single section of the INI file containing
    /// all of its key lines.
    ///</summary>
    public class INISection : INILine
    {
        /// <summary>
        /// Holds every line of the section (keys, comments, blanks) in file order; the lookups
        /// below return results in this order.
        /// </summary>
        private ArrayList _aryLines = new ArrayList();

        ///<summary>
        /// Gets the qualified section name of this section.
        ///</summary>
        public string GetQualifiedSectionName
        {
            // LineValue is always stored with brackets, via the constructor and the SectionName
            // setter.
            get { return qualifySectionName(LineValue); }
        }

        /// <summary>
        /// Gets or sets the name of this section.
        /// </summary>
        protected internal string SectionName
        {
            get
            {
                return unqualifySectionName(LineValue);
            }
            set { LineValue = qualifySectionName(value); }
        }

        ///<summary>
        /// Gets the name of this section.
        ///</summary>
        public string GetSectionName
        {
            get { return SectionName; }
        }

        ///<summary>
        /// Constructor.
        ///</summary>
        protected internal INISection(string sectionName)
            : base(qualifySectionName(sectionName), SECTION) { }

        ///<summary>
        /// Adds a key and its value.
        ///</summary>
        protected internal void addKey(string key, string keyValue)
        {
            // The key is stored as line text in the form "key = value".
            INIKey newKey = new INIKey(key + " = " + keyValue);
            addLine(newKey);
        }

        ///<summary>
        /// Adds any type of line to this section.
        ///</summary>
        protected internal void addLine(INILine iniLine)
        {
            // Every line must be added here so that its ParentLine points to this section.
            iniLine.ParentLine = this;
            _aryLines.Add(iniLine);
        }

        ///<summary>
        /// Adds a comment line to this section.
        ///</summary>
        protected internal void addCommentLine(string line)
        {
            line = line.Trim();
            line = qualifyCommentLine(line);
            INILine iLine = new INILine(line, COMMENT);
            addLine(iLine);
        }

        ///<summary>
        /// Adds a blank like to this section.
        ///</summary>
        protected internal void addBlankLine()
        {
            INILine iLine = new INILine("", BLANK);
            addLine(iLine);
        }

        ///<summary>
        /// Removes a key and its value.
        ///</summary>
        ///<returns> Returns the removed value.</returns>
        protected internal INIKey removeKey(String key)
        {
            // Only the first matching key is removed; duplicates stay. Returns null when the key
            // is absent.
            INIKey iniKey = getINIKey(key);

            if (iniKey != null)
            {
                _aryLines.Remove(iniKey);
            }

            return iniKey;
        }

        ///<summary>
        /// Find all keys and returns them in the same
        /// order as they appear in the section.
        ///</summary>
        ///<returns> Returns an array of this section's keys.</returns>
        public string[] getKeys()
        {
            INILine[] iLines = getINIKeys();
            var keys = new string[iLines.Length];
            for (int i = 0; i < iLines.Length; i++)
            {
                // getINIKeys returns only lines of type KEY, so the cast relies on such lines
                // being INIKey instances.
                INIKey iniKey = (INIKey)iLines[i];
                keys[i] = iniKey.GetKey;
            }
            return keys;
        }

        ///<summary>
        /// Find and return all of the lines in this section that are keys.
        ///</summary>
        public INILine[] getINIKeys()
        {
            var list = new ArrayList();

            IEnumerator iter = _aryLines.GetEnumerator();
            while (iter.MoveNext())
            {
                var iniLine = (INILine)iter.Current;
                if (iniLine.GetLineType == KEY)
                {
                    list.Add(iniLine);
                }
            }
            return INIContents.toArray(list, false);
        }

        ///<summary>
        /// Find and return all lines in this section.
        ///</summary>
        public INILine[] getINILines()
        {
            // A new array is returned, but its elements are the section's own line objects.
            var aryLines = new INILine[_aryLines.Count];
            IEnumerator iter = _aryLines.GetEnumerator();
            for (int i = 0; iter.MoveNext(); ++i)
            {
                aryLines[i] = (INILine)iter.Current;
            }
            return aryLines;
        }

        ///<summary>
        /// Find and return the keys of this section in the order they appear.
        ///</summary>
        ///<returns>Return an array of this section's key values.</returns>
        public string[] getKeyValues()
        {
            var list = new ArrayList();
            INILine iLine;
            IEnumerator iter = _aryLines.GetEnumerator();
            while (iter.MoveNext())
            {
                iLine = (INILine)iter.Current;
                if (iLine.GetLineType == KEY)
                {
                    list.Add(iLine);
                }
            }
            // Values follow the same order as getKeys, so the two arrays pair up by index.
            var keyValues = new string[list.Count];
            iter = list.GetEnumerator();
            int index = 0;
            for (; iter.MoveNext(); index++)
            {
                keyValues[index] = ((INIKey)iter.Current).GetValue;
            }
            return keyValues;
        }

        ///<summary>
        /// Find and return the INIKey by its key.
        ///</summary>
        public INIKey getINIKey(String key)
        {
            IEnumerator iter = _aryLines.GetEnumerator();
            // In case-insensitive mode both sides are upper-cased before comparing. A null key
            // throws here. With duplicate keys the first one wins.
            if (!CaseSensitive)
            {
                key = key.ToUpper();
            }
            while (iter.MoveNext())
            {
                var iLine = (INILine)iter.Current;
                if (iLine.GetLineType == KEY)
                {
                    var iniKey = (INIKey)iLine;
                    if (CaseSensitive)
                    {
                        if (iniKey.GetKey.Equals(key))
                        {
                            return iniKey;
                        }
                    }
                    else
                    {
                        if (iniKey.GetKey.ToUpper().Equals(key))
                        {
                            return iniKey;
                        }
                    }
                }
            }
            return null;
        }

        ///<summary>
        /// Helper function to qualify a section name.
        ///</summary>
        public static string qualifySectionName(string name)
        {
            // Repeated calls make no further change: "Main", "[Main" and " [Main] " all give
            // "[Main]"; an empty name gives "[]".
            name = name.Trim();
            if (!name.StartsWith("["))
            {
                name = "[" + name;
            }
            if (!name.EndsWith("]"))
            {
                name += "]";
            }
            return name;
        }

        ///<summary>
        /// Helper function to unqualify a section name.
        ///</summary>
        public static string unqualifySectionName(string name)
        {
            // At most one bracket is removed from each side: "[[a]]" gives "[a]".
            name = name.Trim();
            if (name.StartsWith("["))
            {
                name = name.Substring(1);
            }
            if (name.EndsWith("]"))
            {
                name = name.Substring(0, (name.Length - 1));
            }
            return name;
        }

        ///<summary>
        /// Find and return the value of a key.
        ///</summary>
        protected internal string getValue(string key)
        {
            return getValue(key, "");
        }

        ///<summary>
        /// Find and return the value of a key.
        ///</summary>
        protected internal string getValue(string key, string defaultValue)
        {
            INIKey iKey = getINIKey(key);
            if (iKey == null)
            {
                // Reading a missing key with a non-empty default also adds that key to the
                // section, so a read can change the contents. A null or empty default adds
                // nothing.
                if (defaultValue != null
                    && !defaultValue.Equals(""))
                {
                    addKey(key, defaultValue);
                }
                return defaultValue;
            }
            return iKey.GetValue;
        }

        ///<summary>
        /// Sets the value of a key.
        ///</summary>
        protected internal void setValue(string key, string keyValue)
        {
            INIKey iKey = getINIKey(key);
            if (iKey == null)
            {
                // A new key is appended after the last line; an existing key is updated in place
                // (first match only).
                addKey(key, keyValue);
            }
            else
            {
                iKey.setValue(keyValue);
                iKey = null;
            }
        }

        ///<summary>
        /// Sets the complete contents of this section.
        ///</summary>
        protected internal void setValue(string[] lines, bool replace)
        {
            // replace discards all existing lines; otherwise the new lines follow the existing
            // ones.
            if (replace)
            {
                _aryLines = null;
            }
            if (_aryLines == null)
            {
                _aryLines = new ArrayList();
            }

            // Lines are only added when the parent is INIContents. Without such a parent the lines
            // are dropped, and with replace the section is left empty.
            if (ParentLine != null && ParentLine is INIContents)
            {
                var contents = (INIContents)ParentLine;
                // ActiveSection is set before the lines are passed to the parent's appendLine.
                contents.ActiveSection = this;
                for (int i = 0; i < lines.Length; i++)
                {
                    contents.appendLine(lines[i]);
                }
            }
        }

        ///<summary>
        /// Compares one string value to this object.
        ///</summary>
        public override bool equals(string sectionName)
        {
            var checkSection = new INISection(sectionName);

            return Equals(checkSection);
        }

        ///<summary>
        /// Compares one object to another.
        ///</summary>
        public override bool equals(INILine iniLine)
        {
            if (iniLine is INISection)
            {
                // Unqualified names are compared with case-sensitive string equality, whatever
                // CaseSensitive is set to. Lines that are not sections never match.
                if (SectionName.Equals(((INISection)iniLine).SectionName))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
