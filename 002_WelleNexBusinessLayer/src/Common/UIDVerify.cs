/*
 * Checks a country code and VAT number against the European Commission VIES query page by
 * searching the returned HTML for the phrase "Yes, valid VAT number". A failed request yields an
 * empty page, which is reported as None rather than Wrong.
 */
using System;
using System.Linq;
using System.IO;
using System.Net;

namespace WelleNex.BusinessLayer.Common
{
    public static class UIDVerify
    {
        public enum Stat
        {
            Valid,
            Wrong,
            None
        }

        public static Stat VerifyUID(String state, String vat)
        {
            var result = Stat.None;

            var url = String.Format("http://ec.europa.eu/taxation_customs/vies/viesquer.do?iso={0}&vat={1}&ms={0}", state, vat);

            var pageSource = GET_PageSource(url);

            // Any non-empty page is either Valid or Wrong, so None remains only when the fetch
            // produced nothing.
            if (!String.IsNullOrEmpty(pageSource))
                result = pageSource.Contains("Yes, valid VAT number") ? Stat.Valid : Stat.Wrong;

            return result;
        }

        private static string GET_PageSource(string url)
        {
            Stream stream = null;
            StreamReader reader = null;
            try
            {
                WebRequest req = WebRequest.Create(url);

                WebResponse resp = req.GetResponse();
                stream = resp.GetResponseStream();

                reader = new StreamReader(stream);
                return reader.ReadToEnd();
            }
            catch
            {
                // Every request or read error becomes an empty string, which VerifyUID treats as
                // None.
                return "";
            }
            finally
            {
                if (reader != null)
                    reader.Close();

                if (stream != null)
                    stream.Close();
            }
        }
    }
}
