using System;

namespace WelleNex.BusinessLayer.Apps.KingReminderBUS.ECP
{
    #region InkassoAktStatusResponse

    /// <summary>
    /// Status eines Inkasso-Akts, wie ihn der ECP-Dienst (GetAktStatus) als XML liefert
    /// </summary>
    [XMLName("InkassoAktStatusResponse", false)]
    public class InkassoAktStatusResponse : Base<InkassoAktStatusResponse>
    {
        [XMLName("AktNummer", false)]
        public int AktNummer { get; set; }

        /// <summary>
        /// false: den Akt gibt es beim ECP nicht
        /// </summary>
        [XMLName("Gefunden", false)]
        public bool Gefunden { get; set; }

        [XMLName("Status", false)]
        public string Status { get; set; }

        [XMLName("StatusDatum", false)]
        public DateTime StatusDatum { get; set; }
    }

    #endregion
}
