// Stand-in for the EU VAT-number check VIES (http://ec.europa.eu/taxation_customs/vies/viesquer.do)
// that UIDVerify.VerifyUID queries. A small HTTP server on 127.0.0.1, reached as the HTTP proxy of the
// request (WebRequest.DefaultWebProxy), since the code names the real URL. It answers the query
// ?iso=<state>&vat=<number> from its own register of VAT numbers with the sentence of the VIES result page.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Stubs.Vies
{
    public sealed class ViesServer : IDisposable
    {
        // Register of valid VAT numbers: member state and number
        private readonly HashSet<string> register = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);

        public ViesServer(params string[] validNumbers)
        {
            foreach (var n in validNumbers)
                register.Add(n.Replace(" ", ""));
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        /// <summary>Address to use as the HTTP proxy, e.g. http://127.0.0.1:40123/</summary>
        public string Address
        {
            get { return "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/"; }
        }

        private void Serve()
        {
            try
            {
                while (true)
                {
                    using (var client = listener.AcceptTcpClient())
                    using (var stream = client.GetStream())
                    {
                        var reader = new StreamReader(stream, Encoding.ASCII);
                        var requestLine = reader.ReadLine() ?? "";
                        while (!String.IsNullOrEmpty(reader.ReadLine())) { }
                        var body = Answer(requestLine);
                        var status = body == null ? "404 Not Found" : "200 OK";
                        var bytes = Encoding.UTF8.GetBytes(body ?? "");
                        var head = "HTTP/1.1 " + status + "\r\nContent-Type: text/html; charset=utf-8\r\nContent-Length: "
                                   + bytes.Length + "\r\nConnection: close\r\n\r\n";
                        var h = Encoding.ASCII.GetBytes(head);
                        stream.Write(h, 0, h.Length);
                        stream.Write(bytes, 0, bytes.Length);
                    }
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
            catch (InvalidOperationException) { }
        }

        // "GET http://ec.europa.eu/taxation_customs/vies/viesquer.do?iso=AT&vat=U123&ms=AT HTTP/1.1"
        private string Answer(string requestLine)
        {
            var parts = requestLine.Split(' ');
            if (parts.Length < 2 || parts[0] != "GET")
                return null;
            var target = parts[1];
            var q = target.IndexOf('?');
            var path = q < 0 ? target : target.Substring(0, q);
            if (!path.EndsWith("/taxation_customs/vies/viesquer.do"))
                return null;

            var query = (q < 0 ? "" : target.Substring(q + 1)).Split('&')
                .Select(p => p.Split(new[] { '=' }, 2))
                .Where(p => p.Length == 2)
                .ToDictionary(p => p[0], p => Uri.UnescapeDataString(p[1]), StringComparer.OrdinalIgnoreCase);
            string iso, vat;
            query.TryGetValue("iso", out iso);
            query.TryGetValue("vat", out vat);
            var number = ((iso ?? "") + (vat ?? "")).Replace(" ", "");

            var result = vat != null && register.Contains(number)
                ? "Yes, valid VAT number"
                : "No, invalid VAT number";
            return "<html><body><h1>VIES VAT number validation</h1><p>Member State " + iso
                   + ", VAT number " + vat + ": " + result + "</p></body></html>";
        }

        public void Dispose()
        {
            listener.Stop();
        }
    }
}
