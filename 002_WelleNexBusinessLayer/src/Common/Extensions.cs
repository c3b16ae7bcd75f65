using System;

namespace WelleNex.BusinessLayer.Common
{
    public static class Extensions
    {
        #region Conversion Extension Overrides
        #region *** To Integer

        public static Int32 ToInteger(this string value)
        {
            if (String.IsNullOrEmpty(value))
            {
                return 0;
            }
            return Convert.ToInt32(value);
        }
        public static Int32 ToInteger(this System.Int16 value)
        {
            return Convert.ToInt32(value);
        }
        public static float ToFloat(this string value)
        {
            if (String.IsNullOrEmpty(value))
            {
                return 0;
            }
            return float.Parse(value);
        }

        public static decimal ToDecimal(this string value)
        {
            try
            {
                if (String.IsNullOrEmpty(value))
                {
                    return 0;
                }
                return Convert.ToDecimal(value);
            }
            catch
            {
                return 0;
            }
        }

        public static Int32 ToInteger(this bool value)
        {
            if(value)
            {
                return 1;
            }
            return 0;
        }
        #endregion
        #region *** Format stuff
        /// <summary>
        /// Builds a string in the format "HH:MM" value even if the 
        /// number of days is > 0. Thus, if there are 25 hours, the
        /// return value would be "25:00" rather than "01:01" like
        /// the default ToString(format) would return.
        /// </summary>
        /// <param name="value">The TimeSpan to work on.</param>
        /// <returns>"HH:MM"</returns>
        public static string ToHourMinuteString(this TimeSpan value)
        {

            string ret, format;

            if (value.Hours >= 0 && value.Minutes >= 0)
            {
                format = "{0:00}:{1:00}";
                ret = String.Format(format, value.Days * 24 + value.Hours, value.Minutes);
            }
            else
            {
                format = "-{0:00}:{1:00}";
                ret = String.Format(format, Math.Abs(value.Days * 24 + value.Hours),
                                            Math.Abs(value.Minutes));
            }

            return ret;

        }
        public static string ToSQLDateLong(this DateTime value)
        {
            string dtString = "#{0}/{1}/{2} {3}:{4}:{5}#";
            return String.Format(dtString, value.Month, value.Day, value.Year,
                value.Hour, value.Minute, value.Second);
        }
        public static string ToSQLTime(this DateTime value)
        {
            string dtString = "#{0}:{1}:{2}#";
            return String.Format(dtString, value.Hour, value.Minute, value.Second);
        }
        public static string ToSQLDateShort(this DateTime value)
        {
            return String.Format(@"{0}/{1}/{2}", value.Month, value.Day, value.Year);
        }
        public static string to_timeSpan_string(this TimeSpan value)
        {
            return String.Format(@"{0}:{1}", value.Hours, value.Minutes);
        }
        public static DateTime to_DateTime(this TimeSpan value)
        {
            return new DateTime(2020, 1, 1, value.Hours, value.Minutes, 0);
        }
        public static TimeSpan to_timeSpan(this string value)
        {
            string[] parts = value.Split(':');
            if (parts.Length == 2)
            {
                return new TimeSpan(int.Parse(parts[0]), int.Parse(parts[1]), 0);
            }
            else
            {
                return new TimeSpan(0);
            }
        }
        
        public static TimeSpan to_TimeSpan(this DateTime value)
        {
            return new TimeSpan(0, value.Hour, value.Minute, value.Second, value.Millisecond);
        }

        #endregion

        #region *** Format stuff

        public static string ToFormattedString(this decimal value)
        {
            FormatValue = "N" + CommonCode.SettingsCache.GetValue("Format", "DecimalPlaces", "2");
            return value.ToString(FormatValue);
        }

