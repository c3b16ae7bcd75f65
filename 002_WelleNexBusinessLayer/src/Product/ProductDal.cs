using WelleNex.BusinessLayer.Access.Code;
using System.Data;
using WelleNex.BusinessLayer.Common;

namespace WelleNex.BusinessLayer.Product
{
    public class ProductDal : OleDbDataAccess
    {
        private const string PRODUCTS_TABLE_NAME = "Products";

        public ProductDal(string db_path)
        {
            ConnString = string.Format(CONNECTION_STRING_TEMPLATE, db_path);
        }

        public Product GetProductByID(int id)
        {
            try
            {
                OpenConnection();
                DataTable table = GetDataTable(string.Format("select * from {0} where ID={1}", PRODUCTS_TABLE_NAME, id));
                if (table.Rows.Count == 0)
                    return null;
                DataRow row = table.Rows[0];
                return new Product
                {
                    ID = (int)row["ID"],
                    StockTot = row["StockTot"].DBNullDecimal(),
                    UseStock = row["UseStock"].DBNullBool() != 0
                };
            }
            finally
            {
                CloseConnection();
            }
        }

        public int UpdateProduct(Product product)
        {
            try
            {
                OpenConnection();
                string strsql = string.Format("UPDATE {0} SET [StockTot]={1},[UseStock]={2} WHERE [ID]={3}",
                                                PRODUCTS_TABLE_NAME,
                                                product.StockTot.CleanSql(),
                                                product.UseStock,
                                                product.ID);
                return ExecuteNonQuery(strsql);
            }
            finally
            {
                CloseConnection();
            }
        }
    }
}
