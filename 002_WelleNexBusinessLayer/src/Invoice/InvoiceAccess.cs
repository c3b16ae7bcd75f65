using System.Data;
using WelleNex.BusinessLayer.Common;
using WelleNex.BusinessLayer.Document;

namespace WelleNex.BusinessLayer.Invoice
{
    /// <summary> Datenzugriff auf eine Rechnung (Tabellen Invoices und InRptDetails) </summary>
    public class InvoiceAccess : BaseManager
    {
        public InvoiceAccess(string database) : base(database) { }

        /// <summary>
        /// Liest eine Rechnung mit den Positionen und Mahn-/Wiederholungsdaten und berechnet
        /// Bruttobetrag, offenen Betrag und Anzahlungen; null, wenn es die ID nicht gibt
        /// </summary>
        public Invoice GetInvoiceByID(int id)
        {
            var invoice = new Invoice();
            DataRow row = DocumentReader.Read(LowDA, invoice, "Invoices", string.Format(DocumentReader.DETAILS_QUERY, "InRptDetails", "REID"), id);
            if (row == null) return null;

            invoice.MahnStatus = row["MahnStatus"].DBNullInt32();
            invoice.NextMahndatum = row["NextMahnDatum"].DBNullDate();
            invoice.Wiederholung = row["Wiederholung"].DBNullDate();
            invoice.WiederholungStatus = row["WiederholungStatus"].DBNullInt32();

            invoice.Calculate();
            return invoice;
        }
    }
}
