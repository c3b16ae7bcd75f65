using System;

namespace WelleNex.BusinessLayer.Apps.KingReminderBUS.ECP
{
    #region ECPKlient

    /// <summary>
    /// Stammdaten des Klienten (Gläubigers) für das ECP-Inkasso.
    /// Der SettingManager speichert jede Eigenschaft als Zeile der Tabelle Settings (Section ECPKlient).
    /// </summary>
    public class ECPKlient
    {
        public ECPKlient()
        {
            Anrede = Titel = Vorname = Nachname = Strasse = LKZ = Ort = TelefonNummer = EMail = "";
            BIC = IBAN = Kontonummer = Bank = Firmenbuchnummer = Memo = "";
            AnsprechPartnerAnrede = AnsprechPartnerVorname = AnsprechPartnerNachname = "";
            AnsprechPartnerTelefonNummer = AnsprechPartnerEMail = "";
        }

        public string Anrede { get; set; }
        public string Titel { get; set; }
        public string Vorname { get; set; }
        public string Nachname { get; set; }
        public Geschlecht Geschlecht { get; set; }
        public string Strasse { get; set; }
        public string LKZ { get; set; }
        public int PLZ { get; set; }
        public string Ort { get; set; }
        public string TelefonNummer { get; set; }
        public string EMail { get; set; }
        public int BLZ { get; set; }
        public string BIC { get; set; }
        public string IBAN { get; set; }
        public string Kontonummer { get; set; }
        public string Bank { get; set; }
        public string Firmenbuchnummer { get; set; }
        public string Memo { get; set; }
        public string AnsprechPartnerAnrede { get; set; }
        public string AnsprechPartnerVorname { get; set; }
        public string AnsprechPartnerNachname { get; set; }
        public DateTime AnsprechPartnerGeburtsdatum { get; set; }
        public string AnsprechPartnerTelefonNummer { get; set; }
        public string AnsprechPartnerEMail { get; set; }
    }

    #endregion
}
