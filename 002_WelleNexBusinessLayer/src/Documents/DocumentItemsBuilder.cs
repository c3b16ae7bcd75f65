using System;
using System.Data;

namespace WelleNex.BusinessLayer.Documents
{
    /// <summary> Baut die Positionstabelle (DataTable) eines Dokuments für den Druck </summary>
    public static class DocumentItemsBuilder
    {
        /// <summary> Leere Positionstabelle; SortID ist die laufende Nummer der Position </summary>
        public static DataTable GetInvoiceItemsTable()
        {
            DataTable dt = new DataTable("InvoiceItems");
            dt.Columns.Add("SortID", typeof(Int32));
            dt.Columns.Add("PosNr", typeof(String));
            dt.Columns.Add("Category", typeof(String));
            dt.Columns.Add("SubCategory", typeof(String));
            dt.Columns.Add("Name", typeof(String));
            dt.Columns.Add("Description", typeof(String));
            dt.Columns.Add("Quantity", typeof(Decimal));
            dt.Columns.Add("Unit", typeof(String));
            dt.Columns.Add("Price", typeof(Decimal));
            dt.Columns.Add("VatPercent", typeof(Decimal));
            dt.Columns.Add("VatID", typeof(Int32));
            dt.Columns.Add("DiscountPercent", typeof(Decimal));
            dt.Columns.Add("TotalPrice", typeof(Decimal));
            dt.Columns.Add("DiscountValue", typeof(Decimal));
            dt.Columns.Add("TotalAmount", typeof(Decimal));
            dt.Columns.Add("VatValue", typeof(Decimal));
            dt.Columns.Add("ProductID", typeof(Int32));
            dt.Columns.Add("ProdPicturePath", typeof(String));
            dt.Columns.Add("ProdBarCodeNr", typeof(String));
            dt.Columns.Add("ProdCodeNr", typeof(String));
            dt.Columns.Add("ProdComment", typeof(String));
            return dt;
        }

        /// <summary> Hängt eine Position als nächste (SortID) an die Tabelle an </summary>
        public static DataTable AddInvoiceItem(DataTable pItems, DocumentItemData pData)
        {
            DataRow row = pItems.NewRow();
            row["SortID"] = pItems.Rows.Count + 1;
            row["PosNr"] = pData.PosNr ?? "";
            row["Category"] = pData.Category ?? "";
            row["SubCategory"] = pData.SubCategory ?? "";
            row["Name"] = pData.Name ?? "";
            row["Description"] = pData.Description ?? "";
            row["Quantity"] = pData.Quantity;
            row["Unit"] = pData.Unit ?? "";
            row["Price"] = pData.Price;
            row["VatPercent"] = pData.VatPercent;
            row["VatID"] = pData.VatID;
            row["DiscountPercent"] = pData.DiscountPercent;
            row["TotalPrice"] = pData.TotalPrice;
            row["DiscountValue"] = pData.DiscountValue;
            row["TotalAmount"] = pData.TotalAmount;
            row["VatValue"] = pData.VatValue;
            row["ProductID"] = pData.ProductID;
            row["ProdPicturePath"] = pData.ProdPicturePath ?? "";
            row["ProdBarCodeNr"] = pData.ProdBarCodeNr ?? "";
            row["ProdCodeNr"] = pData.ProdCodeNr ?? "";
            row["ProdComment"] = pData.ProdComment ?? "";
            pItems.Rows.Add(row);
            return pItems;
        }

        /// <summary> Liefert die Positionen nach der angegebenen Spalte aufsteigend sortiert </summary>
        public static DataTable SortInvoiceItems(DataTable pItems, string pColumn)
        {
            DataView view = new DataView(pItems);
            view.Sort = pColumn + " ASC";
            return view.ToTable();
        }
    }
}
