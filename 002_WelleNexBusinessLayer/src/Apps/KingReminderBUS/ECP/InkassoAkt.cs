/*
 * Holds one record as plain settable data: a group of kl_ fields, a group of sr_ fields, a set of
 * wf_ switches mostly paired with integers, re_ amounts and text, and an array of AktDokument.
 * Every property is a bare get/set over its own private field, with no validation, conversion or
 * computed value, so the object returns exactly what was last assigned. The class and each
 * property carry an XMLName attribute whose string is declared separately from the C# member name.
 * No member reads or writes any other member, so properties can be set in any order.
 */
using System;
using System.Xml.Serialization;

namespace WelleNex.BusinessLayer.Apps.KingReminderBUS.ECP
{
    #region InkassoAkt

    /// <summary>
    /// The class passes itself as the type argument to Base and otherwise adds only field-backed
    /// properties, so adding a value means adding a field, a property and its own XMLName string.
    /// </summary>
    [XMLName("InkassoAkt", false)]
    public class InkassoAkt : Base<InkassoAkt>
    {
        /// <summary>
        /// Each field is touched only by its one matching property, so its value is whatever the
        /// last setter stored, or the type default if none ran: null for strings and the array, 0
        /// for ints and decimals, false for bools and DateTime.MinValue for dates.
        /// </summary>
        string kl_anrede;
        string kl_titel;
        string kl_vorname;
        string kl_nachname;
        Geschlecht kl_geschlecht;
        string kl_strasse;
        string kl_lkz;
        /// <summary>
        /// kl_plz is an int while sr_plz is a string, so this one cannot keep letters or leading
        /// zeros: a value parsed from "01010" is stored and read back as 1010.
        /// </summary>
        int kl_plz;
        string kl_ort;
        string kl_telefonNummer;
        string kl_email;
        /// <summary>
        /// kl_blz is also an int, so an unset value reads back as 0 and cannot be told apart from
        /// an explicit 0.
        /// </summary>
        int kl_blz;
        string kl_bic;
        string kl_iban;
        string kl_kontonummer;
        string kl_bank;
        string kl_firmenbuchnummer;
        string kl_memo;
        string kl_ap_anrede;
        string kl_ap_vorname;
        string kl_ap_nachname;
        /// <summary>
        /// A DateTime cannot be null, so an unset date here reads as DateTime.MinValue rather than
        /// as missing; the same holds for sr_geburtsdatum and re_datum.
        /// </summary>
        DateTime kl_ap_geburtsdatum;
        string kl_ap_telefonNummer;
        string kl_ap_email;
        /// <summary>
        /// The sr_ group repeats part of the kl_ layout but has no bank, title or second-person
        /// fields, and sr_plz is a string rather than an int.
        /// </summary>
        string sr_anrede;
        string sr_vorname;
        string sr_nachname;
        Geschlecht sr_geschlecht;
        string sr_strasse;
        string sr_lkz;
        string sr_plz;
        string sr_ort;
        string sr_telefonNummer;
        string sr_email;
        DateTime sr_geburtsdatum;
        string sr_memo;
        /// <summary>
        /// The wf_ fields come as bool/int pairs, except wf_rechtsanwalt_mahnung, which has no int;
        /// nothing ties an int to its bool, so an int can hold a value while its bool stays false.
        /// </summary>
        bool wf_erste_mahnung;
        int wf_erste_mahnungsfrist;
        bool wf_intervention;
        int wf_interventionsfrist;
        bool wf_zweite_mahnung;
        int wf_zweite_mahnungsfrist;
        bool wf_dritte_mahnung;
        int wf_dritte_mahnungsfrist;
        bool wf_rechtsanwalt_mahnung;
        string re_nummer;
        string re_referezummer;
        DateTime re_datum;
        /// <summary>
        /// The three decimal amounts are stored separately and are never summed or compared in this
        /// class, so any total is left to the caller.
        /// </summary>
        decimal re_forderungOffen;
        decimal re_extraKosten;
        decimal re_mahnKosten;
        string re_memo;
        AktDokument[] fu_Dokumente;

