/*
 * Static helpers over an in-memory table of document items: summing a column under a filter,
 * selecting filtered and sorted rows, building a filtered DataView, and copying one row into a
 * DocumentItemData. GetTotalSumOfColumn builds a SUM expression and hands it to the private
 * GetTotal, which runs DataTable.Compute. Every method catches its own exceptions, writes them to
 * the error log with ModulName and its method name, and returns a fallback instead of throwing.
 * The fallback is zero for sums, null for the row array and the view, and a possibly half-filled
 * item for the row copy.
 */
using System;
using System.Linq;
using System.Data;
using WelleNex.BusinessLayer.Common;


namespace WelleNex.BusinessLayer.Documents
{
    public static class DocumentItemsQuery
    {
        //Modul Name
        private static string ModulName = "WelleNex.BusinessLayer.DocumentItemsQuery";

        /// <summary>
        /// SUM aggregátummal kiszedni egy DataTable oszlopának összegét
        /// </summary>
        /// <param name="InvoiceItemsTable"></param>
        /// <param name="ColumnName"></param>
        /// <param name="SQLFilter"></param>
        /// <returns></returns>
        public static decimal GetTotalSumOfColumn(DataTable InvoiceItemsTable, string ColumnName, string SQLFilter)
        {
            string MethodeName = "GetTotalSumOfColumn";
            decimal rk = new decimal(0);

            // Example: ColumnName "TotalAmount" with filter "VatPercent = 20" gives the expression
            // " SUM(TotalAmount)", and Compute adds up TotalAmount over the matching rows only.
            try
            {
                //aggregátum formázása
                string SQLColumnAggregat = string.Format(" SUM({0})", ColumnName);

                //adattábla alapján kiszedni az összeget
                rk =  GetTotal(InvoiceItemsTable, SQLColumnAggregat, SQLFilter);
            }

            catch (Exception er)
            {
                // A failure here leaves rk at zero, so callers cannot tell a failed sum from a
                // real total of zero.
                WelleNex.BusinessLayer.Common.PublicCode.WriteErrorLog(er.Message, ModulName, MethodeName);
            }

            return rk;
        }

        /// <summary>
        /// adott Filter szerint kiszedni az összes DataRow-t
        /// </summary>
        /// <param name="InvoiceItemsTable"></param>
        /// <param name="SqlFilter"></param>
        public static DataRow[] SelectItemsDataRow(DataTable InvoiceItemsTable, string SqlFilter, string SQLSort)
        {
            //Methodename
            string MethodeName = "SelectItemsDataRow";
            // Stays null when Select throws, for example on a bad filter expression or an unknown
            // column, so callers must check for null; a valid filter with no matches gives an
            // empty array instead.
            DataRow[] rk = null;

            try
            {
                // An empty sort string picks the one-argument Select overload, which returns the
                // matches without a sort expression.
                if (SQLSort == "")
                    //addott filter szerint
                    rk = InvoiceItemsTable.Select(SqlFilter);
                else
                     //addott filter szerint
                    rk = InvoiceItemsTable.Select(SqlFilter, SQLSort);
            }
            catch (Exception er)
            {
                WelleNex.BusinessLayer.Common.PublicCode.WriteErrorLog(er.Message, ModulName, MethodeName);
            }

            return rk;
        }

        /// <summary>
        /// Adott szűrési feltétel szerint DataView-t ad vissza.
        /// </summary>
        /// <param name="InvoiceItemsTable">Invoice Item tábla</param>
        /// <param name="RowFilter">szűrési feltétel</param>
        /// <returns>a szűrt DataView</returns>
        public static DataView SelectItemsDataView(DataTable InvoiceItemsTable, string RowFilter)
        {
            //Methodename
            string MethodeName = "SelectItemsDataView";
            // The view is created before the try because assigning an invalid RowFilter throws;
            // the catch then discards it and returns null.
            DataView rk = new DataView(InvoiceItemsTable);

            try
            {
                rk.RowFilter = RowFilter;
            }
            catch (Exception er)
            {
                WelleNex.BusinessLayer.Common.PublicCode.WriteErrorLog(er.Message, ModulName, MethodeName);
                rk = null;
            }

            return rk;
        }

