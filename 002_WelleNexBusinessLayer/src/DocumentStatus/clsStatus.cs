
/*
 * Two enums for documents: DocumentFlag names the document kind, with None as -1 so Invoice is 0;
 * DocumentStatusFlag gives its status.
 */
namespace WelleNex.BusinessLayer.DocumentStatus
{
    public enum DocumentFlag
    {
        None = -1,

        Invoice = 0,
        Offer = 1,
        Contract = 2,
        CreditNote = 3,
        DeliveryNote = 4,
        Order = 5,
    }

    public enum DocumentStatusFlag
    {
        Nothing = 0,   // 0 = Nichts

        Done = 1,      // 1 = Unbezahlt
        Closed = 2,    // 2 = Bezahlt
        Open = 3       // 3 = Später fällig
    }
}