        [XMLName("KlientAnrede", false)]
        public string KlientAnrede
        {
            get { return kl_anrede; }
            set { kl_anrede = value; }
        }

        [XMLName("KlientTitel", false)]
        public string KlientTitel
        {
            get { return kl_titel; }
            set { kl_titel = value; }
        }

        [XMLName("KlientVorname", false)]
        public string KlientVorname
        {
            get { return kl_vorname; }
            set { kl_vorname = value; }
        }

        [XMLName("KlientNachname", false)]
        public string KlientNachname
        {
            get { return kl_nachname; }
            set { kl_nachname = value; }
        }

        [XMLName("KlientGeschlecht", false)]
        public Geschlecht KlientGeschlecht
        {
            get { return kl_geschlecht; }
            set { kl_geschlecht = value; }
        }

        [XMLName("KlientStrasse", false)]
        public string KlientStrasse
        {
            get { return kl_strasse; }
            set { kl_strasse = value; }
        }

        [XMLName("KlientLKZ", false)]
        public string KlientLKZ
        {
            get { return kl_lkz; }
            set { kl_lkz = value; }
        }

        [XMLName("KlientPLZ", false)]
        public int KlientPLZ
        {
            get { return kl_plz; }
            set { kl_plz = value; }
        }

        [XMLName("KlientOrt", false)]
        public string KlientOrt
        {
            get { return kl_ort; }
            set { kl_ort = value; }
        }

        [XMLName("KlientTelefonNummer", false)]
        public string KlientTelefonNummer
        {
            get { return kl_telefonNummer; }
            set { kl_telefonNummer = value; }
        }

        [XMLName("KlientEMail", false)]
        public string KlientEMail
        {
            get { return kl_email; }
            set { kl_email = value; }
        }

        /// <summary>
        /// Since KlientBLZ is an int, only values up to 2147483647 can be assigned; a longer digit
        /// string has to fail before it reaches this setter.
        /// </summary>
        [XMLName("KlientBLZ", false)]
        public int KlientBLZ
        {
            get { return kl_blz; }
            set { kl_blz = value; }
        }

        [XMLName("KlientBIC", false)]
        public string KlientBIC
        {
            get { return kl_bic; }
            set { kl_bic = value; }
        }

        [XMLName("KlientIBAN", false)]
        public string KlientIBAN
        {
            get { return kl_iban; }
            set { kl_iban = value; }
        }

        [XMLName("KlientKontonummer", false)]
        public string KlientKontonummer
        {
            get { return kl_kontonummer; }
            set { kl_kontonummer = value; }
        }

        [XMLName("KlientBank", false)]
        public string KlientBank
        {
            get { return kl_bank; }
            set { kl_bank = value; }
        }

        [XMLName("KlientFirmenbuchnummer", false)]
        public string KlientFirmenbuchnummer
        {
            get { return kl_firmenbuchnummer; }
            set { kl_firmenbuchnummer = value; }
        }

        [XMLName("KlientMemo", false)]
        public string KlientMemo
        {
            get { return kl_memo; }
            set { kl_memo = value; }
        }

        /// <summary>
        /// The XMLName strings of the six contact-person properties spell "Anschprech", unlike the
        /// property names, so a search or rename by property name does not reach these attribute
        /// strings.
        /// </summary>
        [XMLName("KlientAnschprechPartnerAnrede", false)]
        public string KlientAnsprechPartnerAnrede
        {
            get { return kl_ap_anrede; }
            set { kl_ap_anrede = value; }
        }
        
        [XMLName("KlientAnschprechPartnerVorname", false)]
        public string KlientAnsprechPartnerVorname
        {
            get { return kl_ap_vorname; }
            set { kl_ap_vorname = value; }
        }

        [XMLName("KlientAnschprechPartnerNachname", false)]
        public string KlientAnsprechPartnerNachname
        {
            get { return kl_ap_nachname; }
            set { kl_ap_nachname = value; }
        }

