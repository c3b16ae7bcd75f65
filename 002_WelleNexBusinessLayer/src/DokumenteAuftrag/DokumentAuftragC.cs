using WelleNex.BusinessLayer.Documents;

namespace WelleNex.BusinessLayer.DokumenteAuftrag
{
    /// <summary> Eine Auftragsbestätigung (Tabellen DokumentAuftrag und DokumentAuftragProdukte), wie sie gedruckt wird </summary>
    public class DokumentAuftragC : DokumentKopf<DokumentAuftragProdukte>
    {
        public decimal SummeNetto { get; set; }
    }

    /// <summary> Eine Position (Tabelle DokumentAuftragProdukte) </summary>
    public class DokumentAuftragProdukte : DokumentPosition
    {
        /// <summary> Positionssumme netto </summary>
        public decimal SummeNetto { get; set; }
    }
}
