namespace WelleNex.BusinessLayer.SMS
{
    /// <summary>
    /// Ein SMS-Anbieter, den der SmsManager über seinen Typ erzeugt (öffentlicher Konstruktor ohne Parameter)
    /// </summary>
    public abstract class SmsAnbieter
    {
        /// <summary>
        /// Name des Anbieters, unter dem Logindaten und Standardanbieter gespeichert werden
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        /// Beim Anbieter anmelden; false, wenn der Anbieter die Logindaten ablehnt
        /// </summary>
        public abstract bool Login(string user, string password);

        /// <summary>
        /// Testnachricht senden (wird nicht zugestellt); false, wenn sie abgelehnt wird oder keine Verbindung zustande kommt
        /// </summary>
        public abstract bool Test();
    }
}