        [XMLName("KlientAnschprechPartnerGeburtsdatum", false)]
        public DateTime KlientAnsprechPartnerGeburtsdatum
        {
            get { return kl_ap_geburtsdatum; }
            set { kl_ap_geburtsdatum = value; }
        }

        [XMLName("KlientAnschprechPartnerTelefonNummer", false)]
        public string KlientAnsprechPartnerTelefonNummer
        {
            get { return kl_ap_telefonNummer; }
            set { kl_ap_telefonNummer = value; }
        }

        [XMLName("KlientAnschprechPartnerEMail", false)]
        public string KlientAnsprechPartnerEMail
        {
            get { return kl_ap_email; }
            set { kl_ap_email = value; }
        }


        [XMLName("SchuldnerAnrede", false)]
        public string SchuldnerAnrede
        {
            get { return sr_anrede; }
            set { sr_anrede = value; }
        }

        [XMLName("SchuldnerVorname", false)]
        public string SchuldnerVorname
        {
            get { return sr_vorname; }
            set { sr_vorname = value; }
        }

        [XMLName("SchuldnerNachname", false)]
        public string SchuldnerNachname
        {
            get { return sr_nachname; }
            set { sr_nachname = value; }
        }

        [XMLName("SchuldnerGeschlecht", false)]
        public Geschlecht SchuldnerGeschlecht
        {
            get { return sr_geschlecht; }
            set { sr_geschlecht = value; }
        }

        [XMLName("SchuldnerStrasse", false)]
        public string SchuldnerStrasse
        {
            get { return sr_strasse; }
            set { sr_strasse = value; }
        }

        [XMLName("SchuldnerLKZ", false)]
        public string SchuldnerLKZ
        {
            get { return sr_lkz; }
            set { sr_lkz = value; }
        }

        /// <summary>
        /// Unlike the int KlientPLZ, this property keeps the text exactly as assigned, including
        /// null or an empty string.
        /// </summary>
        [XMLName("SchuldnerPLZ", false)]
        public string SchuldnerPLZ
        {
            get { return sr_plz; }
            set { sr_plz = value; }
        }

        [XMLName("SchuldnerOrt", false)]
        public string SchuldnerOrt
        {
            get { return sr_ort; }
            set { sr_ort = value; }
        }

        [XMLName("SchuldnerTelefonNummer", false)]
        public string SchuldnerTelefonNummer
        {
            get { return sr_telefonNummer; }
            set { sr_telefonNummer = value; }
        }

        [XMLName("SchuldnerEMail", false)]
        public string SchuldnerEMail
        {
            get { return sr_email; }
            set { sr_email = value; }
        }

        /// <summary>
        /// An unset SchuldnerGeburtsdatum reads as DateTime.MinValue, so code that needs to know
        /// whether a date was given must compare against that value.
        /// </summary>
        [XMLName("SchuldnerGeburtsdatum", false)]
        public DateTime SchuldnerGeburtsdatum
        {
            get { return sr_geburtsdatum; }
            set { sr_geburtsdatum = value; }
        }

        [XMLName("SchuldnerMemo", false)]
        public string SchuldnerMemo
        {
            get { return sr_memo; }
            set { sr_memo = value; }
        }

        [XMLName("WorkflowErsteMahnung", false)]
        public bool WorkflowErsteMahnung
        {
            get { return wf_erste_mahnung; }
            set { wf_erste_mahnung = value; }
        }

        /// <summary>
        /// The attribute text ends in "Mahnungsfrist" while the property ends in "MahnungFrist";
        /// the same split between attribute and property name holds for the intervention, second
        /// and third integer properties.
        /// </summary>
        [XMLName("WorkflowErsteMahnungsfrist", false)]
        public int WorkflowErsteMahnungFrist
        {
            get { return wf_erste_mahnungsfrist; }
            set { wf_erste_mahnungsfrist = value; }
        }

