/*
 * Holds static helpers for the business layer: file size lookup, culture-formatted dates, rounding
 * to five-hundredths, INI file access through the kernel32 profile functions, and a DataTable
 * column check. Most helpers catch their own exceptions and log them through
 * PublicCode.WriteErrorLog with ModulName and the method name. They then return a neutral value
 * (0, "" or false) instead of throwing.
 */
using System;
using System.Data;
using System.Runtime.InteropServices;
using System.Text;
using System.Globalization;
using System.IO;
using Microsoft.Win32;
using System.Net.NetworkInformation;

namespace WelleNex.BusinessLayer.Common
{
    public static class Utility
    {
        /// <summary>
        /// Module name written to the error log together with each method's own name.
        /// </summary>
        private static string ModulName = "WelleNex.BusinessLayer.Utility";

        #region DLL-Imports
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(
                                            string section,
                                            string key,
                                            string def,
                                            StringBuilder retVal,
                                            int size,
                                            string filePath);

        [DllImport("kernel32")]
        private static extern int WritePrivateProfileString(
                                            string section,
                                            string key,
                                            string val,
                                            string filePath);
        #endregion

        #region public Static methods
        /// <summary>
        /// Returns the filesize of a file.
        /// </summary>
        /// <param name="FileName">Filename to get the size.</param>
        /// <returns>File size in Bytes1</returns>
        public static long GetFileSize(string FileName)
        {
            string functionName = "GetFileSize";

            long FileSize = 0;
            try
            {
                System.IO.FileInfo FI = new System.IO.FileInfo(FileName);
                FileSize = FI.Length;
            }
            catch(Exception Ex)
            {
                PublicCode.WriteErrorLog(Ex.Message, ModulName, functionName);
            }
            // A missing or unreadable file is logged and reported as 0, the same value an empty
            // file gives.
            return FileSize;
        }

        public static string GetDate(string CultureName)
        {
            try
            {
                CultureInfo MyCultureInfo = new CultureInfo(CultureName);
                DateTime Dt = DateTime.Now;
                return Dt.ToString("d", MyCultureInfo);
            }
            catch
            {
                // An unknown culture name lands here and returns date and time formatted in the
                // current thread culture.
                return DateTime.Now.ToString();
            }

        }

        /// <summary>
        /// Die Funktion rundet den Wert nach den Schweiz-Regeln
        /// </summary>
        /// <param name="ToRound">der Wert als s</param>
        /// <param name="CurrentCult"> in dieser Kultur soll gerundet werden.</param>
        /// <returns>geruneter Wert</returns>
        public static double SwissRounding(double ToRound, CultureInfo CurrentCult)
        {
            string functionName = "SwissRounding";

            double d_Whole;
            string s_Decimals;
            int i_Decimal;
            int i_SecondDecimal = 0;
            int i_SepPos;
            double d_Res = 0;

            try
            {
                // Rounding to two decimals first leaves at most two decimal digits, so the second
                // digit alone decides the step to the nearest 0.05.
                ToRound = Math.Round(ToRound, 2, MidpointRounding.AwayFromZero);
                string sep = CurrentCult.NumberFormat.NumberDecimalSeparator;

                i_SepPos = ToRound.ToString(CurrentCult).IndexOf(sep, 1);

                // Without a separator the value is whole and is returned unchanged.
                if (i_SepPos > -1)
                {
                    d_Whole = Convert.ToSingle(ToRound.ToString(CurrentCult).Substring(0, i_SepPos));
                    s_Decimals = ToRound.ToString(CurrentCult).Substring(i_SepPos + 1);
                    // i_SecondDecimal stays 0 when only one decimal digit exists (e.g. 12.3), so
                    // such values fall into case 0 and are returned as they are.
                    i_Decimal = Convert.ToInt16(s_Decimals.Substring(0, 1));
                    if (s_Decimals.Length == 2)
                        i_SecondDecimal = Convert.ToInt16(s_Decimals.Substring(s_Decimals.Length - 1));

                    // Worked examples: 12.34 gives 12 + 35/100 = 12.35; 12.32 gives 12.30; 12.38
                    // gives 12 + 40/100 = 12.40, carrying into the whole part; 12.35 stays
                    // unchanged.
                    switch (i_SecondDecimal)
                    {
                        case 3:
                        case 4:
                        case 6:
                        case 7:
                            // The absolute whole part is used and the sign reapplied afterwards.
                            // For -12.34, adding 0.35 to -12 would give -11.65; instead 12 + 0.35
                            // = 12.35 is built and then negated to -12.35.
                            d_Res = Math.Abs(d_Whole) + (((i_Decimal) * 10) + 5) / 100.0;

                            if (ToRound < 0) d_Res = (-(d_Res));
                            break;
                        case 0:
                        case 5:
                            d_Res = ToRound;
                            break;
                        case 1:
                        case 2:
                            d_Res = Math.Abs(d_Whole) + ((i_Decimal) * 10) / 100.0;

                            if (ToRound < 0) d_Res = (-(d_Res));
                            break;
                        case 8:
                        case 9:
                            d_Res = Math.Abs(d_Whole) + (((i_Decimal) * 10) + 10) / 100.0;

                            if (ToRound < 0) d_Res = (-(d_Res));
                            break;
                    }
                }
                else
                {
                    d_Res = ToRound;
                }
                return d_Res;
            }
            catch(Exception Ex)
            {
                PublicCode.WriteErrorLog(Ex.Message, ModulName, functionName);
                // Any parse or conversion failure is logged and yields 0.
                return 0;
            }

        }

        /// <summary>
        /// Liest ein Wert von INI-Datei(INI-Datei)
        /// </summary>
        /// <param name="Section">Section</param>
        /// <param name="Key">Key</param>
        /// <param name="IniFile">Inidatei mit Pfadangabe</param>
        /// <returns></returns>
        public static string GetIniValue(string Section, string Key, string IniFile)
        {
            string functionName = "GetIniValue";
            try
            {
                // The buffer holds 255 characters, so longer values come back cut off; a missing
                // key or file gives the empty default.
                StringBuilder value = new StringBuilder(255);
                GetPrivateProfileString(Section, Key, "", value, 255, IniFile);
                return value.ToString().Trim();
            }
            catch(Exception Ex)
            {
                PublicCode.WriteErrorLog(Ex.Message, ModulName, functionName);
                return "";
            }
        }

        public static bool WriteIniValue(string Section, string Key, string Value, string IniFile)
        {
            string functionName = "WriteIniValue";
            try
            {
                // The kernel32 function returns nonzero on success, which is mapped to true.
                return WritePrivateProfileString(Section, Key, Value, IniFile) != 0;
            }
            catch (Exception Ex)
            {
                PublicCode.WriteErrorLog(Ex.Message, ModulName, functionName);
                return false;
            }
        }

        public static bool ColumnExistsInTable(this DataTable dataTable, string columnName)
        {
            // IndexOf returns -1 when no column has this name, so any other index means the column
            // exists.
            return !(dataTable.Columns.IndexOf(columnName) == -1);
        }

        
    }
    #endregion
}
