using System.Data;
using WelleNex.BusinessLayer.Access.Code;
using WelleNex.BusinessLayer.Common;

namespace WelleNex.BusinessLayer.Document
{
    /// <summary> Liest Kopf und Positionen eines Dokuments aus seinen Tabellen (gemeinsam für die Access-Klassen der Dokumente) </summary>
    internal static class DocumentReader
    {
        /// <summary>
        /// Liest den Kopf (Tabelle <paramref name="headTable"/>, Spalte ID) und die Positionen des Dokuments in <paramref name="doc"/>.
        /// <paramref name="itemsQuery"/> liefert die Spalten ProdID, Menge, Preis, Rabatt und MwSt; {0} ist die ID.
        /// Gibt die Kopfzeile zurück, oder null wenn es das Dokument nicht gibt.
        /// </summary>
        internal static DataRow Read(OleDbDataAccess lowDA, Document doc, string headTable, string itemsQuery, int id)
        {
            try
            {
                lowDA.OpenConnection();

                DataTable head = lowDA.GetDataTable(string.Format("select * from {0} where ID={1}", headTable, id));
                if (head.Rows.Count == 0) return null;

                doc.ID = id;
                foreach (DataRow row in lowDA.GetDataTable(string.Format(itemsQuery, id)).Rows)
                {
                    doc.Items.Add(new DocumentItem
                    {
                        ProductID = row["ProdID"].DBNullInt32(),
                        Quantitiy = row["Menge"].DBNullDecimal(),
                        Price = row["Preis"].DBNullDecimal(),
                        DiscountPercent = row["Rabatt"].DBNullDecimal(),
                        VatPercent = row["MwSt"].DBNullDecimal()
                    });
                }

                return head.Rows[0];
            }
            finally
            {
                lowDA.CloseConnection();
            }
        }

        /// <summary> Positionsabfrage der Dokument-Tabellen (DokumentAuftragProdukte, ...) </summary>
        internal const string PRODUKTE_QUERY =
            "select ProdID, Menge, EinzelpreisNetto as Preis, RabattProzent as Rabatt, MwStProzent as MwSt from {0} where AuftragID={{0}} order by ID";

        /// <summary> Positionsabfrage der alten Tabellen (InRptDetails, OffRptDetails) </summary>
        internal const string DETAILS_QUERY =
            "select ProdID, Menge, Betrag as Preis, PerRabatt as Rabatt, ProdMwSt as MwSt from {0} where {1}={{0}} order by ID";
    }
}
