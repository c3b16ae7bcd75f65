namespace WelleNex.BusinessLayer.Documents
{
    /// <summary> Produktangaben einer Dokumentposition für den Druck (Bild, Barcode, Code, Kurzkommentar) </summary>
    public class ProductInfo
    {
        public string PicturePath { get; set; }

        public string BarCodeNr { get; set; }

        public string CodeNr { get; set; }

        public string ShortComment { get; set; }
    }
}
