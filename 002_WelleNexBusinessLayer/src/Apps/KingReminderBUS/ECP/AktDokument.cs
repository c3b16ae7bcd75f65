namespace WelleNex.BusinessLayer.Apps.KingReminderBUS.ECP
{
    #region AktDokument

    /// <summary>
    /// Ein Dokument zum Inkasso-Akt (z.B. die Rechnung), im XML als Element InkassoAktDokument
    /// </summary>
    [XMLName("InkassoAktDokument", false)]
    public class AktDokument : Base<AktDokument>
    {
        [XMLName("Dateiname", false)]
        public string Dateiname { get; set; }

        /// <summary>
        /// Inhalt der Datei, Base64
        /// </summary>
        [XMLName("Inhalt", false)]
        public string Inhalt { get; set; }
    }

    #endregion
}
