using System;
using System.Configuration;
using System.Net;
using WebsmsToolkitCS;

namespace WelleNex.BusinessLayer.SMS.Anbieter
{
    /// <summary>
    /// SMS-Versand über websms. Die Adresse des Gateways steht in den appSettings des Programms (Schlüssel "WebsmsUrl").
    /// </summary>
    public class WebSms : SmsAnbieter
    {
        private const string TESTNUMMER = "4367600000000";

        private SmsClient _client;

        public override string Name
        {
            get { return "websms"; }
        }

        public override bool Login(string user, string password)
        {
            _client = new SmsClient(user, password, ConfigurationManager.AppSettings["WebsmsUrl"]);
            try
            {
                _client.CheckAccount();
            }
            catch (AuthorizationFailedException)
            {
                return false;
            }
            catch (WebException)
            {
                // Gateway nicht erreichbar: die Logindaten sind damit nicht widerlegt, Test() meldet die Verbindung
            }
            return true;
        }

        public override bool Test()
        {
            try
            {
                _client.Send(TESTNUMMER, "WelleNex Testnachricht", true);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
