using System;
using System.Linq;
using WelleNex.BusinessLayer.Setting;
using WelleNex.BusinessLayer.StandardTexts;
using Xunit;
using Doc = WelleNex.BusinessLayer.StandardTexts.StandardTextsManager.Documents;
using Cat = WelleNex.BusinessLayer.StandardTexts.StandardTextsManager.Categorys;

namespace WelleNex.Tests
{
    public class StandardTextsTests : IDisposable
    {
        private readonly TestDatabase db = new TestDatabase();
        private readonly StandardTextsManager manager;

        public StandardTextsTests()
        {
            manager = new StandardTextsManager(db.MdbPath);
        }

        public void Dispose()
        {
            db.Dispose();
        }

        private StandardTexts Text(string category, string key, string val)
        {
            return manager.Insert(new StandardTexts { Category = category, Key = key, Val = val });
        }

        [Fact]
        public void Text_blocks_are_inserted_read_by_category_updated_and_deleted()
        {
            var b = Text("EndText", "B Gruß", "Mit freundlichen Grüßen");
            var a = Text("EndText", "A Dank", "Danke für's Vertrauen");
            Text("PayCondition", "14 Tage", "zahlbar in 14 Tagen");

            Assert.Equal(new[] { "A Dank", "B Gruß" }, manager.GetByCategory("EndText").Select(t => t.Key));
            Assert.Equal("Danke für's Vertrauen", manager.GetById(a.ID).Val);
            Assert.Equal("zahlbar in 14 Tagen", manager.GetText("PayCondition", 0, "sofort").Val);
            Assert.Equal(new[] { "Key", "sofort" }, new[] { manager.GetText("PayCondition", 1, "sofort").Key, manager.GetText("PayCondition", 1, "sofort").Val });
            Assert.Equal(3, manager.GetAll().Count);

            b.Val = "Beste Grüße";
            Assert.Equal(1, manager.Update(b));
            Assert.Equal("Beste Grüße", manager.GetById(b.ID).Val);
            manager.Delete(b.ID);
            Assert.Null(manager.GetById(b.ID));
        }

        [Fact]
        public void Default_text_of_a_document_is_read_by_the_settings()
        {
            var text = Text("PayCondition", "30 Tage", "zahlbar in 30 Tagen netto");
            Text("PayCondition", "sofort", "zahlbar sofort");

            manager.SaveDefaultText(Doc.DocumentRechnung, Cat.PayCondition, "30 Tage");

            Assert.True(manager.IsDefaultText(text));
            Assert.Equal("DocumentRechnung", manager.GetSettingsSection(text));
            Assert.Equal("zahlbar in 30 Tagen netto", new SettingManager(db.MdbPath).GetDefaultTextDokumentRechnungPayCondition());

            manager.DeleteDefaultText(Doc.DocumentRechnung, Cat.PayCondition, "30 Tage");
            Assert.False(manager.IsDefaultText(text));
            Assert.Equal("", new SettingManager(db.MdbPath).GetDefaultTextDokumentRechnungPayCondition());
        }

        [Fact]
        public void Default_text_moves_to_the_last_document_and_replaces_its_old_default()
        {
            var gruss = Text("EndText", "Gruß", "Mit freundlichen Grüßen");
            var dank = Text("EndText", "Dank", "Vielen Dank für Ihren Auftrag");

            manager.SaveDefaultText(Doc.DocumentAngebot, Cat.EndText, "Gruß");
            manager.SaveDefaultText(Doc.DocumentAuftragsbestätigung, Cat.EndText, "Dank");
            manager.SaveDefaultText(Doc.DocumentAuftragsbestätigung, Cat.EndText, "Gruß");

            Assert.Equal("DocumentAuftragsbestätigung", manager.GetSettingsSection(gruss));
            Assert.False(manager.IsDefaultText(dank));
            var settings = new SettingManager2(db.MdbPath);
            Assert.Equal("Mit freundlichen Grüßen", settings.GetDefaultTextDokumentAuftragEndText());
            Assert.Equal("", settings.GetDefaultTextDokumentAngebotEndText());
        }
    }
}
