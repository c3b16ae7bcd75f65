namespace WelleNex.BusinessLayer.Common
{
    /// <summary>
    /// Die Lizenz des Produkts (Demo, Premium, ...).
    /// Eine Lizenzquelle (Lizenzdatei, Aktivierung) gibt es in dieser Installation nicht:
    /// die Lizenz gewährt daher weder Demo noch Premium, und nichts schaltet sie frei.
    /// </summary>
    public sealed class Credential
    {
        private static readonly Credential _instance = new Credential();

        private Credential()
        {
        }

        /// <summary> Die Lizenz der laufenden Installation </summary>
        public static Credential Instance
        {
            get { return _instance; }
        }

        /// <summary> Demo-Lizenz </summary>
        public bool Demo
        {
            get { return false; }
        }

        /// <summary> Premium-Lizenz </summary>
        public bool Premium
        {
            get { return false; }
        }
    }
}
