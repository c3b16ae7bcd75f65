// Stand-in for the ECP debt-collection web service WsNewInkassoSoap (ASMX service at
// http://htb.ecp.or.at/v2/intranetx/WS/WsInkasso.asmx, SOAP 1.1) that ECPClient reaches through the WCF client
// WsNewInkassoSoapClient. A small SOAP server on 127.0.0.1 (the address comes from the endpoint in the host's config),
// with its own small list of collection cases (Akt number, status, date):
// GetAktStatus answers the status of a case as InkassoAktStatusResponse XML (an unknown number: Gefunden false),
// CreateNewAkt takes an InkassoAkt XML, adds it as a new case with status "Neu" and answers its number.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace Stubs.Ecp
{
    public sealed class EcpServer : IDisposable
    {
        private const string Ns = "http://htb.ecp.or.at/v2/intranetx/WS/WsInkasso.asmx";
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";

        // Case list: Akt number -> status and date of the status
        private readonly Dictionary<int, Tuple<string, DateTime>> cases = new Dictionary<int, Tuple<string, DateTime>>();
        private readonly HttpListener listener = new HttpListener();

        /// <param name="address">endpoint address, e.g. http://127.0.0.1:47911/v2/intranetx/WS/WsInkasso.asmx</param>
        public EcpServer(Uri address)
        {
            listener.Prefixes.Add(address.GetLeftPart(UriPartial.Authority) + "/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        /// <summary>Puts a case on the list.</summary>
        public void Add(int aktNummer, string status, DateTime datum)
        {
            lock (cases) cases[aktNummer] = Tuple.Create(status, datum);
        }

        private void Serve()
        {
            try
            {
                while (true)
                {
                    var context = listener.GetContext();
                    string reply;
                    int code = 200;
                    try
                    {
                        reply = Answer((context.Request.Headers["SOAPAction"] ?? "").Trim('"'), XDocument.Load(context.Request.InputStream));
                    }
                    catch (Exception ex)
                    {
                        code = 500;
                        reply = Envelope(new XElement(Soap + "Fault", new XElement("faultcode", "soap:Client"), new XElement("faultstring", ex.Message)));
                    }
                    var bytes = Encoding.UTF8.GetBytes(reply);
                    context.Response.StatusCode = code;
                    context.Response.ContentType = "text/xml; charset=utf-8";
                    context.Response.ContentLength64 = bytes.Length;
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
            }
            catch (HttpListenerException) { }
            catch (ObjectDisposedException) { }
            catch (InvalidOperationException) { }
        }

        private string Answer(string action, XDocument request)
        {
            XNamespace ns = Ns;
            XElement call = request.Root.Element(Soap + "Body").Elements().First();
            if (action != Ns + "/" + call.Name.LocalName || call.Name.Namespace != ns)
                throw new InvalidOperationException("Unknown operation " + action);

            if (call.Name.LocalName == "GetAktStatus")
            {
                int number = int.Parse(call.Element(ns + "aktNummer").Value, CultureInfo.InvariantCulture);
                Tuple<string, DateTime> found;
                lock (cases) cases.TryGetValue(number, out found);
                var status = new XElement("InkassoAktStatusResponse",
                    new XElement("AktNummer", number),
                    new XElement("Gefunden", found != null ? "true" : "false"),
                    new XElement("Status", found != null ? found.Item1 : ""));
                if (found != null)
                    status.Add(new XElement("StatusDatum", found.Item2.ToString("s", CultureInfo.InvariantCulture)));
                return Envelope(new XElement(ns + "GetAktStatusResponse", new XElement(ns + "GetAktStatusResult", status.ToString(SaveOptions.DisableFormatting))));
            }
            if (call.Name.LocalName == "CreateNewAkt")
            {
                XElement akt = XElement.Parse(call.Element(ns + "aktXml").Value);
                if (akt.Name.LocalName != "InkassoAkt" || akt.Element("RechnungNummer") == null)
                    throw new InvalidOperationException("No InkassoAkt");
                int number;
                lock (cases)
                {
                    number = cases.Count == 0 ? 1000 : cases.Keys.Max() + 1;
                    cases[number] = Tuple.Create("Neu", DateTime.Today);
                }
                return Envelope(new XElement(ns + "CreateNewAktResponse", new XElement(ns + "CreateNewAktResult", number)));
            }
            throw new InvalidOperationException("Unknown operation " + action);
        }

        private static string Envelope(XElement content)
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + new XElement(Soap + "Envelope",
                new XAttribute(XNamespace.Xmlns + "soap", Soap.NamespaceName), new XElement(Soap + "Body", content)).ToString(SaveOptions.DisableFormatting);
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
