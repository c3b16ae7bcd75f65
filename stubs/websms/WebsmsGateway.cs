// Stand-in for the websms gateway (the HTTP service behind WebsmsToolkitCS): a small HTTP server
// on a local address that checks the account against its own account list and accepts or refuses
// (test) messages. Started by the tests on the address that the host's config names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace WebsmsToolkitCS.Gateway
{
    public class WebsmsGateway : IDisposable
    {
        private class Account
        {
            public string Password;
            public int Credit;
        }

        private readonly Dictionary<string, Account> _accounts = new Dictionary<string, Account>();
        private readonly HttpListener _listener = new HttpListener();

        /// <param name="url">address to listen on, e.g. http://127.0.0.1:47110/</param>
        /// <param name="accounts">"user:password:credit" (credit = SMS the account may still send)</param>
        public WebsmsGateway(string url, params string[] accounts)
        {
            foreach (string a in accounts)
            {
                string[] p = a.Split(':');
                _accounts[p[0]] = new Account { Password = p[1], Credit = int.Parse(p[2]) };
            }
            _listener.Prefixes.Add(url.EndsWith("/") ? url : url + "/");
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = _listener.GetContext(); }
                catch (Exception) { return; }
                int status;
                string answer = Answer(context.Request, out status);
                byte[] data = Encoding.UTF8.GetBytes(answer);
                context.Response.StatusCode = status;
                context.Response.OutputStream.Write(data, 0, data.Length);
                context.Response.Close();
            }
        }

        private string Answer(HttpListenerRequest request, out int status)
        {
            Account account = Authenticate(request.Headers["Authorization"]);
            status = 401;
            if (account == null) return "authentication failed";
            status = 200;
            string path = request.Url.AbsolutePath.TrimEnd('/');
            if (request.HttpMethod == "GET" && path.EndsWith("/account"))
                return "credit=" + account.Credit;
            status = 404;
            if (request.HttpMethod != "POST" || !path.EndsWith("/sms")) return "not found";

            string body;
            using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
                body = reader.ReadToEnd();
            // form "name=value&..." parsed here: System.Web would replace the host's configuration under Mono
            var form = body.Split('&').Select(f => f.Split(new[] { '=' }, 2)).Where(f => f.Length == 2)
                .ToDictionary(f => f[0], f => Uri.UnescapeDataString(f[1].Replace('+', ' ')));
            Func<string, string> field = name => form.ContainsKey(name) ? form[name] : "";
            string recipient = field("recipient"), text = field("text");
            status = 400;
            if (recipient.Length < 8 || recipient.Length > 15 || !recipient.All(char.IsDigit))
                return "invalid recipient";
            if (text.Length == 0) return "empty text";
            int parts = (text.Length + 159) / 160;
            status = 402;
            if (account.Credit < parts) return "not enough credit";
            if (field("test") != "true") account.Credit -= parts;
            status = 200;
            return "accepted, parts=" + parts;
        }

        private Account Authenticate(string header)
        {
            if (header == null || !header.StartsWith("Basic ")) return null;
            string[] userPassword = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6))).Split(new[] { ':' }, 2);
            Account account;
            if (userPassword.Length < 2 || !_accounts.TryGetValue(userPassword[0], out account)) return null;
            return account.Password == userPassword[1] ? account : null;
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
