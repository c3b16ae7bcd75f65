using System;
using System.IO;
using System.Net;
using Stubs.Vies;
using WelleNex.BusinessLayer.Common;
using WelleNex.BusinessLayer.Setting;
using Xunit;

namespace WelleNex.Tests
{
    /// <summary>Business layer core: settings, INI files, common helpers</summary>
    public class CoreTests
    {
        [Fact]
        public void UIDVerify_asks_the_VAT_check_through_the_proxy()
        {
            var oldProxy = WebRequest.DefaultWebProxy;
            try
            {
                using (var vies = new ViesServer("ATU12345678"))
                {
                    WebRequest.DefaultWebProxy = new WebProxy(vies.Address);
                    Assert.Equal(UIDVerify.Stat.Valid, UIDVerify.VerifyUID("AT", "U12345678"));
                    Assert.Equal(UIDVerify.Stat.Wrong, UIDVerify.VerifyUID("AT", "U99999999"));
                }
                // Prüfdienst nicht erreichbar
                var closed = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
                closed.Start();
                var port = ((IPEndPoint)closed.LocalEndpoint).Port;
                closed.Stop();
                WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port + "/");
                Assert.Equal(UIDVerify.Stat.None, UIDVerify.VerifyUID("AT", "U12345678"));
            }
            finally
            {
                WebRequest.DefaultWebProxy = oldProxy;
            }
        }

        [Fact]
        public void Start_numbers_count_up_and_down_keeping_their_width()
        {
            Assert.Equal("0010", SettingManager2.UpgradeNumberString("0009"));
            Assert.Equal("10", SettingManager2.UpgradeNumberString("9"));
            Assert.Equal("0009", SettingManager2.DowngradeNumberString("0010"));
            Assert.Equal("9", SettingManager2.DowngradeNumberString("10"));
            Assert.Equal("1", SettingManager2.DowngradeNumberString("1"));
            Assert.Equal("1", SettingManager2.UpgradeNumberString("A7"));
        }

        [Fact]
        public void Errors_go_to_the_log_file_in_the_log_folder()
        {
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            CommonCode.WELLENEX_LOGFILES_FOLDER = folder;
            Assert.Equal(0, Utility.GetFileSize(Path.Combine(folder, "fehlt.dat")));
            var log = File.ReadAllText(Path.Combine(folder, "log.txt"));
            Assert.Contains("fehlt.dat", log);
            Assert.Contains("WelleNex.BusinessLayer.Utility | GetFileSize", log);
            Directory.Delete(folder, true);
        }
    }
}
