/*
 * Calculates new stock levels when a document's items change. The constructor takes the document's
 * previous items, sums the quantity per product ID, keeps only products whose UseStock flag is
 * set, and caches those products with their quantities added back to StockTot. GetProductChanges
 * then takes the new item list, works on a deep copy of that cache and subtracts the new
 * quantities, loading products that were not in the old list. UpdateProducts writes the resulting
 * list to the database. For example, if product 7 had stock 10 and the old items held 2 and 3
 * units, the cache holds 15, and new items with 4 units give 11.
 */
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Runtime.Serialization;

using WelleNex.BusinessLayer.Document;
using WelleNex.BusinessLayer.Common;
using WelleNex.BusinessLayer.ExceptionHandler;


namespace WelleNex.BusinessLayer.Product
{
    /// <summary>
    /// StockManager
    /// </summary>
    public class StockManager
    {
        #region Member
        /// <summary>
        /// Produkte mit zurückgebuchtem Lagerbestand
        /// </summary>
        private readonly List<WelleNex.BusinessLayer.Product.Product> _productCache;
        #endregion

        #region Construktor
        /// <summary>
        /// StockManager
        /// </summary>
        /// <param name="documentItems"></param>
        public StockManager(List<DocumentItem> documentItems)
        {
            // The reverted cache is built once from the items as they were before the change, so
            // the object has to be created before the document items are edited.
            _productCache = RevertProductStock(documentItems);
        }
        #endregion

        #region Public Functions
        /// <summary>
        /// Production Änderungen holen
        /// </summary>
        /// <param name="documentItems"></param>
        /// <returns></returns>
        public List<Product> GetProductChanges(List<DocumentItem> documentItems)
        {
            // Quantities are summed per product and non-stock products are dropped first, so each
            // product is adjusted once.
            List<DocumentItem> distinctStockItems = GetDistinctStockItems(documentItems);

            List<WelleNex.BusinessLayer.Product.Product> products = null;

            // tiefe Kopie, weil .Clone = shallow copy
            using(MemoryStream mem = new MemoryStream())
            {
                DataContractSerializer serializer = new DataContractSerializer(typeof(List<WelleNex.BusinessLayer.Product.Product>));
                serializer.WriteObject(mem, _productCache);
                mem.Position = 0;
                // Because the cache itself is never modified, repeated calls with different item
                // lists all start from the same reverted stock.
                products = (serializer.ReadObject(mem) as List<WelleNex.BusinessLayer.Product.Product>);
            }

            #region Prüfen ob artnumber auch in der Document Liste vorhanden ist
            foreach (DocumentItem item in distinctStockItems)
            {
                Product product = null;

                // A product from the old list that is missing from the new list keeps its reverted
                // stock in the result, so its quantity is returned to stock when the result is
                // saved.
                if ((product = products.Find(x => x.ID == item.ProductID)) != null)
                    product.StockTot -= item.Quantitiy;
                else //falls nicht extra nochmal auslesen
                {
                    // This covers products added to the document; their current stock is loaded
                    // and only reduced, because there is nothing to revert.
                    ProductDal dal = new ProductDal(WelleNex.BusinessLayer.Common.CommonCode.FullPathDataSource);
                    Product revertProduct = dal.GetProductByID(item.ProductID);
                    revertProduct.StockTot -= item.Quantitiy;
                    products.Add(revertProduct);
                }
            }
            #endregion

            return products;
        }

        /// <summary>
        /// Updatet die Produkte in der datenbank
        /// </summary>
        /// <param name="products"></param>
        public void UpdateProducts(List<Product> products)
        {
            ProductDal dal = new ProductDal(WelleNex.BusinessLayer.Common.CommonCode.FullPathDataSource);

            // Each product is written with its own UpdateProduct call, in list order.
            foreach (Product p in products)
                dal.UpdateProduct(p);
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// DocumentItem Liste zu einer distinct Artikelliste machen und die Mengen aufsummieren
        /// </summary>
        /// <param name="documentItems"></param>
        /// <returns></returns>
        private List<DocumentItem> GetDistinctStockItems(List<DocumentItem> documentItems)
        {
            List<DocumentItem> distinctStockItems = new List<DocumentItem>();
           
            #region distinct
            // Items with a ProductID of 0 or below are not linked to a product and are left out
            // before grouping.
            IEnumerable<int> productIDs =
                documentItems.Where(i => i.ProductID > 0).Select(i => i.ProductID).Distinct();

            foreach (int id in productIDs)
            {
                DocumentItem distinctItem = new DocumentItem();
                List<DocumentItem> productItems = documentItems.Where(i => i.ProductID == id).ToList<DocumentItem>();
                // The first quantity starts the sum and the loop adds the rest. For example, rows
                // for ID 5 with 2, 1 and 4 give a single item with quantity 7.
                distinctItem.ProductID = id; distinctItem.Quantitiy = productItems[0].Quantitiy;

                for (int i = 1; i < productItems.Count; i++)
                    distinctItem.Quantitiy += productItems[i].Quantitiy;

                distinctStockItems.Add(distinctItem);
            }
            #endregion

            #region nach Stock Artikel nur filtern
            ProductDal dal = new ProductDal(WelleNex.BusinessLayer.Common.CommonCode.FullPathDataSource);
            // Each distinct product is loaded once here to read its UseStock flag, which adds one
            // database lookup per product ID.
            List<DocumentItem> stockItems =
                distinctStockItems.Where(i => dal.GetProductByID(i.ProductID).UseStock == true).ToList<DocumentItem>();
            #endregion


            return stockItems;
        }

        /// <summary>
        /// holt die Produkte der DocumentItems und revertiert die Stockmenge
        /// </summary>
        /// <param name="documentItems">List of Document Item</param>
        /// <returns>List of Product</returns>
        private List<Product> RevertProductStock(List<DocumentItem> documentItems)
        {
            // Applies the same summing and UseStock filter as GetProductChanges, so both sides of
            // the calculation cover the same kind of items.
            List<DocumentItem> distinct = GetDistinctStockItems(documentItems);

            ProductDal dal = new ProductDal(WelleNex.BusinessLayer.Common.CommonCode.FullPathDataSource);            
            List<Product> stockItems = new List<Product>();

            foreach (DocumentItem item in distinct)
            {
                Product p = dal.GetProductByID(item.ProductID);

                #region der aktuelle Stock wird einfach mit der zubuchenden Menge erhöht
                // Adding back the quantity the document had booked out gives the stock as it was
                // before that document.
                p.StockTot += item.Quantitiy;

                stockItems.Add(p);
                #endregion 
            }

            return stockItems;
        }

        #endregion
    }
}
