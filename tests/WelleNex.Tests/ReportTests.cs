using System;
using System.IO;
using System.Linq;
using System.Text;
using combit.ListLabel18.Dom;
using WelleNex.BusinessLayer.DbUpgrade;
using WelleNex.BusinessLayer.LLDomApi;
using Xunit;

namespace WelleNex.Tests
{
    /// <summary>
    /// List &amp; Label: Migration 2012, Mahnungs-Ebene, Anzahlung, kleine Änderungen (LlJobs)
    /// </summary>
    public class ReportTests : IDisposable
    {
        private static readonly Encoding Latin1 = Encoding.GetEncoding("iso-8859-1");

        // Kleine Rechnung mit alten Variablennamen: Artikeltabelle, Fußzeile mit BruttoSumme, Logo, RTF-Objekt
        private const string Rechnung = @"[ProjectList]
ProjectDescription.Contents=Rechnung WelleNex 2010
[UsedIdentifiers]
Product=1
Quantity=1
ShowLogo=1
[SumVariable]
Name=@Übertrag
Contents=TotPrice
[ObjectDrawing]
Name=Logo
Condition=ShowLogo
Source.Mode=1
Source.FileInfo.FileName=logo.bmp
[ObjectText]
Name=Anschrift
[Paragraph]
Text=Company
[Paragraph]
Text=Receiver + "" "" + ReceiverTitel
Condition=not Empty(Receiver)
[ObjectText]
Name=Dokument-Nummer
[Paragraph]
Text=""Rechnung "" + Subject
[ObjectText]
Name=Mahntext
[Paragraph]
Text=ChargeDate + "": "" + ChargeAmount
[ObjectText]
Name=Fußzeile
[Paragraph]
Text=Bank
[ObjectRtf]
Name=Hinweis
Condition=ShowExpiryDate
Source.Text={\rtf1\ansi Zahlbar bis \'abvalExpiryDate\'bb, Kunde \'abClientNr\'bb}
[ObjectReportContainer]
Name=Artikelliste
[SubItemTable]
[TableLineHeader]
Name=Vortext
[TableFieldText]
Text=ShortText
Width=176000
[TableLineData]
Name=Position
Condition=Quantity<>0
[TableFieldText]
Text=Quantity + "" "" + Unit
[TableFieldText]
Text=Description
Width=80000
[TableFieldText]
Text=Cond(Val(Price)=0,"""",TotPrice)
Condition=SubCategory<>""SubCategory""
[TableLineFooter]
Name=Summe
[TableFieldText]
Text=""Summe "" + CurSymbol
[TableFieldText]
Text=BruttoSumme
[TableLineFooter]
Name=Zahlung
[TableFieldText]
Text=PayConditions
[TableLineFooter]
Name=Faellig
[TableFieldText]
Text=txtExpiryDate + valExpiryDate
[ObjectReportContainer]
Name=Zusatz
[SubItemTable]
[TableLineHeader]
[TableFieldRtf]
Text={\rtf1 \'abExtraTextCaption\'bb}
Condition=ExtraTextCaption<>""""
[TableLineData]
[TableFieldRtf]
Text={\rtf1 \'abExtraTextValue\'bb}
Condition=ExtraTextValue<>""""
";

        private readonly string dir = Path.Combine(Path.GetTempPath(), "ll_" + Guid.NewGuid().ToString("N"));
        private readonly string lst;

        public ReportTests()
        {
            Directory.CreateDirectory(dir);
            lst = Path.Combine(dir, "Rechnung.lst");
            File.WriteAllText(lst, Rechnung.Replace("\n", "\r\n"), Latin1);
        }

        public void Dispose() { Directory.Delete(dir, true); }

        private string Text() { return File.ReadAllText(lst, Latin1); }

        private static string[] FussZeilen(ProjectList p)
        {
            var tbl = ((ObjectReportContainer)p.Objects["Artikelliste"]).SubItems[0];
            return tbl.Lines.Footer.Select(z => z.Name).ToArray();
        }

        [Fact]
        public void MigrateTo2012_RenamesVariablesSetsMailParametersAndAddsSum()
        {
            ReportUpgrade.MigrateTo2012(lst);
            string t = Text();

            Assert.Contains("[UsedIdentifiers]\r\n[", t);
            Assert.Contains("MailSubject.Contents=\"Betreff\"\r\nMailTo.Contents=\"Kunde.Email\"", t);
            Assert.Contains("Name=@Kapitelsumme\r\nContents=Summe", t);
            Assert.DoesNotContain("Fußzeile", t);
            Assert.Contains("Text=Kunde.Firma\r\n", t);
            Assert.Contains("Text=Menge + \" \" + Einheit", t);
            Assert.Contains("[TableFieldRtf]\r\nName=Artikelbeschreibung\r\nText=«Artikelbeschreibung»", t);
            Assert.Contains("Source.Text={\\rtf1\\ansi Zahlbar bis \\'abFaelligkeitsDatum\\'bb, Kunde \\'abKunde.Nummer\\'bb}", t);
            Assert.Contains("Condition=ZeigeLogo", t);
            Assert.Contains("Cond(Val(Einzelpreis)=0,\"\", Fstr$(Summe,\"-##,###,##&.##\"))", t);
        }

        [Fact]
        public void AddReminderLayer_AddsLayerSubjectAndReminderTable()
        {
            ReportUpgrade.add_reminder_layer(lst);

            Assert.Contains("[Layer]\r\nLayerId=1\r\nName=Mahnung\r\nVisible=0\r\nCondition=DokumentTyp.Mahnung", Text());
            var p = LlJobs.GetLlProjectObject();
            p.Open(lst, LlDomFileMode.Open, LlDomAccessMode.ReadOnly, true);
            var betreff = (ObjectText)p.Objects["Mahnbetreff"];
            Assert.Equal(1, betreff.LayerId);
            Assert.Equal("Mahnung.Betreff", betreff.Paragraphs[0].Contents);
            var mahnung = (ObjectReportContainer)p.Objects["Mahnung"];
            Assert.Equal(1, mahnung.LayerId);
            Assert.Equal("DokumentTyp.Mahnung", mahnung.Condition);
            var lines = mahnung.SubItems[0].Lines;
            Assert.Equal(new[] { 2, 1, 8 }, new[] { lines.Header.Count, lines.Data.Count, lines.Footer.Count });
            Assert.Equal("not DokumentTyp.Mahnung", p.Objects["Artikelliste"].Condition);
            Assert.False(ReportUpgrade.create_reminder_table(p, 1));
        }

        [Fact]
        public void Anzahlung_InsertsThreeLinesAfterBruttoSumme()
        {
            new LLDomApi(lst).Anzahlung();

            var p = LlJobs.GetLlProjectObject();
            p.Open(lst, LlDomFileMode.Open, LlDomAccessMode.ReadOnly, true);
            Assert.Equal(new[] { "Summe", "AnzahlungTitel", "Anzahlung", "AnzahlungOffen", "Zahlung", "Faellig" }, FussZeilen(p));
            Assert.Contains("Name=Anzahlung\r\n[TableFieldText]\r\nText=AnzahlungText", Text());
        }

        [Fact]
        public void LlJobs_PictureRtfTextObjectsAndClearContents()
        {
            string bild = Path.Combine(dir, "logo.png");
            Assert.True(LlJobs.SetPicture(lst, bild));
            Assert.Equal(bild, LlJobs.GetPicturePath(lst, "Logo"));
            Assert.Contains("Source.Mode=0\r\nSource.FileInfo.FileName=" + bild, Text());

            Assert.True(LlJobs.setRtfObjectValue(lst, "Hinweis", "{\\rtf1 Neu \\'abKunde.Firma\\'bb}"));
            Assert.Equal("{\\rtf1 Neu \\'abKunde.Firma\\'bb}", LlJobs.getRtfObjectValue(lst, "Hinweis"));
            Assert.False(LlJobs.setRtfObjectValue(lst, "Logo", "x"));

            Assert.True(LlJobs.IsObjectAvailable(lst, "Hinweis", LlJobs.LLObjects.ObjectRtf));
            Assert.True(LlJobs.IsObjectAvailable(lst, "Logo", LlJobs.LLObjects.ObjectDrawing));
            Assert.False(LlJobs.IsObjectAvailable(lst, "Logo", LlJobs.LLObjects.ObjectRtf));

            Assert.True(LlJobs.ClearContents(lst, "Name=Hinweis", "Text=", "}"));
            Assert.Equal("", LlJobs.getRtfObjectValue(lst, "Hinweis"));
            Assert.Contains("Name=Fußzeile", Text());
        }

        [Fact]
        public void MigrateTo2012_NameInsideLongerName_LongerNameWins()
        {
            ReportUpgrade.MigrateTo2012(lst);
            string t = Text();

            Assert.Contains("Text=Kunde.Kontaktperson + \" \" + Kunde.Titel\r\n", t);
            Assert.Contains("Text=Mahnung.EingangsDatum + \": \" + Mahnung.EingangsBetrag\r\n", t);
            Assert.Contains("Condition=Unterkapitel<>", t);
        }

        [Fact]
        public void MigrateTo2012_Conditions()
        {
            ReportUpgrade.MigrateTo2012(lst);
            string t = Text();

            // Text in Anführungszeichen bleibt, Namen davor werden ersetzt
            Assert.Contains("Condition=Unterkapitel<>\"SubCategory\"", t);
            Assert.Contains("Condition=not Empty(Kunde.Kontaktperson)", t);
            // Bedingungen von RTF-Feldern außerhalb der Artikelliste
            Assert.Contains("Condition=ExtraTextTitel<>\"\"", t);
            Assert.Contains("Condition=ExtraText<>\"\"", t);
            // Fußzeile mit Fälligkeitsdatum nur auf der letzten Seite
            Assert.Contains("Name=Faellig\r\nCondition=LastPage() AND FaelligkeitsDatum<>\"\"", t);
        }

        [Fact]
        public void Anzahlung_SecondCallAddsNothing_MissingListThrows()
        {
            new LLDomApi(lst).Anzahlung();
            string erst = Text();
            new LLDomApi(lst).Anzahlung();
            Assert.Equal(erst, Text());

            File.WriteAllText(lst, "[ProjectList]\r\n", Latin1);
            var ex = Assert.Throws<Exception>(() => new LLDomApi(lst).Anzahlung());
            Assert.Equal("Das Objekt 'Artikelliste' wurde nicht gefunden", ex.Message);
        }
    }
}
