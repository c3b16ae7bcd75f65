using WelleNex.BusinessLayer.Documents;

namespace WelleNex.BusinessLayer.DokumentLieferschein
{
    /// <summary> Ein Lieferschein (Tabellen DokumentLieferschein und DokumentLieferscheinProdukte), wie er gedruckt wird </summary>
    public class DokumentLieferscheinC : DokumentKopf<DokumentLieferscheinProdukte>
    {
    }

    /// <summary> Eine Position (Tabelle DokumentLieferscheinProdukte) </summary>
    public class DokumentLieferscheinProdukte : DokumentPosition
    {
        /// <summary> Positionssumme netto </summary>
        public decimal SummeNetto { get; set; }
    }
}
