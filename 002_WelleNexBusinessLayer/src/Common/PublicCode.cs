using System;
using System.IO;
using System.Windows.Forms;

namespace WelleNex.BusinessLayer.Common
{
    /// <summary>
    /// Eine statische Bibliothek mit Funktionen die im Programm überall benötigt werden aber nicht einem bestimmten 
    /// Aufgabenbereich zugeordnet werden konnten. zb: Umwandlungsfunktionen etc.
    /// Wichtig: Code innerhalb dieser Klasse muss MEHRFACH genutzt werden
    /// </summary>
    public static class PublicCode
    {
        public static void WriteErrorLog(String Message, String Modul, String Function)
        {
            string logMessage =
                string.Format("{0} | {1} | {2} | {3} | {4}", Application.ProductVersion, DateTime.Now, Message, Modul, Function);
            string fullFilePath  = CommonCode.WELLENEX_LOGFILES_FOLDER + Path.DirectorySeparatorChar + "log.txt";
            try
            {
                File.AppendAllText(fullFilePath, logMessage + Environment.NewLine);
            }
            catch (Exception ex)
            {
                string caption = "Error Manager";
                string mess1 = "Achtung, in die Log-Datei konnte nicht gespeichert werden.";
                string mess2 = "Bitte kontaktieren Sie unser Support.";
                MessageBox.Show(mess1 + ex.Message + mess2, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
