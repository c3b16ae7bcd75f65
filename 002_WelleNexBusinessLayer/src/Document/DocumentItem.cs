using System;

namespace WelleNex.BusinessLayer.Document
{
    /// <summary> Eine Position eines Dokuments </summary>
    [Serializable]
    public class DocumentItem
    {
        public int ProductID { get; set; }

        public decimal Quantitiy { get; set; }
    }
}
