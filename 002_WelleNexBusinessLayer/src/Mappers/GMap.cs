/*
 * Converts an invoice and four other document classes into the two inputs a printed layout needs:
 * a Hashtable of named text variables and a DataTable of item rows. Each public Map method fills
 * the header, text and customer variables and then builds the item table with its FillFrom helper.
 * It sums that table in ReadInputData, replaces some totals with figures stored on the document,
 * and passes everything to FillContainer, which writes the VAT, net and gross total variables.
 * Items with ProdID -10, -20 and -30 are special lines: they are printed through their own
 * variables and counted in the totals, and every Map method except MapDokumenGutschrift leaves
 * them out of the returned rows. Amounts become text through FormatNumber, and Swiss 5-cent
 * rounding applies when the de-CH culture and the Extra/Round5 setting are both active.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using WelleNex.BusinessLayer.Apps.KingPaymentsBUS.DataAccess;
using WelleNex.BusinessLayer.Common;
using WelleNex.BusinessLayer.Customer;
using WelleNex.BusinessLayer.Documents;
using WelleNex.BusinessLayer.DokumenteAngebot;
using WelleNex.BusinessLayer.DokumenteAuftrag;
using WelleNex.BusinessLayer.DokumentGutschrift;
using WelleNex.BusinessLayer.DokumentLieferschein;
using WelleNex.BusinessLayer.Invoice;
using WelleNex.BusinessLayer.Setting;

#endregion

namespace WelleNex.BusinessLayer.Mappers
{
    /// <summary>
    /// Apart from the culture field there is no shared state: every member is static, and each Map
    /// call creates its own Hashtable and DataTable, so results from different documents never mix.
    /// </summary>
    public static class GMap
    {
        /// <summary>
        /// Setting and variable key names shared with callers. AdministratorK, PayConditionsK,
        /// ExtraTextK, ShortTextK and BankK serve as Hashtable keys in the maps built here, and
        /// ExtraTextK is also the setting name read under the UserVariables section.
        /// </summary>
        public const string SectionK = "Invoice";
        public const string AdministratorK = "Administrator";
        public const string ReminderDaysK = "ReminderDays";
        /// <summary>
        /// Fallback number of days paired with ReminderDaysK, just as ShowExpiryDateDefault is
        /// paired with ShowExpiryDateK.
        /// </summary>
        public const int ReminderDaysDefaultK = 14;
        public const string ShowExpiryDateK = "ShowExpiryDate";
        public const bool ShowExpiryDateDefault = false;
        public const string PayConditionsIDK = "PayConditionsID";
        public const string ExtraTextIDK = "ExtraTextID";
        public const string ShortTextIDK = "ShortTextID";
        public const string BankIDK = "BankID";
        public const string PayConditionsK = "PayConditions";
        public const string ExtraTextK = "ExtraText";
        public const string ShortTextK = "ShortText";
        public const string BankK = "Bank";
        /// <summary>
        /// Captured once, when the class is first initialised, so FormatNumber keeps this culture
        /// even if CurrentCulture is changed later.
        /// </summary>
        private static readonly CultureInfo MyCulture = CultureInfo.CurrentCulture;

        /// <summary>
        /// Builds the template variables and item rows for an invoice. Order matters: CurSymbol and
        /// MicroEnterprice must be in the Hashtable before FillContainer runs, and the payment
        /// lines come last from a separate database query. pPreiseAreNetto decides whether item
        /// prices in the table are net or gross, while the special-line values below follow the
        /// Document/NettGross setting instead.
        /// </summary>
        public static void MapInvoice(Invoices pDokumentRechnungC, out Hashtable pVariablesData, out DataTable pFieldsData, Boolean pPreiseAreNetto)
        {
            // A fresh table on each call, which the out parameter hands back to the caller.
            pVariablesData = new Hashtable();

            //Versandkosten
            var VersandkostenProdukt = pDokumentRechnungC.ItemList
                .Where(x => x.ProdID == -10).FirstOrDefault();
            // ProdID -10 marks the line shown through the Versandkosten variables, and only the
            // first match is used. With Document/NettGross on, the value shown is the item's
            // Summe, otherwise its Betrag. Without such an item both variables become empty
            // strings, so the layout always finds the keys.
            if (VersandkostenProdukt != null)
            {
                pVariablesData["txtVersandkosten"] = VersandkostenProdukt.Beschreibung;
                // The NettGross setting is read from the settings cache separately for each of the
                // three special lines, with false as the default when it is missing.
                pVariablesData["valVersandkosten"] = CommonCode.SettingsCache.GetValue("Document","NettGross", false) ? VersandkostenProdukt.Summe.ToString("N2") : VersandkostenProdukt.Betrag.ToString("N2");
            }
            else
            {
                pVariablesData["txtVersandkosten"] = string.Empty;
                pVariablesData["valVersandkosten"] = string.Empty;
            }

            //Rabatt
            var RabattProdukt = pDokumentRechnungC.ItemList
                .Where(x => x.ProdID == -20).FirstOrDefault();
            // ProdID -20 is handled the same way for the Rabatt variables.
            if (RabattProdukt != null)
            {
                pVariablesData["txtRabatt"] = RabattProdukt.Beschreibung;
                pVariablesData["valRabatt"] = CommonCode.SettingsCache.GetValue("Document","NettGross", false) ? RabattProdukt.Summe.ToString("N2") : RabattProdukt.Betrag.ToString("N2");
            }
            else
            {
                pVariablesData["txtRabatt"] = string.Empty;
                pVariablesData["valRabatt"] = string.Empty;
            }

            //Abschlag
            var AbschlagProdukt = pDokumentRechnungC.ItemList
                .Where(x => x.ProdID == -30).FirstOrDefault();
            // ProdID -30 is handled the same way for the Abschlag variables; these three IDs are
            // the ones FillFromInvoice skips when pFirst is true.
            if (AbschlagProdukt != null)
            {

                pVariablesData["txtAbschlag"] = AbschlagProdukt.Beschreibung;
                pVariablesData["valAbschlag"] = CommonCode.SettingsCache.GetValue("Document","NettGross", false) ? AbschlagProdukt.Summe.ToString("N2") : AbschlagProdukt.Betrag.ToString("N2");
            }
            else
            {
                pVariablesData["txtAbschlag"] = string.Empty;
                pVariablesData["valAbschlag"] = string.Empty;
            }

            // Concatenating with an empty string stores the flag as text rather than as its
            // numeric value.
            pVariablesData["ShowLogo"] = pDokumentRechnungC.DocumentData.ZeigeLogo + "";
            // Only MapDokumenLieferschein writes 1 here; every other Map method writes 0.
            pVariablesData["IsDeliveryReceipt"] = "0";
            pVariablesData["DeliveryReceipt"] = "";
            // Add, not the indexer: Hashtable.Add throws on an existing key, and none can exist
            // here because the table is new and nothing earlier writes PrinterCopy.
            pVariablesData.Add("PrinterCopy", "");

            pVariablesData["ShowSumme"] = pDokumentRechnungC.DocumentData.ZeigeSumme + "";
            // FillContainer later appends this value to the gross total label, so it must be set
            // before that call.
            pVariablesData["CurSymbol"] = pDokumentRechnungC.CurCode;
            pVariablesData["Subject"] = pDokumentRechnungC.DocumentData.Betreff ?? "";
            // ToShortDateString follows the current thread culture, so the printed date format
            // depends on regional settings.
            pVariablesData["DocDate"] = pDokumentRechnungC.DocumentData.Datum.ToShortDateString();
            pVariablesData["Period"] = pDokumentRechnungC.DocumentData.Lstzeitraum ?? "";
            pVariablesData[AdministratorK] = pDokumentRechnungC.DocumentData.Bearbeiter ?? "";

            // The due date is printed only for Demo or Premium credentials and only when
            // ZeigeFaelligkeit is exactly 1, in which case it comes from NextMahnDatum. In every
            // other case both expiry variables are empty strings.
            var creden = Credential.Instance;
            if (creden.Demo || creden.Premium)
            {
                if (pDokumentRechnungC.DocumentData.ZeigeFaelligkeit == 1)
                {
                    pVariablesData["valExpiryDate"] = pDokumentRechnungC.NextMahnDatum.ToShortDateString();
                    pVariablesData["txtExpiryDate"] = "Fälligkeitsdatum: ";
                }
                else
                {
                    pVariablesData["txtExpiryDate"] = "";
                    pVariablesData["valExpiryDate"] = "";
                }
            }
            else
            {
                pVariablesData["txtExpiryDate"] = "";
                pVariablesData["valExpiryDate"] = "";
            }

            // Text blocks come from the document's DocumentTexts, and a null text becomes an empty
            // string.
            pVariablesData[PayConditionsK] = pDokumentRechnungC.DocumentTexts.ZahlBeding ?? "";
            pVariablesData[ExtraTextK] = pDokumentRechnungC.DocumentTexts.ExtraText ?? "";
            pVariablesData[ShortTextK] = pDokumentRechnungC.DocumentTexts.KopfText ?? "";
            pVariablesData[BankK] = pDokumentRechnungC.DocumentTexts.FussZeile ?? "";
            // The customer record is loaded only for a non-zero KundeID. A KundeID of 0 means no
            // linked customer, and a lookup that returns null is treated the same way.
            CustomerDal customerDAL;
            Customer.Customer customer = null;
            if (pDokumentRechnungC.KundeID != 0)
            {
                //Customer
                customerDAL = new CustomerDal(CommonCode.FullPathDataSource);
                customer = customerDAL.GetCustomerByID(pDokumentRechnungC.KundeID);
            }
            // Customer fields are written first, but most are overwritten just below by the values
            // stored on the document. Only StNr, EmailTo, Phone, Fax, HomePhone and MobilePhone
            // survive from the customer record, and those keys stay absent when no customer was
            // loaded.
            if (customer != null)
            {
                pVariablesData["Salutation"] = customer.Salutation ?? "";
                pVariablesData["Company"] = customer.Company.ForLL() ?? "";
                pVariablesData["Receiver"] = customer.Receiver ?? "";
                pVariablesData["Address"] = customer.Address.ForLL() ?? "";
                pVariablesData["PostCode_City"] = (customer.PostCode + " " + customer.City);
                pVariablesData["Country"] = customer.Country ?? "";
                pVariablesData["UIDNr"] = customer.UIDNr ?? "";
                pVariablesData["DeliveryAddress"] = customer.DeliveryAddress.ForLL() ?? "";
                pVariablesData["ClientNr"] = customer.Nummer ?? "";
                pVariablesData["StNr"] = customer.SteuerNr ?? "";

                pVariablesData["EmailTo"] = customer.Email ?? "";
                pVariablesData["Phone"] = customer.Telefon ?? "";
                pVariablesData["Fax"] = customer.Telefax ?? "";
                pVariablesData["HomePhone"] = customer.TelefonPrivat ?? "";
                pVariablesData["MobilePhone"] = customer.TelefonHandy ?? "";
                pVariablesData["ClientNr"] = customer.Nummer ?? "";
            }
            // The document's own address data takes precedence over the customer record. ClientNr
            // comes from the document's KndNr here, not from the customer's Nummer.
            pVariablesData["Salutation"] = pDokumentRechnungC.DocumentData.Anrede ?? "";
            pVariablesData["Company"] = pDokumentRechnungC.DocumentData.KndFirma.ForLL() ?? "";
            pVariablesData["Receiver"] = pDokumentRechnungC.DocumentData.KontaktPers ?? "";
            pVariablesData["Address"] = pDokumentRechnungC.DocumentData.KndAdrr.ForLL() ?? "";
            // On the invoice the joined postcode and city also pass through ForLL, like the other
            // multi-part address fields.
            pVariablesData["PostCode_City"] = (pDokumentRechnungC.DocumentData.KndPlz + " " + pDokumentRechnungC.DocumentData.KndOrt).ForLL() ?? "";
            pVariablesData["Country"] = pDokumentRechnungC.DocumentData.KndLand ?? "";
            pVariablesData["UIDNr"] = pDokumentRechnungC.DocumentData.UID ?? "";
            pVariablesData["DeliveryAddress"] = pDokumentRechnungC.DocumentData.LieferAdresse.ForLL() ?? "";
            pVariablesData["ClientNr"] = pDokumentRechnungC.DocumentData.KndNr ?? "";

            // With no linked customer the client number is blanked, even if the document carries a
            // KndNr.
            if (pDokumentRechnungC.KundeID == 0)
                pVariablesData["ClientNr"] = "";

            // FillContainer compares this text with "1" to hide the net and tax figures. It calls
            // ToString on this entry, so the entry must exist before FillContainer runs.
            pVariablesData["MicroEnterprice"] = CommonCode.SettingsCache.IstKleinunternehmerStr();
            // The user-defined caption for the extra text block, read from the settings cache
            // under UserVariables.
            pVariablesData["ExtraTextTitel"] = CommonCode.SettingsCache.GetValue("UserVariables", ExtraTextK);

            // Referenz is filled from the document's ExtraConditionsText.
            pVariablesData["Referenz"] = pDokumentRechnungC.DocumentData.ExtraConditionsText.ForLL() ?? "";


            // The first build passes pFirst false, which keeps the -10, -20 and -30 lines so that
            // ReadInputData sums them into the totals and the per-rate VAT list.
            pFieldsData = FillFromInvoice(pDokumentRechnungC, pPreiseAreNetto, false);
            DocumentAmounts amounts = ReadInputData(pFieldsData, pPreiseAreNetto);
            // The net and gross totals are then replaced by the invoice's stored figures, with the
            // -10 line's Betrag added. Example: GesSumNetto 100 plus a Betrag of 10 gives
            // TotalPrice 110.
            var VersandkostenProduct = pDokumentRechnungC.ItemList.Find(x => x.ProdID == -10);
            amounts.TotalPrice = VersandkostenProduct != null ? pDokumentRechnungC.GesSumNetto + VersandkostenProduct.Betrag : pDokumentRechnungC.GesSumNetto;
            amounts.TotalAmount = VersandkostenProduct != null ? pDokumentRechnungC.GesamtBetrag + VersandkostenProduct.Betrag : pDokumentRechnungC.GesamtBetrag;

            // VAT on the -10 line, added both to the stored TotMwst and to the gross total. With
            // net prices it is Betrag × rate / 100, so 10 at 20 gives 2. With gross prices it is
            // Summe / (rate + 100) × rate, so 12 at 20 gives 12 / 120 × 20 = 2.
            var VatVersand = 0m;
            if (VersandkostenProduct != null)
            {
                VatVersand = pPreiseAreNetto ? VersandkostenProduct.Betrag * VersandkostenProduct.ProdMwSt / 100 : VersandkostenProduct.Summe / (VersandkostenProduct.ProdMwSt + 100) * VersandkostenProduct.ProdMwSt;
            }
            amounts.TotalVat = pDokumentRechnungC.TotMwst + VatVersand;
            amounts.TotalAmount += VatVersand;
            // Swiss rounding to 0.05: multiply by 20, round half away from zero, then divide by 20
            // (written as / 2 / 10). Example: 12.33 × 20 = 246.6, which rounds to 247, and 247 /
            // 20 = 12.35. Both the de-CH culture name and Extra/Round5 are required.
            if (CommonCode.ApplicationCountrySetting.CultureName == "de-CH" && CommonCode.SettingsCache.GetValue("Extra", "Round5", false))
            {
                amounts.TotalPrice = Math.Round(amounts.TotalPrice * 20, MidpointRounding.AwayFromZero) / 2 / 10;
                amounts.TotalVat = Math.Round(amounts.TotalVat * 20, MidpointRounding.AwayFromZero) / 2 / 10;
                amounts.TotalAmount = Math.Round(amounts.TotalAmount * 20, MidpointRounding.AwayFromZero) / 2 / 10;
            }
            else
            {
                // Otherwise only the net total and VAT are rounded to cents, and TotalAmount keeps
                // the precision of the stored amount plus the added VAT.
                amounts.TotalPrice = Math.Round(amounts.TotalPrice, 2, MidpointRounding.AwayFromZero);
                amounts.TotalVat = Math.Round(amounts.TotalVat, 2, MidpointRounding.AwayFromZero);
            }

            // The second build passes pFirst true, which drops the special lines, so the returned
            // rows list only ordinary items while the totals computed above still include them.
            pFieldsData = FillFromInvoice(pDokumentRechnungC, pPreiseAreNetto, true);
            // FillContainer turns the amounts into the total and VAT variables, using the
            // Hashtable filled so far.
            FillContainer(ref pVariablesData, pFieldsData, amounts);

            // Jet OLE DB connection string for the same data file that the customer lookup uses.
            string DSN = string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Persist Security Info=False", CommonCode.FullPathDataSource);

            var Hinweise = "";
            var AnzahlungVal = "";
            // Payments are read only for a stored invoice. For an ID of 0 or below, both payment
            // variables stay empty strings.
            if (pDokumentRechnungC.ID > 0)
            {
                InvoiceDataDefaultImpl Inv = new InvoiceDataDefaultImpl(DSN);
                var dt = Inv.GetPayments(pDokumentRechnungC.ID);
                // Each payment adds one line to the text column (date and remark) and one to the
                // value column (amount as currency). Both columns use carriage returns, so their
                // lines pair up row by row. A non-zero Skonto adds a second pair of lines dated
                // the same day.
                foreach (DataRow run in dt.Rows)
                {
                    Hinweise += Convert.ToDateTime(run["Datum"]).ToShortDateString() + " " + run["Bemerkungen"] + "\r";
                    // The amount goes through the ToDecimal extension and is then printed with the
                    // current culture's currency format.
                    AnzahlungVal += run["Betrag"].ToString().ToDecimal().ToString("C2") + "\r";
                    // DBNull.ToString() yields an empty string, so a null Skonto is skipped here
                    // before any conversion.
                    if (!string.IsNullOrEmpty(run["Skonto"].ToString()))
                    {
                        if (run["Skonto"].ToString().ToDecimal() != 0)
                        {
                            Hinweise += Convert.ToDateTime(run["Datum"]).ToShortDateString() + " Skonto \r";
                            AnzahlungVal += run["Skonto"].ToString().ToDecimal().ToString("C2") + "\r";
                        }
                    }
                }
            }

            pVariablesData["AnzahlungTxt"] = Hinweise;
            pVariablesData["AnzahlungVal"] = AnzahlungVal;
            // The open amount stored on the invoice, printed with two decimals in the current
            // culture.
            pVariablesData["AnzahlungOffen"] = (pDokumentRechnungC.OffeneBetrag).ToString("N2");
        }

        /// <summary>
        /// Same variable layout as MapInvoice, for a DokumentAuftragC. Special-line values are net
        /// figures regardless of NettGross, and there is no due date or payment list. After
        /// ReadInputData only the net total is replaced by the stored SummeNetto.
        /// </summary>
        public static void MapDokumentAuftrag(DokumentAuftragC pDokumentAuftragC, out Hashtable pVariablesData, out DataTable pFieldsData, Boolean pPreiseAreNetto)
        {
            pVariablesData = new Hashtable();

            //Versandkosten
            var VersandkostenProdukt = pDokumentAuftragC.Produkte
                .Where(x => x.ProdID == -10).FirstOrDefault();
            // Unlike the invoice, the Versandkosten and Rabatt values show the unit net price
            // EinzelpreisNetto rather than a line total.
            if (VersandkostenProdukt != null)
            {
                pVariablesData["txtVersandkosten"] = VersandkostenProdukt.Beschreibung;
                pVariablesData["valVersandkosten"] = VersandkostenProdukt.EinzelpreisNetto.ToString("N2");
            }
            else
            {
                pVariablesData["txtVersandkosten"] = string.Empty;
                pVariablesData["valVersandkosten"] = string.Empty;
            }

            //Rabatt
            var RabattProdukt = pDokumentAuftragC.Produkte
                .Where(x => x.ProdID == -20).FirstOrDefault();
            if (RabattProdukt != null)
            {
                pVariablesData["txtRabatt"] = RabattProdukt.Beschreibung;
                pVariablesData["valRabatt"] = RabattProdukt.EinzelpreisNetto.ToString("N2");
            }
            else
            {
                pVariablesData["txtRabatt"] = string.Empty;
                pVariablesData["valRabatt"] = string.Empty;
            }

            //Abschlag
            var AbschlagProdukt = pDokumentAuftragC.Produkte
                .Where(x => x.ProdID == -30).FirstOrDefault();
            // The Abschlag value uses the item's SummeNetto, not the unit price used by the two
            // lines above.
            if (AbschlagProdukt != null)
            {

                pVariablesData["txtAbschlag"] = AbschlagProdukt.Beschreibung;
                pVariablesData["valAbschlag"] = AbschlagProdukt.SummeNetto.ToString("N2");
            }
            else
            {
                pVariablesData["txtAbschlag"] = string.Empty;
                pVariablesData["valAbschlag"] = string.Empty;
            }

            pVariablesData["ShowLogo"] = pDokumentAuftragC.ZeigeLogo + "";
            pVariablesData["IsDeliveryReceipt"] = "0";
            pVariablesData["DeliveryReceipt"] = "";
            pVariablesData["ShowSumme"] = pDokumentAuftragC.ZeigeSumme + "";
            // ExtraTextK is assigned again below with a null fallback, and that later value is the
            // one that remains.
            pVariablesData[ExtraTextK] = pDokumentAuftragC.ExtraText;
            pVariablesData["CurSymbol"] = pDokumentAuftragC.Waehrung;
            pVariablesData["Subject"] = pDokumentAuftragC.Betreff ?? "";
            // Add is safe here for the same reason as in MapInvoice: PrinterCopy has not been
            // written to this new table.
            pVariablesData.Add("PrinterCopy", "");
            pVariablesData["DocDate"] = pDokumentAuftragC.Datum.ToShortDateString();
            pVariablesData["Period"] = pDokumentAuftragC.Leistungszeitraum ?? "";
            pVariablesData[AdministratorK] = pDokumentAuftragC.Bearbeiter ?? "";
            // This document kind never shows a due date, so both expiry variables are cleared.
            pVariablesData["valExpiryDate"] = string.Empty;
            pVariablesData["txtExpiryDate"] = string.Empty;
            pVariablesData[PayConditionsK] = pDokumentAuftragC.Zahlungsbedingung ?? "";
            pVariablesData[ExtraTextK] = pDokumentAuftragC.ExtraText ?? "";
            pVariablesData[ShortTextK] = pDokumentAuftragC.Vortext ?? "";
            pVariablesData[BankK] = pDokumentAuftragC.Schlusstext ?? "";

            // Same customer handling as in MapInvoice: the record only supplies the keys that the
            // document values below do not overwrite, such as the phone numbers and StNr.
            Customer.Customer customer = null;
            CustomerDal customerDAL;
            if (pDokumentAuftragC.KundeID != 0)
            {
                //Customer
                customerDAL = new CustomerDal(CommonCode.FullPathDataSource);
                customer = customerDAL.GetCustomerByID(pDokumentAuftragC.KundeID);
            }
            if (customer != null)
            {
                pVariablesData["Salutation"] = customer.Salutation ?? "";
                pVariablesData["Company"] = customer.Company.ForLL() ?? "";
                pVariablesData["Receiver"] = customer.Receiver ?? "";
                pVariablesData["Address"] = customer.Address.ForLL() ?? "";
                pVariablesData["PostCode_City"] = (customer.PostCode + " " + customer.City);
                pVariablesData["Country"] = customer.Country ?? "";
                pVariablesData["UIDNr"] = customer.UIDNr ?? "";
                pVariablesData["DeliveryAddress"] = customer.DeliveryAddress.ForLL() ?? "";
                pVariablesData["ClientNr"] = customer.Nummer ?? "";
                pVariablesData["StNr"] = customer.SteuerNr ?? "";

                pVariablesData["EmailTo"] = customer.Email ?? "";
                pVariablesData["Phone"] = customer.Telefon ?? "";
                pVariablesData["Fax"] = customer.Telefax ?? "";
                pVariablesData["HomePhone"] = customer.TelefonPrivat ?? "";
                pVariablesData["MobilePhone"] = customer.TelefonHandy ?? "";
                pVariablesData["ClientNr"] = customer.Nummer ?? "";
            }
            // Document values override the customer record. ClientNr is not taken from the
            // document, so it keeps the customer's Nummer when a record was loaded and is blanked
            // when KundeID is 0. When a non-zero KundeID finds no customer, ClientNr is not set at
            // all.
            pVariablesData["Salutation"] = pDokumentAuftragC.Anrede ?? "";
            pVariablesData["Company"] = pDokumentAuftragC.KundenName.ForLL() ?? "";
            pVariablesData["Receiver"] = pDokumentAuftragC.Kontaktperson ?? "";
            pVariablesData["Address"] = pDokumentAuftragC.Adresse.ForLL() ?? "";
            // Postcode and city are joined with a space, without ForLL, so empty parts still leave
            // that space.
            pVariablesData["PostCode_City"] = (pDokumentAuftragC.Plz + " " + pDokumentAuftragC.Ort);
            pVariablesData["Country"] = pDokumentAuftragC.Land ?? "";
            pVariablesData["UIDNr"] = pDokumentAuftragC.UID ?? "";
            pVariablesData["DeliveryAddress"] = pDokumentAuftragC.LieferAdresse.ForLL() ?? "";

            if (pDokumentAuftragC.KundeID == 0)
                pVariablesData["ClientNr"] = "";

            SettingManager sm = new SettingManager(CommonCode.FullPathDataSource);
            Setting.Setting setting = sm.ReadValueFromDatabase(new Setting.Setting("Extra", "MicroEnterprice", "", ""));
            // MicroEnterprice comes from the settings cache, as in MapInvoice, and FillContainer
            // later depends on it.
            pVariablesData["MicroEnterprice"] = CommonCode.SettingsCache.IstKleinunternehmerStr();
            pVariablesData["Referenz"] = pDokumentAuftragC.Referenz ?? "";
            setting = sm.ReadValueFromDatabase(new Setting.Setting("UserVariables", ExtraTextK, "", ""));
            // The caption comes from a direct database read of the UserVariables/ExtraText setting
            // rather than from the settings cache.
            pVariablesData["ExtraTextTitel"] = setting.Value;

            // Totals are computed from a table that still contains the special lines; the returned
            // table is rebuilt without them.
            pFieldsData = FillFromDokumentAuftrag(pDokumentAuftragC, pPreiseAreNetto, false);
            DocumentAmounts amounts = ReadInputData(pFieldsData, pPreiseAreNetto);

            pFieldsData = FillFromDokumentAuftrag(pDokumentAuftragC, pPreiseAreNetto, true);
            // Only the net total is replaced. TotalAmount, TotalVat and the VAT list remain as
            // ReadInputData computed them, including any Round5 rounding applied there.
            amounts.TotalPrice = pDokumentAuftragC.SummeNetto;
            FillContainer(ref pVariablesData, pFieldsData, amounts);
        }


        /// <summary>
        /// Mirrors MapInvoice for an Offers object: the special-line values follow NettGross, but
        /// there is no due date, payment list or shipping VAT adjustment. After ReadInputData only
        /// the net total is replaced by the stored GesSumNetto.
        /// </summary>
        public static void MapDokumentAngebot(Offers pDokumentAngebotC, out Hashtable pVariablesData, out DataTable pFieldsData, Boolean pPreiseAreNetto)
        {
            pVariablesData = new Hashtable();
            // Assigned up front so the out parameter has a value, then replaced by the rebuilt
            // item table near the end.
            pFieldsData = new DataTable();

            //Versandkosten
            var VersandkostenProdukt = pDokumentAngebotC.ItemList
                .Where(x => x.ProdID == -10).FirstOrDefault();
            if (VersandkostenProdukt != null)
            {
                pVariablesData["txtVersandkosten"] = VersandkostenProdukt.Beschreibung;
                // As on the invoice, NettGross chooses between the item's Summe and its Betrag,
                // and the same choice applies to the Rabatt and Abschlag values below.
                pVariablesData["valVersandkosten"] = CommonCode.SettingsCache.GetValue("Document","NettGross", false) ? VersandkostenProdukt.Summe.ToString("N2") : VersandkostenProdukt.Betrag.ToString("N2");
            }
            else
            {
                pVariablesData["txtVersandkosten"] = string.Empty;
                pVariablesData["valVersandkosten"] = string.Empty;
            }

            //Rabatt
            var RabattProdukt = pDokumentAngebotC.ItemList
                .Where(x => x.ProdID == -20).FirstOrDefault();
            if (RabattProdukt != null)
            {
                pVariablesData["txtRabatt"] = RabattProdukt.Beschreibung;
                pVariablesData["valRabatt"] = CommonCode.SettingsCache.GetValue("Document","NettGross", false) ? RabattProdukt.Summe.ToString("N2") : RabattProdukt.Betrag.ToString("N2");
            }
            else
            {
                pVariablesData["txtRabatt"] = string.Empty;
                pVariablesData["valRabatt"] = string.Empty;
            }

            //Abschlag
            var AbschlagProdukt = pDokumentAngebotC.ItemList
                .Where(x => x.ProdID == -30).FirstOrDefault();
            if (AbschlagProdukt != null)
            {

                pVariablesData["txtAbschlag"] = AbschlagProdukt.Beschreibung;
                pVariablesData["valAbschlag"] = CommonCode.SettingsCache.GetValue("Document","NettGross", false) ? AbschlagProdukt.Summe.ToString("N2") : AbschlagProdukt.Betrag.ToString("N2");
            }
            else
            {
                pVariablesData["txtAbschlag"] = string.Empty;
                pVariablesData["valAbschlag"] = string.Empty;
            }

            pVariablesData["ShowLogo"] = pDokumentAngebotC.ZeigeLogo + "";
            pVariablesData["IsDeliveryReceipt"] = "0";
            pVariablesData["DeliveryReceipt"] = "";
            pVariablesData.Add("PrinterCopy", "");
            pVariablesData["ShowSumme"] = pDokumentAngebotC.ZeigeSumme + "";
            // Written again below with a null fallback under the same key, and the later value
            // wins.
            pVariablesData[ExtraTextK] = pDokumentAngebotC.ExtraText;
            pVariablesData["CurSymbol"] = pDokumentAngebotC.CurCode;
            pVariablesData["Subject"] = pDokumentAngebotC.Betreff ?? "";
            pVariablesData["DocDate"] = pDokumentAngebotC.Datum.ToShortDateString();
            pVariablesData["Period"] = pDokumentAngebotC.Lstzeitraum ?? "";
            pVariablesData[AdministratorK] = pDokumentAngebotC.Bearbeiter ?? "";
            pVariablesData["valExpiryDate"] = string.Empty;
            pVariablesData["txtExpiryDate"] = string.Empty;
            pVariablesData[PayConditionsK] = pDokumentAngebotC.ZahlBeding ?? "";
            pVariablesData[ExtraTextK] = pDokumentAngebotC.ExtraText ?? "";
            pVariablesData[ShortTextK] = pDokumentAngebotC.KopfText ?? "";
            pVariablesData[BankK] = pDokumentAngebotC.FussZeile ?? "";

            Customer.Customer customer = null;
            CustomerDal customerDAL;
            if (pDokumentAngebotC.KundeID != 0)
            {
                //Customer
                customerDAL = new CustomerDal(CommonCode.FullPathDataSource);
                customer = customerDAL.GetCustomerByID(pDokumentAngebotC.KundeID);
            }
            if (customer != null)
            {
                pVariablesData["Salutation"] = customer.Salutation ?? "";
                pVariablesData["Company"] = customer.Company.ForLL() ?? "";
                pVariablesData["Receiver"] = customer.Receiver ?? "";
                pVariablesData["Address"] = customer.Address.ForLL() ?? "";
                pVariablesData["PostCode_City"] = (customer.PostCode + " " + customer.City);
                pVariablesData["Country"] = customer.Country ?? "";
                pVariablesData["UIDNr"] = customer.UIDNr ?? "";
                pVariablesData["DeliveryAddress"] = customer.DeliveryAddress.ForLL() ?? "";
                pVariablesData["ClientNr"] = customer.Nummer ?? "";
                pVariablesData["StNr"] = customer.SteuerNr ?? "";

                pVariablesData["EmailTo"] = customer.Email ?? "";
                pVariablesData["Phone"] = customer.Telefon ?? "";
                pVariablesData["Fax"] = customer.Telefax ?? "";
                pVariablesData["HomePhone"] = customer.TelefonPrivat ?? "";
                pVariablesData["MobilePhone"] = customer.TelefonHandy ?? "";
                pVariablesData["ClientNr"] = customer.Nummer ?? "";
            }
            // The document's address fields take precedence over the customer record. Unlike
            // MapInvoice, PostCode_City here is the plain joined text without ForLL.
            pVariablesData["Salutation"] = pDokumentAngebotC.Anrede ?? "";
            pVariablesData["Company"] = pDokumentAngebotC.KndFirma.ForLL() ?? "";
            pVariablesData["Receiver"] = pDokumentAngebotC.KontaktPers ?? "";
            pVariablesData["Address"] = pDokumentAngebotC.KndAdrr.ForLL() ?? "";
            pVariablesData["PostCode_City"] = (pDokumentAngebotC.KndPlz + " " + pDokumentAngebotC.KndOrt);
            pVariablesData["Country"] = pDokumentAngebotC.KndLand ?? "";
            pVariablesData["UIDNr"] = pDokumentAngebotC.UID ?? "";
            pVariablesData["DeliveryAddress"] = pDokumentAngebotC.LieferAdresse.ForLL() ?? "";

            if (pDokumentAngebotC.KundeID == 0)
                pVariablesData["ClientNr"] = "";

            SettingManager sm = new SettingManager(CommonCode.FullPathDataSource);
            Setting.Setting setting = sm.ReadValueFromDatabase(new Setting.Setting("Extra", "MicroEnterprice", "", ""));
            pVariablesData["MicroEnterprice"] = CommonCode.SettingsCache.IstKleinunternehmerStr();
            // Referenz is read from ExtraConditionsText, the same source MapInvoice uses.
            pVariablesData["Referenz"] = pDokumentAngebotC.ExtraConditionsText ?? "";
            setting = sm.ReadValueFromDatabase(new Setting.Setting("UserVariables", ExtraTextK, "", ""));
            // The caption comes from the UserVariables setting read straight from the database, as
            // in MapDokumentAuftrag.
            pVariablesData["ExtraTextTitel"] = setting.Value;

            pFieldsData = FillFromDokumentAngebot(pDokumentAngebotC, pPreiseAreNetto, false);
            // Summed while the special lines are still in the table, so they count toward the
            // gross total and the VAT list.
            DocumentAmounts amounts = ReadInputData(pFieldsData, pPreiseAreNetto);

            pFieldsData = FillFromDokumentAngebot(pDokumentAngebotC, pPreiseAreNetto, true);
            // Only the net total is taken from the offer itself; the gross total and VAT stay
            // those summed from the items.
            amounts.TotalPrice = pDokumentAngebotC.GesSumNetto;
            FillContainer(ref pVariablesData, pFieldsData, amounts);
        }


        /// <summary>
        /// Variant for DokumentGutschriftC with no special-line variables and a single table build.
        /// The txtVersandkosten, txtRabatt and txtAbschlag variables and their values are never
        /// written, so they are absent from the Hashtable. FillFromDokumentGutschrift keeps every
        /// item, so the same table drives both the totals and the printed rows.
        /// </summary>
        public static void MapDokumenGutschrift(DokumentGutschriftC pDokumentGutschrift, out Hashtable pVariablesData, out DataTable pFieldsData, Boolean pPreiseAreNetto)
        {
            pVariablesData = new Hashtable();

            pVariablesData["ShowLogo"] = pDokumentGutschrift.ZeigeLogo + "";
            pVariablesData["IsDeliveryReceipt"] = "0";
            pVariablesData["DeliveryReceipt"] = "";
            pVariablesData.Add("PrinterCopy", "");
            pVariablesData["ShowSumme"] = pDokumentGutschrift.ZeigeSumme + "";
            // Written again below with a null fallback, which is the value that stays.
            pVariablesData[ExtraTextK] = pDokumentGutschrift.ExtraText;
            pVariablesData["CurSymbol"] = pDokumentGutschrift.Waehrung;
            pVariablesData["Subject"] = pDokumentGutschrift.Betreff ?? "";
            pVariablesData["DocDate"] = pDokumentGutschrift.Datum.ToShortDateString();
            pVariablesData["Period"] = pDokumentGutschrift.Leistungszeitraum ?? "";
            pVariablesData[AdministratorK] = pDokumentGutschrift.Bearbeiter ?? "";
            pVariablesData["valExpiryDate"] = string.Empty;
            pVariablesData["txtExpiryDate"] = string.Empty;
            pVariablesData[PayConditionsK] = pDokumentGutschrift.Zahlungsbedingung ?? "";
            pVariablesData[ExtraTextK] = pDokumentGutschrift.ExtraText ?? "";
            pVariablesData[ShortTextK] = pDokumentGutschrift.Vortext ?? "";
            pVariablesData[BankK] = pDokumentGutschrift.Schlusstext ?? "";

            Customer.Customer customer = null;
            CustomerDal customerDAL;
            if (pDokumentGutschrift.KundeID != 0)
            {
                //Customer
                customerDAL = new CustomerDal(CommonCode.FullPathDataSource);
                customer = customerDAL.GetCustomerByID(pDokumentGutschrift.KundeID);
            }
            if (customer != null)
            {
                pVariablesData["Salutation"] = customer.Salutation ?? "";
                pVariablesData["Company"] = customer.Company.ForLL() ?? "";
                pVariablesData["Receiver"] = customer.Receiver ?? "";
                pVariablesData["Address"] = customer.Address.ForLL() ?? "";
                pVariablesData["PostCode_City"] = (customer.PostCode + " " + customer.City);
                pVariablesData["Country"] = customer.Country ?? "";
                pVariablesData["UIDNr"] = customer.UIDNr ?? "";
                pVariablesData["DeliveryAddress"] = customer.DeliveryAddress.ForLL() ?? "";
                pVariablesData["ClientNr"] = customer.Nummer ?? "";
                pVariablesData["StNr"] = customer.SteuerNr ?? "";

                pVariablesData["EmailTo"] = customer.Email ?? "";
                pVariablesData["Phone"] = customer.Telefon ?? "";
                pVariablesData["Fax"] = customer.Telefax ?? "";
                pVariablesData["HomePhone"] = customer.TelefonPrivat ?? "";
                pVariablesData["MobilePhone"] = customer.TelefonHandy ?? "";
                pVariablesData["ClientNr"] = customer.Nummer ?? "";
            }
            pVariablesData["Salutation"] = pDokumentGutschrift.Anrede ?? "";
            pVariablesData["Company"] = pDokumentGutschrift.KundenName.ForLL() ?? "";
            pVariablesData["Receiver"] = pDokumentGutschrift.Kontaktperson ?? "";
            pVariablesData["Address"] = pDokumentGutschrift.Adresse.ForLL() ?? "";
            // Here the joined postcode and city go through ForLL, as on the invoice.
            pVariablesData["PostCode_City"] = (pDokumentGutschrift.Plz + " " + pDokumentGutschrift.Ort).ForLL() ?? "";
            pVariablesData["Country"] = pDokumentGutschrift.Land ?? "";
            pVariablesData["UIDNr"] = pDokumentGutschrift.UID ?? "";
            pVariablesData["DeliveryAddress"] = pDokumentGutschrift.LieferAdresse.ForLL() ?? "";

            if (pDokumentGutschrift.KundeID == 0)
                pVariablesData["ClientNr"] = "";

            SettingManager sm = new SettingManager(CommonCode.FullPathDataSource);
            Setting.Setting setting = sm.ReadValueFromDatabase(new Setting.Setting("Extra", "MicroEnterprice", "", ""));
            // Set before FillContainer, which relies on this entry being present.
            pVariablesData["MicroEnterprice"] = CommonCode.SettingsCache.IstKleinunternehmerStr();
            pVariablesData["Referenz"] = pDokumentGutschrift.Referenz ?? "";
            setting = sm.ReadValueFromDatabase(new Setting.Setting("UserVariables", ExtraTextK, "", ""));
            pVariablesData["ExtraTextTitel"] = setting.Value;

            // One build only: the totals and the returned rows come from the same table, including
            // any item with ProdID -10, -20 or -30.
            pFieldsData = FillFromDokumentGutschrift(pDokumentGutschrift, pPreiseAreNetto);
            DocumentAmounts amounts = ReadInputData(pFieldsData, pPreiseAreNetto);
            // The net total is replaced by the stored SummeNetto, while the gross total and VAT
            // remain the sums from the item table.
            amounts.TotalPrice = pDokumentGutschrift.SummeNetto;
            FillContainer(ref pVariablesData, pFieldsData, amounts);
        }


        /// <summary>
        /// Variant for DokumentLieferscheinC and the only Map method that marks the result as a
        /// delivery receipt. Special-line values are SummeNetto figures. After ReadInputData the
        /// net total is derived as gross minus VAT instead of being read from the document.
        /// </summary>
        public static void MapDokumenLieferschein(DokumentLieferscheinC pDokumentLieferschein, out Hashtable pVariablesData, out DataTable pFieldsData, Boolean pPreiseAreNetto)
        {
            pVariablesData = new Hashtable();

            //Versandkosten
            var VersandkostenProdukt = pDokumentLieferschein.Produkte
                .Where(x => x.ProdID == -10).FirstOrDefault();
            if (VersandkostenProdukt != null)
            {
                pVariablesData["txtVersandkosten"] = VersandkostenProdukt.Beschreibung;
                // All three special lines show SummeNetto here, whatever the NettGross setting.
                pVariablesData["valVersandkosten"] = VersandkostenProdukt.SummeNetto.ToString("N2");
            }
            else
            {
                pVariablesData["txtVersandkosten"] = string.Empty;
                pVariablesData["valVersandkosten"] = string.Empty;
            }

            //Rabatt
            var RabattProdukt = pDokumentLieferschein.Produkte
                .Where(x => x.ProdID == -20).FirstOrDefault();
            if (RabattProdukt != null)
            {
                pVariablesData["txtRabatt"] = RabattProdukt.Beschreibung;
                pVariablesData["valRabatt"] = RabattProdukt.SummeNetto.ToString("N2");
            }
            else
            {
                pVariablesData["txtRabatt"] = string.Empty;
                pVariablesData["valRabatt"] = string.Empty;
            }

            //Abschlag
            var AbschlagProdukt = pDokumentLieferschein.Produkte
                .Where(x => x.ProdID == -30).FirstOrDefault();
            if (AbschlagProdukt != null)
            {

                pVariablesData["txtAbschlag"] = AbschlagProdukt.Beschreibung;
                pVariablesData["valAbschlag"] = AbschlagProdukt.SummeNetto.ToString("N2");
            }
            else
            {
                pVariablesData["txtAbschlag"] = string.Empty;
                pVariablesData["valAbschlag"] = string.Empty;
            }

            pVariablesData["ShowLogo"] = pDokumentLieferschein.ZeigeLogo + "";
            // 1 here flags the output as a delivery receipt for the layout; every other Map method
            // writes 0.
            pVariablesData["IsDeliveryReceipt"] = "1";
            pVariablesData["DeliveryReceipt"] = "";
            pVariablesData.Add("PrinterCopy", "");
            pVariablesData["ShowSumme"] = pDokumentLieferschein.ZeigeSumme + "";
            pVariablesData[ExtraTextK] = pDokumentLieferschein.ExtraText;
            pVariablesData["CurSymbol"] = pDokumentLieferschein.Waehrung;
            pVariablesData["Subject"] = pDokumentLieferschein.Betreff ?? "";
            pVariablesData["DocDate"] = pDokumentLieferschein.Datum.ToShortDateString();
            pVariablesData["Period"] = pDokumentLieferschein.Leistungszeitraum ?? "";
            pVariablesData[AdministratorK] = pDokumentLieferschein.Bearbeiter ?? "";
            pVariablesData["valExpiryDate"] = string.Empty;
            pVariablesData["txtExpiryDate"] = string.Empty;
            pVariablesData[PayConditionsK] = pDokumentLieferschein.Zahlungsbedingung ?? "";
            pVariablesData[ExtraTextK] = pDokumentLieferschein.ExtraText ?? "";
            pVariablesData[ShortTextK] = pDokumentLieferschein.Vortext ?? "";
            pVariablesData[BankK] = pDokumentLieferschein.Schlusstext ?? "";

            Customer.Customer customer = null;
            CustomerDal customerDAL;
            if (pDokumentLieferschein.KundeID != 0)
            {
                //Customer
                customerDAL = new CustomerDal(CommonCode.FullPathDataSource);
                customer = customerDAL.GetCustomerByID(pDokumentLieferschein.KundeID);
            }
            if (customer != null)
            {
                pVariablesData["Salutation"] = customer.Salutation ?? "";
                pVariablesData["Company"] = customer.Company.ForLL() ?? "";
                pVariablesData["Receiver"] = customer.Receiver ?? "";
                pVariablesData["Address"] = customer.Address.ForLL() ?? "";
                pVariablesData["PostCode_City"] = (customer.PostCode + " " + customer.City);
                pVariablesData["Country"] = customer.Country ?? "";
                pVariablesData["UIDNr"] = customer.UIDNr ?? "";
                pVariablesData["DeliveryAddress"] = customer.DeliveryAddress.ForLL() ?? "";
                pVariablesData["ClientNr"] = customer.Nummer ?? "";
                pVariablesData["StNr"] = customer.SteuerNr ?? "";

                pVariablesData["EmailTo"] = customer.Email ?? "";
                pVariablesData["Phone"] = customer.Telefon ?? "";
                pVariablesData["Fax"] = customer.Telefax ?? "";
                pVariablesData["HomePhone"] = customer.TelefonPrivat ?? "";
                pVariablesData["MobilePhone"] = customer.TelefonHandy ?? "";
                pVariablesData["ClientNr"] = customer.Nummer ?? "";
            }
            pVariablesData["Salutation"] = pDokumentLieferschein.Anrede ?? "";
            pVariablesData["Company"] = pDokumentLieferschein.KundenName.ForLL() ?? "";
            pVariablesData["Receiver"] = pDokumentLieferschein.Kontaktperson ?? "";
            pVariablesData["Address"] = pDokumentLieferschein.Adresse.ForLL() ?? "";
            // The joined postcode and city go through ForLL, as on the invoice and the
            // MapDokumenGutschrift output.
            pVariablesData["PostCode_City"] = (pDokumentLieferschein.Plz + " " + pDokumentLieferschein.Ort).ForLL() ?? "";
            pVariablesData["Country"] = pDokumentLieferschein.Land ?? "";
            pVariablesData["UIDNr"] = pDokumentLieferschein.UID ?? "";
            pVariablesData["DeliveryAddress"] = pDokumentLieferschein.LieferAdresse.ForLL() ?? "";

            if (pDokumentLieferschein.KundeID == 0)
                pVariablesData["ClientNr"] = "";

            SettingManager sm = new SettingManager(CommonCode.FullPathDataSource);
            Setting.Setting setting = sm.ReadValueFromDatabase(new Setting.Setting("Extra", "MicroEnterprice", "", ""));
            pVariablesData["MicroEnterprice"] = CommonCode.SettingsCache.IstKleinunternehmerStr();
            pVariablesData["Referenz"] = pDokumentLieferschein.Referenz ?? "";
            setting = sm.ReadValueFromDatabase(new Setting.Setting("UserVariables", ExtraTextK, "", ""));
            pVariablesData["ExtraTextTitel"] = setting.Value;

            // Totals come from the build that still includes the special lines; the rebuilt table
            // below omits them.
            pFieldsData = FillFromDokumentLieferschein(pDokumentLieferschein, pPreiseAreNetto, false);
            DocumentAmounts amounts = ReadInputData(pFieldsData, pPreiseAreNetto);

            pFieldsData = FillFromDokumentLieferschein(pDokumentLieferschein, pPreiseAreNetto, true);
            // The net total is the gross total minus VAT, so TotalAmount 120 and TotalVat 20 give
            // 100. With Round5 on, ReadInputData set TotalVat to TotalAmount − (TotalPrice −
            // TotalDiscount), so this difference equals the net total after discount.
            amounts.TotalPrice = amounts.TotalAmount - amounts.TotalVat;
            FillContainer(ref pVariablesData, pFieldsData, amounts);
        }

        #region HelpingMethods

        /// <summary>
        /// Builds one row per invoice item. With pFirst true, items with ProdID -10, -20 and -30
        /// are skipped; with false they are included. For that reason the Map methods call it
        /// twice, once for totals and once for the printed rows. Per row, the price is net or
        /// gross, the discount is a percentage of the line total, and VAT is either computed from a
        /// net amount or extracted from a gross one.
        /// </summary>
        static DataTable FillFromInvoice(Invoices pInvoice, Boolean pPreiseAreNetto, Boolean pFirst)
        {
            DataTable dt = DocumentItemsBuilder.GetInvoiceItemsTable();
            DocumentItemData data;

            foreach (InRptDetails item in pInvoice.ItemList)
            {
                // The special lines are dropped only on the pFirst pass; every other item always
                // produces a row.
                if ((item.ProdID == -10 || item.ProdID == -20 || item.ProdID == -30) && pFirst)
                    continue;
                else
                {
                    data = new DocumentItemData();
                    data.PosNr = item.AllPos;
                    data.Category = item.HauptGruppe;
                    data.SubCategory = item.SubGruppe;
                    data.Name = item.Artikel;
                    data.Quantity = item.Menge;
                    data.Unit = item.Einheit;
                    data.VatPercent = item.ProdMwSt;
                    if (pPreiseAreNetto)
                    {
                        data.Price = item.Betrag;
                    }
                    else
                    {
                        // The gross unit price is the net price plus its VAT, so 10 at 20 % gives
                        // 10 + 10 × 0.2 = 12.
                        data.Price = item.Betrag + (item.Betrag * ((item.ProdMwSt / 100)));
                    }
                    data.DiscountPercent = item.PerRabatt;
                    // Example with Betrag 10, Menge 3, 20 % VAT and 10 % discount. Net: Price 10,
                    // TotalPrice 30, DiscountValue 3, TotalAmount 27, VatValue 5.4. Gross: Price
                    // 12, TotalPrice 36, DiscountValue 3.6, TotalAmount 32.4, VatValue 5.4. Both
                    // modes give the same VAT.
                    data.TotalPrice = data.Price * data.Quantity;
                    data.DiscountValue = (data.DiscountPercent / 100) * data.TotalPrice;
                    // TotalAmount is the line total after discount, net or gross depending on
                    // pPreiseAreNetto, and ReadInputData sums it per rate.
                    data.TotalAmount = (data.TotalPrice - data.DiscountValue);
                    data.Description = item.Beschreibung;
                    // VatID is always 0 here; ReadInputData groups rows by VatPercent instead.
                    data.VatID = 0;
                    if (pPreiseAreNetto)
                    {
                        // Net amounts get VAT added on top: 20 % of 27 is 5.4.
                        data.VatValue = (data.VatPercent / 100) * data.TotalAmount;
                    }
                    else
                    {
                        // A gross amount already contains the VAT, which is removed by dividing by
                        // 1 + rate / 100: 32.4 − 32.4 / 1.2 = 5.4. At a 0 % rate the divisor is 1
                        // and VatValue is 0.
                        data.VatValue = data.TotalAmount - (data.TotalAmount / ((data.VatPercent / 100) + 1));
                    }
                    data.ProductID = item.ProdID;
                    // Items without ProductInfo still get a row, with the four product detail
                    // columns set to empty strings rather than null.
                    if (item.ProductInfo == null)
                    {
                        data.ProdPicturePath = string.Empty;
                        data.ProdBarCodeNr = string.Empty;
                        data.ProdCodeNr = string.Empty;
                        data.ProdComment = string.Empty;
                    }
                    else
                    {
                        data.ProdPicturePath = item.ProductInfo.PicturePath;
                        data.ProdBarCodeNr = item.ProductInfo.BarCodeNr;
                        data.ProdCodeNr = item.ProductInfo.CodeNr;
                        data.ProdComment = item.ProductInfo.ShortComment;
                    }

                    // AddInvoiceItem returns the table to continue with, so its result is assigned
                    // back.
                    dt = DocumentItemsBuilder.AddInvoiceItem(dt, data);
                }
            }

            return dt;
        }

        /// <summary>
        /// Same row computation as FillFromInvoice, reading DokumentAuftragProdukte:
        /// EinzelpreisNetto as the net price, MwStProzent as the rate, RabattProzent as the
        /// discount and Positionsnummer as the position. pFirst again removes the -10, -20 and -30
        /// lines.
        /// </summary>
        static DataTable FillFromDokumentAuftrag(DokumentAuftragC pAuftrag, Boolean pPreiseAreNetto, Boolean pFirst)
        {
            DataTable dt = DocumentItemsBuilder.GetInvoiceItemsTable();
            DocumentItemData data;

            foreach (DokumentAuftragProdukte item in pAuftrag.Produkte)
            {
                if ((item.ProdID == -10 || item.ProdID == -20 || item.ProdID == -30) && pFirst)
                    continue;
                else
                {
                    data = new DocumentItemData();
                    data.PosNr = item.Positionsnummer;
                    data.Category = item.HauptGruppe;
                    data.SubCategory = item.SubGruppe;
                    data.Name = item.Artikelname;
                    data.Quantity = item.Menge;
                    data.Unit = item.Einheit;
                    data.VatPercent = item.MwStProzent;
                    if (pPreiseAreNetto)
                    {
                        data.Price = item.EinzelpreisNetto;
                    }
                    else
                    {
                        // Gross unit price is net plus net × rate / 100, so 50 at 7 % gives 53.5.
                        data.Price = item.EinzelpreisNetto + (item.EinzelpreisNetto * ((item.MwStProzent / 100)));
                    }
                    data.DiscountPercent = item.RabattProzent;
                    data.TotalPrice = data.Price * data.Quantity;
                    data.DiscountValue = (data.DiscountPercent / 100) * data.TotalPrice;
                    data.TotalAmount = (data.TotalPrice - data.DiscountValue);
                    data.Description = item.Beschreibung;
                    data.ProductID = item.ProdID;
                    data.VatID = 0;
                    if (pPreiseAreNetto)
                    {
                        data.VatValue = (data.VatPercent / 100) * data.TotalAmount;
                    }
                    else
                    {
                        // Extracts the VAT contained in a gross line total; 53.5 at 7 % gives 53.5
                        // − 50 = 3.5.
                        data.VatValue = data.TotalAmount - (data.TotalAmount / ((data.VatPercent / 100) + 1));
                    }
                    if (item.ProductInfo == null)
                    {
                        data.ProdPicturePath = string.Empty;
                        data.ProdBarCodeNr = string.Empty;
                        data.ProdCodeNr = string.Empty;
                        data.ProdComment = string.Empty;
                    }
                    else
                    {
                        data.ProdPicturePath = item.ProductInfo.PicturePath;
                        data.ProdBarCodeNr = item.ProductInfo.BarCodeNr;
                        data.ProdCodeNr = item.ProductInfo.CodeNr;
                        data.ProdComment = item.ProductInfo.ShortComment;
                    }

                    dt = DocumentItemsBuilder.AddInvoiceItem(dt, data);
                }
            }
            return dt;
        }

        /// <summary>
        /// Counterpart of FillFromInvoice for OffRptDetails, with identical formulas. Assigning
        /// ProductID and VatID after VatValue does not change anything, because none of these
        /// fields feeds another.
        /// </summary>
        static DataTable FillFromDokumentAngebot(Offers invoice, Boolean pPreiseAreNetto, Boolean pFirst)
        {
            DataTable dt = DocumentItemsBuilder.GetInvoiceItemsTable();
            DocumentItemData data;

            foreach (OffRptDetails item in invoice.ItemList)
            {
                // As in the other builders, pFirst decides whether the three special lines appear
                // in the table.
                if ((item.ProdID == -10 || item.ProdID == -20 || item.ProdID == -30) && pFirst)
                    continue;
                else
                {
                    data = new DocumentItemData();
                    data.PosNr = item.AllPos;
                    data.Category = item.HauptGruppe;
                    data.SubCategory = item.SubGruppe;
                    data.Name = item.Artikel;
                    data.Quantity = item.Menge;
                    data.Unit = item.Einheit;
                    data.VatPercent = item.ProdMwSt;
                    if (pPreiseAreNetto)
                    {
                        data.Price = item.Betrag;
                    }
                    else
                    {
                        data.Price = item.Betrag + (item.Betrag * ((item.ProdMwSt / 100)));
                    }
                    data.DiscountPercent = item.PerRabatt;
                    data.TotalPrice = data.Price * data.Quantity;
                    data.DiscountValue = (data.DiscountPercent / 100) * data.TotalPrice;
                    data.TotalAmount = (data.TotalPrice - data.DiscountValue);
                    data.Description = item.Beschreibung;
                    if (pPreiseAreNetto)
                    {
                        data.VatValue = (data.VatPercent / 100) * data.TotalAmount;
                    }
                    else
                    {
                        data.VatValue = data.TotalAmount - (data.TotalAmount / ((data.VatPercent / 100) + 1));
                    }
                    data.ProductID = item.ProdID;
                    data.VatID = 0;
                    if (item.ProductInfo == null)
                    {
                        data.ProdPicturePath = string.Empty;
                        data.ProdBarCodeNr = string.Empty;
                        data.ProdCodeNr = string.Empty;
                        data.ProdComment = string.Empty;
                    }
                    else
                    {
                        data.ProdPicturePath = item.ProductInfo.PicturePath;
                        data.ProdBarCodeNr = item.ProductInfo.BarCodeNr;
                        data.ProdCodeNr = item.ProductInfo.CodeNr;
                        data.ProdComment = item.ProductInfo.ShortComment;
                    }
                    dt = DocumentItemsBuilder.AddInvoiceItem(dt, data);
                }
            }
            return dt;
        }

        /// <summary>
        /// Has no pFirst parameter: every item becomes a row, whatever its ProdID, using the same
        /// price, discount and VAT formulas as the other builders.
        /// </summary>
        static DataTable FillFromDokumentGutschrift(DokumentGutschriftC invoice, Boolean pPreiseAreNetto)
        {
            DataTable dt = DocumentItemsBuilder.GetInvoiceItemsTable();
            DocumentItemData data;

            foreach (DokumentGutschriftProdukte item in invoice.Produkte)
            {
                // Each row reads the same DokumentGutschriftProdukte fields that
                // FillFromDokumentAuftrag reads from its items.
                data = new DocumentItemData();
                data.PosNr = item.Positionsnummer;
                data.Category = item.HauptGruppe;
                data.SubCategory = item.SubGruppe;
                data.Name = item.Artikelname;
                data.Quantity = item.Menge;
                data.Unit = item.Einheit;
                data.VatPercent = item.MwStProzent;
                if (pPreiseAreNetto)
                {
                    data.Price = item.EinzelpreisNetto;
                }
                else
                {
                    data.Price = item.EinzelpreisNetto + (item.EinzelpreisNetto * ((item.MwStProzent / 100)));
                }
                data.DiscountPercent = item.RabattProzent;
                data.TotalPrice = data.Price * data.Quantity;
                data.DiscountValue = (data.DiscountPercent / 100) * data.TotalPrice;
                data.TotalAmount = (data.TotalPrice - data.DiscountValue);
                data.Description = item.Beschreibung;
                data.ProductID = item.ProdID;
                data.VatID = 0;
                if (pPreiseAreNetto)
                {
                    data.VatValue = (data.VatPercent / 100) * data.TotalAmount;
                }
                else
                {
                    data.VatValue = data.TotalAmount - (data.TotalAmount / ((data.VatPercent / 100) + 1));
                }
                if (item.ProductInfo == null)
                {
                    data.ProdPicturePath = string.Empty;
                    data.ProdBarCodeNr = string.Empty;
                    data.ProdCodeNr = string.Empty;
                    data.ProdComment = string.Empty;
                }
                else
                {
                    data.ProdPicturePath = item.ProductInfo.PicturePath;
                    data.ProdBarCodeNr = item.ProductInfo.BarCodeNr;
                    data.ProdCodeNr = item.ProductInfo.CodeNr;
                    data.ProdComment = item.ProductInfo.ShortComment;
                }

                dt = DocumentItemsBuilder.AddInvoiceItem(dt, data);
            }
            return dt;
        }

        /// <summary>
        /// Counterpart for DokumentLieferscheinProdukte, with the same pFirst rule and formulas as
        /// FillFromDokumentAuftrag.
        /// </summary>
        static DataTable FillFromDokumentLieferschein(DokumentLieferscheinC invoice, Boolean pPreiseAreNetto, Boolean pFirst)
        {
            DataTable dt = DocumentItemsBuilder.GetInvoiceItemsTable();
            DocumentItemData data;

            foreach (DokumentLieferscheinProdukte item in invoice.Produkte)
            {
                if ((item.ProdID == -10 || item.ProdID == -20 || item.ProdID == -30) && pFirst)
                    continue;
                else
                {
                    data = new DocumentItemData();
                    data.PosNr = item.Positionsnummer;
                    data.Category = item.HauptGruppe;
                    data.SubCategory = item.SubGruppe;
                    data.Name = item.Artikelname;
                    data.Quantity = item.Menge;
                    data.Unit = item.Einheit;
                    data.VatPercent = item.MwStProzent;
                    if (pPreiseAreNetto)
                    {
                        data.Price = item.EinzelpreisNetto;
                    }
                    else
                    {
                        data.Price = item.EinzelpreisNetto + (item.EinzelpreisNetto * ((item.MwStProzent / 100)));
                    }
                    data.DiscountPercent = item.RabattProzent;
                    data.TotalPrice = data.Price * data.Quantity;
                    data.DiscountValue = (data.DiscountPercent / 100) * data.TotalPrice;
                    data.TotalAmount = (data.TotalPrice - data.DiscountValue);
                    data.Description = item.Beschreibung;
                    if (pPreiseAreNetto)
                    {
                        data.VatValue = (data.VatPercent / 100) * data.TotalAmount;
                    }
                    else
                    {
                        // Same VAT extraction from a gross total as in the other builders; a 0 %
                        // rate yields 0.
                        data.VatValue = data.TotalAmount - (data.TotalAmount / ((data.VatPercent / 100) + 1));
                    }
                    data.ProductID = item.ProdID;
                    data.VatID = 0;
                    if (item.ProductInfo == null)
                    {
                        data.ProdPicturePath = string.Empty;
                        data.ProdBarCodeNr = string.Empty;
                        data.ProdCodeNr = string.Empty;
                        data.ProdComment = string.Empty;
                    }
                    else
                    {
                        data.ProdPicturePath = item.ProductInfo.PicturePath;
                        data.ProdBarCodeNr = item.ProductInfo.BarCodeNr;
                        data.ProdCodeNr = item.ProductInfo.CodeNr;
                        data.ProdComment = item.ProductInfo.ShortComment;
                    }

                    dt = DocumentItemsBuilder.AddInvoiceItem(dt, data);
                }
            }

            return dt;
        }

        /// <summary>
        /// Sums the item table into a DocumentAmounts: price before discount, discount, gross
        /// total, and one Vat entry per distinct VatPercent. In gross mode VAT is subtracted from
        /// the price total and from each rate's base. In net mode VAT is added to the amount total
        /// instead, so TotalAmount is gross either way. A null or empty table gives zeros and an
        /// empty VAT list.
        /// </summary>
        static DocumentAmounts ReadInputData(DataTable pFieldsData, Boolean pPreiseAreNetto)
        {
            DocumentAmounts summen = new DocumentAmounts();
            // A null table and a table without rows are both treated as empty.
            if (pFieldsData != null && pFieldsData.Rows.Count > 0)
            {
                // The sorted result replaces the local reference; the sums below do not depend on
                // row order.
                pFieldsData = DocumentItemsBuilder.SortInvoiceItems(pFieldsData, "SortID");

                // An empty filter string makes GetTotalSumOfColumn cover every row.
                decimal sumPrice = DocumentItemsQuery.GetTotalSumOfColumn(pFieldsData, "TotalPrice", "");
                decimal sumDiscount = DocumentItemsQuery.GetTotalSumOfColumn(pFieldsData, "DiscountValue","");
                decimal sumAmount = DocumentItemsQuery.GetTotalSumOfColumn(pFieldsData, "TotalAmount", "");
                decimal sumVat = DocumentItemsQuery.GetTotalSumOfColumn(pFieldsData, "VatValue", "");

                if (!pPreiseAreNetto)
                {
                    // In gross mode the summed prices contain VAT, so the summed VAT is taken off
                    // the price total.
                    sumPrice -= sumVat;
                }

                List<Vat> vatInfo = new List<Vat>();
                string[] sortCritVats = new string[] { "VatPercent" };
                // ToTable(true, ...) keeps one row per VatPercent value in the view's ascending
                // order. When no rate is negative, a 0 % rate therefore comes first, and
                // FillContainer's zero-rate test relies on that.
                pFieldsData.DefaultView.Sort = " VatPercent ASC";
                DataTable dts = pFieldsData.DefaultView.ToTable(true, sortCritVats);
                List<string> distinctList = new List<string>();
                for (int i = 0; i < dts.Rows.Count; i++)
                {
                    // Each distinct rate is kept as text so it can be placed into a filter
                    // expression below.
                    distinctList.Add(dts.Rows[i].ItemArray[0].ToString());
                }

                string[] sortCrit = new string[] { "VatID", "VatValue", "VatPercent", "TotalAmount" };
                // A narrowed copy holding only the columns the per-rate sums need.
                dts = pFieldsData.DefaultView.ToTable(false, sortCrit);
                for (int i = 0; i < distinctList.Count; i++)
                {
                    // DataTable filter expressions need a dot as decimal separator, so a comma
                    // produced by the current culture is replaced. Example: rates 7 and 19 produce
                    // two filters and two Vat entries with Id 0 and 1.
                    decimal VatValue = DocumentItemsQuery.GetTotalSumOfColumn(dts, "VatValue", String.Format("VatPercent = {0}", distinctList[i].Replace(",", ".")));
                    decimal FromAmount = DocumentItemsQuery.GetTotalSumOfColumn(dts, "TotalAmount", String.Format("VatPercent = {0}", distinctList[i].Replace(",", ".")));
                    Vat vatInfoItem = new Vat();
                    vatInfoItem.Id = i;
                    // Parses the text with the current culture, the same culture that produced it,
                    // so a comma decimal reads back correctly.
                    vatInfoItem.Percent = Convert.ToDecimal(distinctList[i]);
                    vatInfoItem.Value = VatValue;
                    vatInfoItem.FromAmount = FromAmount;
                    if (pPreiseAreNetto)
                    {
                        vatInfoItem.FromAmount = FromAmount;
                    }
                    else
                    {
                        // In gross mode the base for a rate is its gross amount minus its VAT:
                        // 32.4 − 5.4 = 27.
                        vatInfoItem.FromAmount = (FromAmount - VatValue);
                    }
                    vatInfo.Add(vatInfoItem);
                }
                if (pPreiseAreNetto)
                {
                    // In net mode the summed TotalAmount is net after discount, so VAT is added to
                    // get the gross total: 27 + 5.4 = 32.4.
                    sumAmount += sumVat;
                }
                summen = new DocumentAmounts(sumPrice, sumDiscount, sumAmount, vatInfo);
                sumVat = summen.TotalVat;
            }
            else
            {
                // An empty input yields zero totals and no VAT entries, and FillContainer then
                // blanks the summary fields because the table has no rows.
                summen = new DocumentAmounts(0, 0, 0, new List<Vat>());
            }
            // Swiss 5-cent rounding of the three totals. VAT is then recomputed as gross minus
            // discounted net, so the VAT figure absorbs the rounding difference. Example:
            // TotalAmount 32.43 becomes 32.45 (648.6 rounds to 649, and 649 / 20 = 32.45). With
            // TotalPrice 30 and TotalDiscount 3 unchanged, TotalVat becomes 32.45 − 27 = 5.45.
            if (CommonCode.ApplicationCountrySetting.CultureName == "de-CH" && CommonCode.SettingsCache.GetValue("Extra", "Round5", false))
            {
                summen.TotalAmount = (Math.Round(summen.TotalAmount * 20, MidpointRounding.AwayFromZero) / 2) / 10;
                summen.TotalPrice = (Math.Round(summen.TotalPrice * 20, MidpointRounding.AwayFromZero) / 2) / 10;
                summen.TotalDiscount = (Math.Round(summen.TotalDiscount * 20, MidpointRounding.AwayFromZero) / 2) / 10;
                summen.TotalVat =  summen.TotalAmount - (summen.TotalPrice-summen.TotalDiscount);
            }
            return summen;
        }

        /// <summary>
        /// Writes the summary variables: up to three VAT slots (TaxSummeN holds the base, txtTaxN
        /// and valTaxN the rate and amount), labels, the net total, the VAT total and the gross
        /// total. With no rows every summary key is blanked instead. A MicroEnterprice value of "1"
        /// finally hides every net and tax figure. CurSymbol and MicroEnterprice must already be
        /// present in the Hashtable.
        /// </summary>
        static void FillContainer(ref Hashtable pVariablesData, DataTable pFieldsData, DocumentAmounts DocAmounts)
        {
            // Stays 0, so the rate lines further down are always composed when there is more than
            // one rate.
            int iMixVat = 0;

            //Leeren
            pVariablesData["GroupNr"] = "";
            pVariablesData["GroupName"] = "";
            pVariablesData["GroupSum"] = "";

            if (pFieldsData != null && pFieldsData.Rows.Count > 0)
            {

                decimal VatSum1 = 0;
                decimal VatSum2 = 0;
                decimal VatSum3 = 0;

                // Only index 0 is checked because ReadInputData lists rates in ascending order,
                // which puts a 0 % rate first.
                Boolean ZeroVat = DocAmounts.VatInfo.Count > 0 && DocAmounts.VatInfo[0].Percent == 0;

                // A single rate goes to slot 3 when it is 0 %, otherwise to slot 1. Its rate and
                // amount text are cleared again below because one rate is shown in the sum label,
                // while the TaxSumme base stays.
                if (DocAmounts.VatInfo.Count == 1)
                {
                    if (ZeroVat)
                    {
                        VatSum3 = DocAmounts.VatInfo[0].FromAmount;
                        pVariablesData["TaxSumme3"] = FormatNumber(VatSum3);
                        // In this single-rate branch the rate is stored as a decimal rather than
                        // as text, but it is overwritten with an empty string below.
                        pVariablesData["txtTax3"] = DocAmounts.VatInfo[0].Percent;
                        pVariablesData["valTax3"] = FormatNumber(DocAmounts.VatInfo[0].Value);
                    }
                    else
                    {
                        VatSum1 = DocAmounts.VatInfo[0].FromAmount;
                        pVariablesData["TaxSumme1"] = FormatNumber(VatSum1);
                        pVariablesData["txtTax1"] = DocAmounts.VatInfo[0].Percent;
                        pVariablesData["valTax1"] = FormatNumber(DocAmounts.VatInfo[0].Value);
                    }

                }
                // With several rates, a leading 0 % rate takes slot 3 and the next two rates take
                // slots 1 and 2. Otherwise the first three rates fill slots 1 to 3 in ascending
                // order. A fourth or later rate gets no slot. Example: rates 0, 7 and 19 land in
                // slots 3, 1 and 2.
                if (DocAmounts.VatInfo.Count > 1)
                {
                    if (ZeroVat)
                    {
                        VatSum3 = DocAmounts.VatInfo[0].FromAmount;
                        pVariablesData["TaxSumme3"] = FormatNumber(VatSum3);
                        pVariablesData["txtTax3"] = DocAmounts.VatInfo[0].Percent+"";
                        pVariablesData["valTax3"] = FormatNumber(DocAmounts.VatInfo[0].Value);

                        VatSum1 = DocAmounts.VatInfo[1].FromAmount;
                        pVariablesData["TaxSumme1"] = FormatNumber(VatSum1);
                        pVariablesData["txtTax1"] = DocAmounts.VatInfo[1].Percent + "";
                        pVariablesData["valTax1"] = FormatNumber(DocAmounts.VatInfo[1].Value);

                        if (DocAmounts.VatInfo.Count > 2)
                        {
                            VatSum2 = DocAmounts.VatInfo[2].FromAmount;
                            pVariablesData["TaxSumme2"] = FormatNumber(VatSum2);
                            pVariablesData["txtTax2"] = DocAmounts.VatInfo[2].Percent + "";
                            pVariablesData["valTax2"] = FormatNumber(DocAmounts.VatInfo[2].Value);
                        }
                    }
                    else
                    {
                        VatSum1 = DocAmounts.VatInfo[0].FromAmount;
                        pVariablesData["TaxSumme1"] = FormatNumber(VatSum1);
                        pVariablesData["txtTax1"] = DocAmounts.VatInfo[0].Percent+"";
                        pVariablesData["valTax1"] = FormatNumber(DocAmounts.VatInfo[0].Value);

                        VatSum2 = DocAmounts.VatInfo[1].FromAmount;
                        pVariablesData["TaxSumme2"] = FormatNumber(VatSum2);
                        pVariablesData["txtTax2"] = DocAmounts.VatInfo[1].Percent + "";
                        pVariablesData["valTax2"] = FormatNumber(DocAmounts.VatInfo[1].Value);

                        if (DocAmounts.VatInfo.Count > 2)
                        {
                            VatSum3 = DocAmounts.VatInfo[2].FromAmount;
                            pVariablesData["TaxSumme3"] = FormatNumber(VatSum3);
                            pVariablesData["txtTax3"] = DocAmounts.VatInfo[2].Percent + "";
                            pVariablesData["valTax3"] = FormatNumber(DocAmounts.VatInfo[2].Value);
                        }
                    }
                   
                }

                // lblDiscount appears only for a positive total discount, and lblTaxID when there
                // is more than one rate or a 0 % rate.
                Boolean HasDiscount = DocAmounts.TotalDiscount > 0;
                Boolean OneVat = DocAmounts.VatInfo.Count == 1;
                Boolean MoreTaxValue = DocAmounts.VatInfo.Count > 1;

                if (OneVat)
                {
                    // With exactly one rate the sum label names that rate, followed by "% MwSt";
                    // otherwise it reads "Summe MwSt".
                    pVariablesData["txtTaxSum"] = DocAmounts.VatInfo[0].Percent + "% MwSt";
                }
                else
                    pVariablesData["txtTaxSum"] = "Summe MwSt";


                if (HasDiscount)
                    pVariablesData["lblDiscount"] = "Rabatt";
                else
                    pVariablesData["lblDiscount"] = "";

                if (MoreTaxValue || ZeroVat)
                    pVariablesData["lblTaxID"] = "MwSt";
                else
                    pVariablesData["lblTaxID"] = "";

                // One rate needs no per-slot lines, so their text and values are cleared.
                if (OneVat)
                {
                    pVariablesData["txtTax1"] = "";
                    pVariablesData["txtTax2"] = "";
                    pVariablesData["txtTax3"] = "";
                    pVariablesData["valTax1"] = "";
                    pVariablesData["valTax2"] = "";
                    pVariablesData["valTax3"] = "";
                }
                else
                {
                    // Each slot with a non-zero base becomes one sentence of the form rate "% MwSt
                    // auf" base "=" amount, using the captured culture's number format. Slots that
                    // were never filled stay absent from the Hashtable.
                    if (iMixVat == 0)
                    {
                        if (VatSum1 != 0)
                        {
                            pVariablesData["txtTax1"] = pVariablesData["txtTax1"] + "% MwSt auf " + FormatNumber(VatSum1) + " = " + pVariablesData["valTax1"];
                        }

                        if (VatSum2 != 0)
                        {
                            pVariablesData["txtTax2"] = pVariablesData["txtTax2"] + "% MwSt auf " + FormatNumber(VatSum2) + " = " + pVariablesData["valTax2"];
                        }

                        if (VatSum3 != 0)
                        {
                            pVariablesData["txtTax3"] = pVariablesData["txtTax3"] + "% MwSt auf " + FormatNumber(VatSum3) + " = " + pVariablesData["valTax3"];
                        }
                    }
                }

                // DiscountVal is 0, so the gross total printed is TotalAmount unchanged.
                decimal DiscountVal = 0;

                pVariablesData["txtSum"] = "Netto";
                // Net total as computed by ReadInputData or as replaced by the calling Map method.
                pVariablesData["valSum"] = FormatNumber(DocAmounts.TotalPrice) ?? "";
                // The currency code written earlier by the Map method follows the fixed label
                // text.
                pVariablesData["txtTotalPrice"] = "Gesamtbetrag " + pVariablesData["CurSymbol"];
                decimal TotalAmount = DocAmounts.TotalAmount + DiscountVal;
                // Total VAT, including any adjustment made by the Round5 step or by MapInvoice's
                // shipping VAT.
                pVariablesData["valTaxSum"] = FormatNumber(DocAmounts.TotalVat) ?? "";
                pVariablesData["valTotalPrice"] = FormatNumber(TotalAmount) ?? "";

            }
            else
            {
                //Leeren
                pVariablesData["lblDiscount"] = "";
                // Without rows there are no totals, so every summary key is set to an empty
                // string.
                pVariablesData["lblTaxID"] = "";

                pVariablesData["GroupNr"] = "";
                pVariablesData["GroupName"] = "";
                pVariablesData["GroupSum"] = "";

                pVariablesData["txtTax1"] = "";
                pVariablesData["txtTax2"] = "";
                pVariablesData["txtTax3"] = "";
                pVariablesData["valTax1"] = "";
                pVariablesData["valTax2"] = "";
                pVariablesData["valTax3"] = "";
                pVariablesData["txtSum"] = "";
                pVariablesData["txtTaxSum"] = "";
                pVariablesData["txtTotalPrice"] = "";

                pVariablesData["valSum"] = "";
                pVariablesData["valTaxSum"] = "";
                pVariablesData["valTotalPrice"] = "";

                pVariablesData["TaxSumme1"] = "";
                pVariablesData["TaxSumme2"] = "";
                pVariablesData["TaxSumme3"] = "";
            }
            // When the settings cache reports "1", the net total and all VAT fields are blanked,
            // while the gross total, its label and the other labels remain.
            if (pVariablesData["MicroEnterprice"].ToString() == "1")
            {
                pVariablesData["txtSum"] = "";
                pVariablesData["txtTaxSum"] = "";

                pVariablesData["txtTax1"] = "";
                pVariablesData["txtTax2"] = "";
                pVariablesData["txtTax3"] = "";

                pVariablesData["TaxSumme1"] = "";
                pVariablesData["TaxSumme2"] = "";
                pVariablesData["TaxSumme3"] = "";

                pVariablesData["valSum"] = "";
                pVariablesData["valTaxSum"] = "";

                pVariablesData["valTax1"] = "";
                pVariablesData["valTax2"] = "";
                pVariablesData["valTax3"] = "";
            }
        }

        /// <summary>
        /// float overload with the same two-decimal group-separated format as the decimal version
        /// below.
        /// </summary>
        public static string FormatNumber(float UnformattedValue)
        {
            return string.Format(MyCulture, "{0:n2}", UnformattedValue);
        }

        /// <summary>
        /// Two decimals with group separators in the culture captured at class load: 1234.5 becomes
        /// 1,234.50 under en-US or 1.234,50 under de-DE.
        /// </summary>
        public static string FormatNumber(decimal UnformattedValue)
        {
            return string.Format(MyCulture, "{0:n2}", UnformattedValue);
        }

        #endregion        
    }
}
