// Stand-in for the websms client toolkit (WebsmsToolkitCS, not served): only what
// WelleNex.BusinessLayer.SMS.Anbieter.WebSms calls. Talks HTTP to the gateway at the given
// address (locally the stand-in gateway in WebsmsGateway.cs).
using System;
using System.IO;
using System.Net;
using System.Text;

namespace WebsmsToolkitCS
{
    /// <summary>The gateway refused the account (HTTP 401).</summary>
    public class AuthorizationFailedException : Exception
    {
        public AuthorizationFailedException(string message) : base(message) { }
    }

    /// <summary>The gateway refused the request (any other HTTP error status).</summary>
    public class ApiException : Exception
    {
        public int StatusCode { get; private set; }

        public ApiException(int statusCode, string message) : base(message)
        {
            StatusCode = statusCode;
        }
    }

    public class SmsClient
    {
        private readonly string _username;
        private readonly string _password;
        private readonly Uri _url;

        public SmsClient(string username, string password, string url)
        {
            _username = username;
            _password = password;
            _url = new Uri(url.EndsWith("/") ? url : url + "/");
        }

        /// <summary>Checks the account at the gateway; throws AuthorizationFailedException when refused.</summary>
        public void CheckAccount()
        {
            Request("GET", "account", null);
        }

        /// <summary>Sends a text message; with test = true the gateway checks it but does not deliver it.</summary>
        public void Send(string recipient, string text, bool test)
        {
            Request("POST", "sms", "recipient=" + Uri.EscapeDataString(recipient)
                + "&text=" + Uri.EscapeDataString(text) + "&test=" + (test ? "true" : "false"));
        }

        private string Request(string method, string path, string body)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(new Uri(_url, path));
            request.Method = method;
            request.Headers[HttpRequestHeader.Authorization] = "Basic "
                + Convert.ToBase64String(Encoding.UTF8.GetBytes(_username + ":" + _password));
            if (body != null)
            {
                byte[] data = Encoding.UTF8.GetBytes(body);
                request.ContentType = "application/x-www-form-urlencoded";
                using (Stream s = request.GetRequestStream())
                    s.Write(data, 0, data.Length);
            }
            try
            {
                using (WebResponse response = request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                    return reader.ReadToEnd();
            }
            catch (WebException ex)
            {
                HttpWebResponse response = ex.Response as HttpWebResponse;
                if (response == null) throw;
                string message;
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                    message = reader.ReadToEnd();
                if (response.StatusCode == HttpStatusCode.Unauthorized)
                    throw new AuthorizationFailedException(message);
                throw new ApiException((int)response.StatusCode, message);
            }
        }
    }
}
