#region Using

using System;
using System.Data;
using WelleNex.BusinessLayer.Apps.KingPaymentsBUS.DataAccess;
using WelleNex.BusinessLayer.Common;
using WelleNex.BusinessLayer.Document;
using WelleNex.BusinessLayer.ExceptionHandler;

#endregion

namespace WelleNex.BusinessLayer.Invoice
{
    [Serializable]
    public class Invoice : Document.Document
    {
        private bool showMaturity;

        private bool useDunning;
        private DateTime nextMahndatum;
        private DateTime wiederholung;
        private int wiederholungStatus;
        private decimal offenerBetrag;
        private int mahnStatus;
        private string anzahlungText;
        private string anzahlungAmount;
        public Invoice()
        {
            this.AnzahlungText = string.Empty;
            this.AnzahlungAmount = string.Empty;
            this.ShowMaturity = CommonCode.SettingsCache.ShowMaturity();
        }

        public bool ShowMaturity
        {
            set { this.showMaturity = value; }
            get { return this.showMaturity; }
        }

        public bool UseDunning
        {
            set { this.useDunning = value; }
            get { return this.useDunning; }
        }

        public DateTime NextMahndatum
        {
            set { this.nextMahndatum = value; }
            get { return this.nextMahndatum; }
        }

        public DateTime Wiederholung
        {
            set { this.wiederholung = value; }
            get { return this.wiederholung; }
        }

        public int WiederholungStatus
        {
            set { this.wiederholungStatus = value; }
            get { return this.wiederholungStatus; }
        }

        public decimal OffenerBetrag
        {
            set { this.offenerBetrag = value; }
            get { return this.offenerBetrag; }
        }

        public int MahnStatus
        {
            set { this.mahnStatus = value; }
            get { return this.mahnStatus; }
        }

        public string AnzahlungText
        {
            get => this.anzahlungText;
            set => this.anzahlungText = value;
        }

        public string AnzahlungAmount
        {
            set { this.anzahlungAmount = value; }
            get { return this.anzahlungAmount; }
        }

        public new void Calculate()
        {
            base.Calculate();

            try
            {
                // Prepare and get the payment data...

                string connString = string.Format(
                    "Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Persist Security Info=False", CommonCode.FullPathDataSource);

                InvoiceDataDefaultImpl dataDefaultImpl = new InvoiceDataDefaultImpl(connString);
                DataTable payments = dataDefaultImpl.GetPayments(this.ID);

                #region Calculation of the open debt

                decimal value = 0;

                foreach (DataRow item in payments.Rows)
                {
                    value += Convert.ToDecimal(item["Betrag"].ToString());
                    value += item["Skonto"].DBNullDecimal();
                }

                this.OffenerBetrag = this.Brutto - value;

                #endregion

                string offeneZahlungen = string.Empty;
                string offeneBetraege = string.Empty;

                foreach (DataRow row in payments.Rows)
                {
                    // Additional information for all open debts...

                    offeneZahlungen = offeneZahlungen + (Convert.ToDateTime(row["Datum"])).ToShortDateString() + " " +
                                      row["Bemerkungen"] + "\r";
                    offeneBetraege = offeneBetraege + CommonCode.ApplicationCountrySetting.CurrencyCode + " " +
                                     Convert.ToDecimal(row["Betrag"]).ToString("N2") + "\r";

                    // Additional information for all discounts...

                    if (!string.IsNullOrEmpty(row["Skonto"].ToString()))
                    {
                        if (Convert.ToDecimal(row["Skonto"].ToString()) != 0)
                        {
                            offeneZahlungen = offeneZahlungen + (Convert.ToDateTime(row["Datum"])).ToShortDateString() +
                                              " Skonto \r";
                            offeneBetraege = offeneBetraege + CommonCode.ApplicationCountrySetting.CurrencyCode + " " +
                                             Convert.ToDecimal(row["Skonto"]).ToString("N2") + "\r";
                        }
                    }
                }

                // Final changes...

                this.AnzahlungText = offeneZahlungen.Trim();
                this.AnzahlungAmount = offeneBetraege.Trim();
            }
            catch (Exception ex)
            {
                Handler.HandleException("Fehler bei der Berechnung", ex, false);
            }
        }
    }
}
