using System.Data;
using WelleNex.BusinessLayer.Common;
using WelleNex.BusinessLayer.Invoice;

namespace WelleNex.BusinessLayer.Access.Dal
{
    /// <summary>
    /// Rechnungen im alten Modell (Tabellen Invoices und InRptDetails)
    /// </summary>
    public class InvoicesDal : BaseManager
    {
        public InvoicesDal(string dbPath)
            : base(dbPath)
        {
        }

        /// <summary>
        /// Liest die Rechnung mit ihren Positionen; null, wenn es die ID nicht gibt
        /// </summary>
        public Invoices GetInvoiceByID(int id)
        {
            try
            {
                LowDA.OpenConnection();
                DataTable head = LowDA.GetDataTable(string.Format("SELECT * FROM Invoices WHERE ID={0}", id));
                if (head.Rows.Count == 0)
                    return null;

                var invoice = new Invoices { ID = id, KundeID = head.Rows[0]["KundeID"].DBNullInt32() };
                foreach (DataRow row in LowDA.GetDataTable(string.Format("SELECT * FROM InRptDetails WHERE REID={0} ORDER BY ID", id)).Rows)
                {
                    invoice.ItemList.Add(new InRptDetails
                    {
                        ID = row["ID"].DBNullInt32(),
                        ProdID = row["ProdID"].DBNullInt32(),
                        Menge = row["Menge"].DBNullDecimal(),
                        Summe = row["Summe"].DBNullDecimal()
                    });
                }
                return invoice;
            }
            finally
            {
                LowDA.CloseConnection();
            }
        }
    }
}