        [XMLName("WorkflowIntervention", false)]
        public bool WorkflowIntervention
        {
            get { return wf_intervention; }
            set { wf_intervention = value; }
        }

        /// <summary>
        /// Like the other integer workflow properties, this setter accepts any int, including zero
        /// and negative numbers, without a range check.
        /// </summary>
        [XMLName("WorkflowInterventionsfrist", false)]
        public int WorkflowInterventionFrist
        {
            get { return wf_interventionsfrist; }
            set { wf_interventionsfrist = value; }
        }

        [XMLName("WorkflowZweiteMahnung", false)]
        public bool WorkflowZweiteMahnung
        {
            get { return wf_zweite_mahnung; }
            set { wf_zweite_mahnung = value; }
        }

        [XMLName("WorkflowZweiteMahnungsfrist", false)]
        public int WorkflowZweiteMahnungFrist
        {
            get { return wf_zweite_mahnungsfrist; }
            set { wf_zweite_mahnungsfrist = value; }
        }

        [XMLName("WorkflowDritteMahnung", false)]
        public bool WorkflowDritteMahnung
        {
            get { return wf_dritte_mahnung; }
            set { wf_dritte_mahnung = value; }
        }

        [XMLName("WorkflowDritteMahnungsfrist", false)]
        public int WorkflowDritteMahnungFrist
        {
            get { return wf_dritte_mahnungsfrist; }
            set { wf_dritte_mahnungsfrist = value; }
        }

        /// <summary>
        /// This is the only wf_ switch with no integer property beside it.
        /// </summary>
        [XMLName("WorkflowRechtsanwaltMahnung", false)]
        public bool WorkflowRechtsanwaltMahnung
        {
            get { return wf_rechtsanwalt_mahnung; }
            set { wf_rechtsanwalt_mahnung = value; }
        }

        [XMLName("RechnungNummer", false)]
        public string RechnungNummer
        {
            get { return re_nummer; }
            set { re_nummer = value; }
        }

        /// <summary>
        /// The attribute string, property name and field each spell this value differently
        /// ("Referencenummer", "Referenzummer", re_referezummer), so a text search for one spelling
        /// misses the others.
        /// </summary>
        [XMLName("RechnungReferencenummer", false)]
        public string RechnungReferenzummer
        {
            get { return re_referezummer; }
            set { re_referezummer = value; }
        }

        [XMLName("RechnungDatum", false)]
        public DateTime RechnungDatum
        {
            get { return re_datum; }
            set { re_datum = value; }
        }

        /// <summary>
        /// The setters accept any decimal, including negative amounts, and no check keeps
        /// RechnungForderungOffen, RechnungExtraKosten and RechnungMahnKosten consistent with each
        /// other.
        /// </summary>
        [XMLName("RechnungForderungOffen", false)]
        public decimal RechnungForderungOffen
        {
            get { return re_forderungOffen; }
            set { re_forderungOffen = value; }
        }

        [XMLName("RechnungExtraKosten", false)]
        public decimal RechnungExtraKosten
        {
            get { return re_extraKosten; }
            set { re_extraKosten = value; }
        }

        [XMLName("RechnungMahnKosten", false)]
        public decimal RechnungMahnKosten
        {
            get { return re_mahnKosten; }
            set { re_mahnKosten = value; }
        }

        [XMLName("RechnungMemo", false)]
        public string RechnungMemo
        {
            get { return re_memo; }
            set { re_memo = value; }
        }

        /// <summary>
        /// This is the only XMLName in the class given true as its second argument, and the only
        /// property whose type is an array.
        /// </summary>
        [XMLName("InkassoAktDokument", true)]
        public AktDokument[] Dokumente
        {
            // The getter hands back the stored array itself, not a copy, so a caller writing into
            // its elements changes this object's documents; it returns null until an array is
            // assigned, so callers looping over it need a null check.
            get { return fu_Dokumente; }
            // The setter keeps the caller's array reference, so later changes the caller makes to
            // that array also show through Dokumente.
            set { fu_Dokumente = value; }
        }
    }
    #endregion
}
