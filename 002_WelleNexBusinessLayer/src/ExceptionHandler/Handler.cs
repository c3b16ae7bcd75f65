using System;
using System.Windows.Forms;
using WelleNex.BusinessLayer.Common;

namespace WelleNex.BusinessLayer.ExceptionHandler
{
    /// <summary>
    /// Zentrale Behandlung abgefangener Fehler: schreibt Meldung und Fehler in die Log-Datei
    /// </summary>
    public static class Handler
    {
        /// <summary>
        /// Schreibt die Meldung und den Fehler in die Log-Datei.
        /// </summary>
        /// <param name="message">Beschreibung, wo der Fehler aufgetreten ist</param>
        /// <param name="ex">der abgefangene Fehler</param>
        /// <param name="showMessage">zusätzlich die Meldung anzeigen</param>
        public static void HandleException(string message, Exception ex, bool showMessage)
        {
            PublicCode.WriteErrorLog(message + " " + ex, ex.Source, ex.TargetSite == null ? "" : ex.TargetSite.Name);

            if (showMessage)
                MessageBox.Show(message + Environment.NewLine + ex.Message, "Hinweis");
        }
    }
}
