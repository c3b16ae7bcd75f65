/*
 * Builds the invoice, payment and outstanding-payment managers over a data source chosen by name.
 * The two-argument constructor picks data implementations by component name and then wraps each
 * one in its manager. GenericMan is not set by either constructor; it needs InitGenericManager or
 * the property setter. The parameterless constructor leaves all four managers null until they are
 * assigned.
 */
using WelleNex.BusinessLayer.Generic;

namespace WelleNex.BusinessLayer.Apps.KingPaymentsBUS.DataAccess
{
    public class DataController
    {
        //Variables for dataAccessComponent dependent stuff
        IInvoiceData InvoiceData;
        IOutstandingPaymentData OutstandingPaymentData;
        IPaymentData PaymentData;

        private InvoiceManager _InvoiceMan;
        private OutstandingPaymentManager _OutstandingPaymentMan;
        private PaymentManager _PaymentMan;
        private GenericManager _GenericMan;

        public DataController()
        {
        }

        public DataController(string dataAccessComponent, string dataSource)
        {
            SetAllRepository(dataAccessComponent, dataSource);

        }

        public InvoiceManager InvoiceMan
        {
            get { return _InvoiceMan; }
            set { _InvoiceMan = value; }
        }
        public PaymentManager PaymentMan
        {
            get { return _PaymentMan; }
            set { _PaymentMan = value; }
        }

        public GenericManager GenericMan
        {
            get { return _GenericMan; }
            set { _GenericMan = value; }
        }

        /// <summary>
        /// Uses the same Jet connection string format as the "Default" component, so it can be
        /// pointed at the same file.
        /// </summary>
        public void InitGenericManager(string dataSource)
        {
            _GenericMan = new GenericManager(GetDefaultConnectionString(dataSource));
        }

        public OutstandingPaymentManager OutstandingPaymentMan
        {
            get { return _OutstandingPaymentMan; }
            set { _OutstandingPaymentMan = value; }
        }

        private void SetAllRepository(string dataAccessComponent, string dataSource)
        {
            // Only "Default" is handled. For any other name the three data fields stay null, and
            // the managers below are still created with null arguments.
            switch (dataAccessComponent)
            {
                //JET implementation is default
                case "Default":
                    string mdbConnectionString = GetDefaultConnectionString(dataSource);
                    InvoiceData = new InvoiceDataDefaultImpl(mdbConnectionString);
                    PaymentData = new PaymentDataDefaultImpl(mdbConnectionString);
                    OutstandingPaymentData = new OutstandingPaymentDataDefaultImpl(mdbConnectionString);
                    break;
            }

            _InvoiceMan = new InvoiceManager(InvoiceData);
            _PaymentMan = new PaymentManager(PaymentData);
            _OutstandingPaymentMan = new OutstandingPaymentManager(OutstandingPaymentData);
           
        }
        /// <summary>
        /// Wraps a file path in a Jet 4.0 OLE DB connection string. For example "pay.mdb" becomes
        /// "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=pay.mdb;Persist Security Info=False".
        /// </summary>
        private string GetDefaultConnectionString(string MdbDataSource)
        {
            return string.Format(
                  "Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Persist Security Info=False",
                  MdbDataSource);
        }
    }

}
