using System;
using System.IO;
using System.Linq;
using WelleNex.JalreLia;
using WelleNex.JalreLia.Code;
using Xunit;

namespace WelleNex.Tests
{
    /// <summary>
    /// "Datenbank optimieren": Generic.OptimizeDatabase on a temporary installation (Database/main.mdb, no KingNotes),
    /// joined to the MainForm and a BackupManager as MainForm.CallTask does. Needs MONO_IOMAP=all (test.runsettings).
    /// </summary>
    [Collection("JalreLia")]
    public class OptimizeTests : IDisposable
    {
        private readonly TestDatabase db = new TestDatabase();
        private readonly string mainMdb;

        public OptimizeTests()
        {
            Directory.CreateDirectory(Path.Combine(db.Folder, "Database"));
            mainMdb = Path.Combine(db.Folder, "Database", "main.mdb");
        }

        public void Dispose()
        {
            db.Dispose();
        }

        /// <summary>Runs the optimization and returns the panel's header and text.</summary>
        private string[] Optimize()
        {
            string appPath = PublicConst.WELLENEX_APP_PATH;
            PublicConst.WELLENEX_APP_PATH = db.Folder;
            try
            {
                using (var form = new MainForm(""))
                {
                    Generic.BackupMan = new BackupManager();
                    Generic.mainForm = form;
                    Generic.OptimizeDatabase(false);
                    return new[] { form.lblProgressHeader.Text, form.lblProgressInfo.Text };
                }
            }
            finally
            {
                PublicConst.WELLENEX_APP_PATH = appPath;
            }
        }

        [Fact]
        public void Optimize_AfterDeletedRows_MainMdbIsSmallerWithRemainingRows()
        {
            string text = new string('x', 500);
            db.Execute(Enumerable.Range(0, 400).Select(i => "INSERT INTO StandardTexts ([Category], [Val]) VALUES ('S" + i + "', '" + text + "')").ToArray());
            db.Execute("DELETE FROM StandardTexts WHERE ID > 10");
            File.Move(db.MdbPath, mainMdb);
            long before = new FileInfo(mainMdb).Length;

            string[] panel = Optimize();

            Assert.Equal("Datenbankoptimierung durchgeführt", panel[0]);
            Assert.Equal("Folgende Datenbanken wurden optimiert:" + Environment.NewLine + Environment.NewLine + "-> WelleNex - Datenbank", panel[1]);
            Assert.True(new FileInfo(mainMdb).Length < before / 2, new FileInfo(mainMdb).Length + " / " + before);
            Assert.False(File.Exists(Path.Combine(db.Folder, "Database", "main_temp.mdb")));

            File.Move(mainMdb, db.MdbPath);
            var da = db.Open();
            try
            {
                Assert.Equal(10, (int)da.GetSingleResult("SELECT count(*) FROM StandardTexts"));
                Assert.Equal("S9", (string)da.GetSingleResult("SELECT [Category] FROM StandardTexts WHERE ID = 10"));
                Assert.Equal(500, ((string)da.GetSingleResult("SELECT [Val] FROM StandardTexts WHERE ID = 10")).Length);
            }
            finally
            {
                da.CloseConnection();
            }
        }

        [Fact]
        public void Optimize_CorruptMainMdb_IsReportedAndLeftAsItWas()
        {
            File.WriteAllText(mainMdb, "Dies ist keine Datenbank.");

            string[] panel = Optimize();

            Assert.Equal("Aktion nicht erfolgreich", panel[0]);
            Assert.Contains("main.mdb", panel[1]);
            Assert.DoesNotContain("optimiert", panel[1]);
            Assert.Equal("Dies ist keine Datenbank.", File.ReadAllText(mainMdb));
            Assert.False(File.Exists(Path.Combine(db.Folder, "Database", "main_temp.mdb")));
        }
    }
}
