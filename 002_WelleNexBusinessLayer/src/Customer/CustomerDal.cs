using System.Data;
using WelleNex.BusinessLayer.Common;

namespace WelleNex.BusinessLayer.Customer
{
    /// <summary> Datenzugriff auf die Kunden (Tabelle Customers) </summary>
    public class CustomerDal : BaseManager
    {
        public CustomerDal(string dbPath) : base(dbPath) { }

        /// <summary> Liest einen Kunden; null, wenn es die ID nicht gibt </summary>
        public Customer GetCustomerByID(int id)
        {
            try
            {
                LowDA.OpenConnection();
                DataTable dt = LowDA.GetDataTable(string.Format("SELECT * FROM Customers WHERE ID={0}", id));
                if (dt.Rows.Count == 0) return null;

                DataRow row = dt.Rows[0];
                return new Customer
                {
                    ID = row["ID"].DBNullInt32(),
                    Nummer = row["Nummer"].DBNullStr(),
                    Salutation = row["Anrede"].DBNullStr(),
                    Company = row["Firma"].DBNullStr(),
                    Receiver = row["Kontaktperson"].DBNullStr(),
                    Address = row["Adresse"].DBNullStr(),
                    PostCode = row["Plz"].DBNullStr(),
                    City = row["Ort"].DBNullStr(),
                    Country = row["Land"].DBNullStr(),
                    UIDNr = row["UID"].DBNullStr(),
                    DeliveryAddress = row["LieferAdresse"].DBNullStr(),
                    SteuerNr = row["Steuernummer"].DBNullStr(),
                    Email = row["Email"].DBNullStr(),
                    Telefon = row["Telefon"].DBNullStr(),
                    Telefax = row["Fax"].DBNullStr(),
                    TelefonPrivat = row["TelefonPrivat"].DBNullStr(),
                    TelefonHandy = row["Mobil"].DBNullStr()
                };
            }
            finally
            {
                LowDA.CloseConnection();
            }
        }
    }
}