        //Kiszámolja a paraméterként kapott aggregátum értékét
        // a szűrési feltétel szerint
        private static decimal GetTotal(DataTable InvoiceItemsTable, string SqlAggregat, string SQLFilter)
        {
            //Methodename
            string MethodeName = "GetTotal";
            // Zero is returned when Compute throws, and also when no row matches the filter: SUM
            // then yields DBNull, which Convert.ToDecimal rejects, so the catch logs it and keeps
            // zero.
            decimal rk = new decimal(0);

            try
            {
                //filterre dobva
                object obj = InvoiceItemsTable.Compute(SqlAggregat, SQLFilter);
                //értelem szerint castolni
                rk = Convert.ToDecimal(obj);
            }
            catch (Exception er)
            {
                WelleNex.BusinessLayer.Common.PublicCode.WriteErrorLog(er.Message, ModulName, MethodeName);
            }

            return rk;


        }

        /// <summary>
        /// Adott táblázat adott sorából kitölt egy ItemsData-t 
        /// </summary>
        /// <param name="InvoiceItemsTable"></param>
        /// <param name="RowIndex"></param>
        /// <returns></returns>
        public static DocumentItemData GetDocumentItemDataByRowIndex(DataTable InvoiceItemsTable, int RowIndex)
        {
            //methodName
            string MethodeName = "GetDocumentItemDataByRowIndex";
            // Created before the try, so if a column is missing or a conversion fails partway, the
            // fields already copied stay set, the rest keep their defaults, and this partial
            // object is returned rather than null.
            DocumentItemData rk = new DocumentItemData();

            try
            {
                // A RowIndex outside the table's rows throws here, and the caller gets an object
                // with only default values.
                rk.Category = InvoiceItemsTable.Rows[RowIndex]["Category"].ToString();
                rk.SubCategory = InvoiceItemsTable.Rows[RowIndex]["SubCategory"].ToString();
                rk.Name = InvoiceItemsTable.Rows[RowIndex]["Name"].ToString();
                rk.Description = InvoiceItemsTable.Rows[RowIndex]["Description"].ToString();
                // String fields use ToString, so DBNull becomes an empty string, but
                // Convert.ToDecimal throws on DBNull, so a null Price, Quantity, VatPercent,
                // DiscountPercent or TotalAmount stops the copy at that field.
                rk.Price = Convert.ToDecimal(InvoiceItemsTable.Rows[RowIndex]["Price"]);
                rk.Quantity = Convert.ToDecimal(InvoiceItemsTable.Rows[RowIndex]["Quantity"]);
                rk.Unit = InvoiceItemsTable.Rows[RowIndex]["Unit"].ToString();
                rk.VatPercent = Convert.ToDecimal(InvoiceItemsTable.Rows[RowIndex]["VatPercent"]);
                rk.DiscountPercent = Convert.ToDecimal(InvoiceItemsTable.Rows[RowIndex]["DiscountPercent"]);
                rk.TotalAmount = Convert.ToDecimal(InvoiceItemsTable.Rows[RowIndex]["TotalAmount"]);

                //Adding Picture to the resulted table
                rk.ProductID = InvoiceItemsTable.Rows[RowIndex]["ProductID"].ToString().ToInteger();
                // The ProdPicturePath and Prod columns must exist in the table; a missing one
                // throws and leaves it and every later field at its default.
                rk.ProdPicturePath = InvoiceItemsTable.Rows[RowIndex]["ProdPicturePath"].ToString();

                //Adding ProdComment,ProdCodeNr,ProdBarCodeNr to the resulted table
                rk.ProdComment = InvoiceItemsTable.Rows[RowIndex]["ProdComment"].ToString();
                rk.ProdCodeNr = InvoiceItemsTable.Rows[RowIndex]["ProdCodeNr"].ToString();
                rk.ProdBarCodeNr = InvoiceItemsTable.Rows[RowIndex]["ProdBarCodeNr"].ToString();
                  
            }
            catch (Exception er)
            {
                WelleNex.BusinessLayer.Common.PublicCode.WriteErrorLog(er.Message, ModulName, MethodeName);
            }
            
            return rk;
        }



    }
    
}