        public static string ToFormatFormula(this decimal value)
        {
            int DecimalPlaces = Convert.ToInt32(CommonCode.SettingsCache.GetValue("Format", "DecimalPlaces", "2"));
            string Format = "0.";

            for (int i = 0; i < DecimalPlaces; i++)
                Format += "#";

            return value.ToString(Format);
        }
        #endregion

        #region *** Remove Invalid Chars

        public static string RemoveIllegalPathChars(this string value)
        {
            return value.Replace("/", "").Replace(@"*", "").Replace(@"?", "").Replace(@"""", "").Replace(@"<", "").Replace(@">", "").Replace(@"|", "");
        }

        public static string RemoveIllegalFileChars(this string value)
        {
            return value.RemoveIllegalFileChars(string.Empty);
        }

        public static string RemoveIllegalFileChars(this string value, string alternative)
        {
            return value.Replace("/", alternative).Replace(@"\", alternative).Replace(":", alternative).Replace(@"*", alternative).Replace(@"?", alternative).Replace(@"""", alternative).Replace(@"<", alternative).Replace(@">", alternative).Replace(@"|", alternative);
        }

        public static string FixCommaChars(this string value)
        {
            return value.Replace(@"'", @"''");
        }

        public static string FixDecimalPoint(this decimal value)
        {
            return value.ToString().Replace(",", ".");
        }

        public static string ToFormatVersion(this string value)
        {
            int counter = 0;
            int dots = 0;

            while (dots < 3)
            {
                if (value.Substring(counter, 1) == ".")
                    dots++;
                counter++;
            }
            return value.Substring(0, counter - 1);
        }


        #endregion
        #endregion
        private static string FormatValue = string.Empty;

        public static void SetFormatValue(string pFormat)
        {
            FormatValue = "N" + pFormat;
        }

        public static string GetFormatValue()
        {
            if (FormatValue == string.Empty)
            {
                FormatValue = "N" + CommonCode.SettingsCache.GetValue("Format", "DecimalPlaces", "2");
            }
            return FormatValue;
        }

        public static bool IsRtf(this string value)
        {
            return value.IndexOf("\\rtf1\\") >= 0;
        }

        public static string CleanSql(this float value)
        {
            return value.ToString().Replace(",", ".");
        }
        public static string CleanSql(this decimal value)
        {
            return value.ToString().Replace(",", ".");
        }

        public static string CleanSql(this string value)
        {
            string v = value ?? "";
            v = v.Replace("'", "''");
            v = v.Replace("\0", "");
            return v;
        }

        public static decimal DBNullDecimal(this object value)
        {
            decimal ret = 0;

            if (System.DBNull.Value == value)
            {
                return ret;
            }

            decimal.TryParse(value.ToString(), out ret);

            return ret;
        }
        public static int DBNullInt32(this object value)
        {
            int ret = 0;

            if (System.DBNull.Value == value)
            {
                return ret;
            }

            int.TryParse(value.ToString(), out ret);

            return ret;
        }
        public static int DBNullBool(this object value)
        {
            int ret = 0;

            if (System.DBNull.Value == value)
            {
                return ret;
            }
            if (value.ToString().ToLower() == "true")
                ret = -1;

            return ret;
        }
        public static Int16 DBNullInt16(this object value)
        {
            if (System.DBNull.Value == value)
            {
                return 0;
            }
            return (Int16)value;
        }
        public static string DBNullValue(this object value)
        {
            if (System.DBNull.Value == value)
            {
                return "0";
            }

            return value.ToString();
        }
        public static string DBNullStr(this object value)
        {
            if (value == System.DBNull.Value)
            {
                return "";
            }

            return value.ToString();
        }
        public static DateTime DBNullDate(this object value)
        {
            if (value == System.DBNull.Value)
            {
                return System.DateTime.Now;
            }
            return Convert.ToDateTime(value);
        }
        public static string ForLL(this string value)
        {
            if (null == value)
            {
                return String.Empty;
            }
            return value.Replace("\r", "");
        }
        
    }
}
