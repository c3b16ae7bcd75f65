namespace WelleNex.BusinessLayer.Access.Classes
{
    /// <summary>
    /// Eingabefeld einer Eingangsrechnung (Tabelle EingangsrechnungEingabefelder)
    /// </summary>
    public class EingangsrechnungEingabefelder
    {
        public int ID { get; set; }
    }

    /// <summary>
    /// Skonto einer Eingangsrechnung (Tabelle EingangsrechnungenSkonto)
    /// </summary>
    public class EingangsrechnungSkonto
    {
        public int ID { get; set; }
    }

    /// <summary>
    /// Zahlung einer Eingangsrechnung (Tabelle EingangsrechnungenZahlungen)
    /// </summary>
    public class EingangsrechnungZahlung
    {
        public int ID { get; set; }

        /// <summary> Buchung im Kassenbuch (BuchhaltungKassenbuchEintrag.ID), 0 = keine </summary>
        public int KassenbuchEintragID { get; set; }
    }
}
