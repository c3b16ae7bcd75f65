using System.IO;
using WelleNex.JalreLia.Code;
using Xunit;

namespace WelleNex.Tests
{
    [Collection("JalreLia")]
    public class JalreLiaTests
    {
        [Fact]
        public void DatabasePath_IsTheNetworksOnlyWhileTheNetworkIsInUse()
        {
            using (var db = new TestDatabase())
            {
                string appPath = PublicConst.WELLENEX_APP_PATH;
                PublicConst.WELLENEX_APP_PATH = db.Folder;
                try
                {
                    TestDatabase.WriteFile(db.Folder, "settings.ini", "[Network]\r\nInUse=0\r\nPath=/netz\r\n");
                    Assert.Equal(Path.Combine(db.Folder, "Database"), PublicCode.GetWelleNexDatabasePath());
                    Assert.False(PublicCode.NetworkInUse);

                    TestDatabase.WriteFile(db.Folder, "settings.ini", "[Network]\r\nInUse=1\r\nPath=/netz\r\n");
                    Assert.Equal(Path.Combine("/netz", "Database"), PublicCode.GetWelleNexDatabasePath());
                }
                finally
                {
                    PublicConst.WELLENEX_APP_PATH = appPath;
                    PublicCode.NetworkInUse = false;
                }
            }
        }

        [Fact]
        public void DefaultBackupFolder_IsInsertedThenUpdated_AndReadBack()
        {
            using (var db = new TestDatabase())
            {
                // the connection string as MainForm builds it
                string cs = string.Format(PublicConst.WELLENEX_DB_PROVIDER, db.MdbPath);
                Assert.Equal("", PublicCode.GetDefaultOrder("Backup", cs));

                // no row yet: UPDATE changes nothing, INSERT adds it
                Assert.True(PublicCode.WriteDefaultOrder("/daten/sicherung", "Backup", cs));
                Assert.Equal("/daten/sicherung", PublicCode.GetDefaultOrder("Backup", cs));

                // row exists: UPDATE, no second row (a quote is escaped)
                Assert.True(PublicCode.WriteDefaultOrder("/daten/Mayer's Sicherung", "Backup", cs));
                Assert.Equal("/daten/Mayer's Sicherung", PublicCode.GetDefaultOrder("Backup", cs));
                var da = db.Open();
                try
                {
                    Assert.Equal(1, (int)da.GetSingleResult("SELECT count(*) FROM Settings WHERE [Section] = 'Folder'"));
                }
                finally
                {
                    da.CloseConnection();
                }
            }
        }
    }
}
