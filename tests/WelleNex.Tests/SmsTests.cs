using System;
using System.Configuration;
using WebsmsToolkitCS.Gateway;
using WelleNex.BusinessLayer.Common;
using WelleNex.BusinessLayer.SMS;
using WelleNex.BusinessLayer.SMS.Anbieter;
using Xunit;

namespace WelleNex.Tests
{
    /// <summary>SMS providers through SmsManager; it binds its database once, so one fresh main.mdb for the class</summary>
    [Collection("CommonCode")]
    public class SmsTests : IClassFixture<TestDatabase>
    {
        public SmsTests(TestDatabase db)
        {
            CommonCode.FullPathDataSource = db.MdbPath;
        }

        /// <summary>The websms stand-in on the address of the WebsmsUrl setting: "kunde" may send, "leer" has no credit</summary>
        private static WebsmsGateway Gateway()
        {
            return new WebsmsGateway(ConfigurationManager.AppSettings["WebsmsUrl"], "kunde:geheim:5", "leer:geheim:0");
        }

        private static string Status(string user, string password)
        {
            SmsManager.SetUsernamePassword("websms", Tuple.Create(user, password));
            return SmsManager.GetHumanStatus(SmsManager.GetStatus("websms"));
        }

        [Fact]
        public void Provider_list_and_standard_provider()
        {
            Assert.Equal(new[] { "websms" }, SmsManager.GetAnbieterList());
            SmsManager.SetStandardAnbieterName("");
            Assert.Null(SmsManager.GetStandardInstance());
            SmsManager.SetStandardAnbieterName("websms");
            SmsManager.SetUsernamePassword("websms", Tuple.Create("kunde", "geheim"));
            Assert.Equal("websms", SmsManager.GetStandardAnbieterName());
            using (Gateway())
                Assert.IsType<WebSms>(SmsManager.GetStandardInstance());
        }

        [Fact]
        public void Credentials_are_kept_per_provider()
        {
            Assert.Equal(Tuple.Create("", ""), SmsManager.GetUsernamePassword("anderer"));
            SmsManager.SetUsernamePassword("anderer", Tuple.Create("anna", "alt"));
            SmsManager.SetUsernamePassword("anderer", Tuple.Create("anna", "neu"));
            Assert.Equal(Tuple.Create("anna", "neu"), SmsManager.GetUsernamePassword("anderer"));
        }

        [Fact]
        public void Status_gives_all_four_answers_against_the_gateway()
        {
            using (Gateway())
            {
                Assert.Equal("Keine Logindaten vorhanden", Status("kunde", ""));
                Assert.Equal("Ungültige Logindaten", Status("kunde", "falsch"));
                Assert.Null(SmsManager.GetInstance("websms"));
                Assert.Equal("Verbindung fehlgeschlagen", Status("leer", "geheim"));
                Assert.Equal("Alles Ok", Status("kunde", "geheim"));
                Assert.NotNull(SmsManager.GetInstance("websms"));
            }
            Assert.Equal(AnbieterStatus.SendenFehlgeschlagen, SmsManager.GetStatus("websms"));
        }

        [Fact]
        public void Numbers_are_cleaned_to_digits()
        {
            Assert.Equal("00436761234567", SmsManager.CleanNummer(" +43 (676) 123-45 67 "));
            Assert.Equal("06761234567", SmsManager.CleanNummer("0676/1234567"));
        }
    }
}
