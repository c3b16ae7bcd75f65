using System;

using WelleNex.BusinessLayer.Common;

namespace WelleNex.BusinessLayer.Ansprechpartner
{
    /// <summary>
    /// Typ des Ansprechpartners(Spediteur, Lieferant oder Kunde)
    /// </summary>
    public enum AnspechpartnerTyp
    {
        /// <summary>
        /// Spediteur
        /// <para>Vergebene IDs: Alle kleiner 0</para>
        /// </summary>
        Carrier = 0,
        /// <summary>
        /// Lieferant
        /// <para>Vergebene IDs: Alle größer 0 (Range SUPPLIERS)</para>
        /// </summary>
        Distributer = 1,
        /// <summary>
        /// Kunde
        /// <para>Vergebene IDs: Alle größer 0 (Range CUSTOMERS)</para>
        /// </summary>
        Customer = 2
    }
}
