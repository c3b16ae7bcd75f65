using System.ServiceModel;
using WelleNex.BusinessLayer.ECPServiceReference;

namespace WelleNex.BusinessLayer.Apps.KingReminderBUS.ECP
{
    #region ECPClient

    /// <summary>
    /// Zugriff auf den ECP-Inkassodienst; die Adresse steht in der Konfiguration des Programms
    /// (system.serviceModel/client, Vertrag ECPServiceReference.WsNewInkassoSoap).
    /// </summary>
    public class ECPClient
    {
        /// <summary>
        /// Fragt den Status des Akts beim ECP ab
        /// </summary>
        public InkassoAktStatusResponse GetStatus(int aktNummer)
        {
            var client = new WsNewInkassoSoapClient();
            try
            {
                GetAktStatusResponse response = client.GetAktStatus(new GetAktStatusRequest(aktNummer));
                client.Close();
                return InkassoAktStatusResponse.FromXml(response.GetAktStatusResult);
            }
            catch
            {
                client.Abort();
                throw;
            }
        }
    }

    #endregion
}
