using System;
using System.Windows.Forms;

namespace WelleNex.JalreLia
{
    static class Program
    {
        /// <summary> Des Anwendung Haupteinstiegspunkt. </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Aktiviert die visuellen Effekte des Windows XP-Betriebssystems für die Anwendung.
            Application.EnableVisualStyles();

            // Legt die Standardwerte fest, die der TextRenderer für alle Anwendungssteuerelemente verwendet.
            Application.SetCompatibleTextRenderingDefault(false);

            string LoadDatabase = "";
            // The first argument, if any, goes to MainForm. It is empty when none is given, and
            // further arguments are ignored.
            if (args.Length > 0)
                LoadDatabase = args[0];

            // Die Hauptform der entsprechenden Anwendung ausführen.
            Application.Run(new MainForm(LoadDatabase));
        }

    }
}
