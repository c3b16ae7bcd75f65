using WelleNex.BusinessLayer.Documents;

namespace WelleNex.BusinessLayer.DokumentGutschrift
{
    /// <summary> Eine Gutschrift (Tabellen DokumentGutschrift und DokumentGutschriftProdukte), wie sie gedruckt wird </summary>
    public class DokumentGutschriftC : DokumentKopf<DokumentGutschriftProdukte>
    {
        public decimal SummeNetto { get; set; }
    }

    /// <summary> Eine Position (Tabelle DokumentGutschriftProdukte) </summary>
    public class DokumentGutschriftProdukte : DokumentPosition
    {
    }
}
