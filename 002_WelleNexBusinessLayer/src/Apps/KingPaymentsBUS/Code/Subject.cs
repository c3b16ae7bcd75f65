using WelleNex.BusinessLayer.Apps.KingPaymentsBUS.Class;

namespace WelleNex.BusinessLayer.Apps.KingPaymentsBUS.Code {
    /// <summary>
    /// Values 0 to 5. Undefine is 0, so an unset Subject field reads as Undefine rather than
    /// Invoice.
    /// </summary>
    public enum Subject {
        /// <summary>
        /// Unbestimmt
        /// </summary>
        Undefine = 0,
        /// <summary>
        /// Einer oder mehrere Zahlungen einer Rechung zuordnen
        /// </summary>
        Invoice = 1,
        /// <summary>
        /// Einer oder mehrere Zahlungen einem Bestand zuordnen
        /// </summary>
        Receipt = 2,
        /// <summary>
        /// Einer Zahlung einen Rabatt zuordnen
        /// </summary>
        Discount = 3,
        /// <summary>
        /// Einer Zahlung eine Gebühr zuordnen
        /// </summary>
        Charge = 4,
        /// <summary>
        /// Erstellt eine lose Zahlung
        /// </summary>
        Outstanding = 5,
    }
}
