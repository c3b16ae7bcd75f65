using WelleNex.BusinessLayer.Access.Classes;

namespace WelleNex.BusinessLayer.Access.Dal
{
    /// <summary>
    /// Kassen des Kassenbuchs (Tabelle BuchhaltungKassenbuchKasse)
    /// </summary>
    public class KassenbuchKasseDal : BaseDal<KassenbuchKasse>
    {
        public KassenbuchKasseDal(string dbPath)
            : base(dbPath, "BuchhaltungKassenbuchKasse")
        {
        }
    }

    /// <summary>
    /// Buchungen des Kassenbuchs (Tabelle BuchhaltungKassenbuchEintrag)
    /// </summary>
    public class KassenbuchEintragDal : BaseDal<KassenbuchEintrag>
    {
        public KassenbuchEintragDal(string dbPath)
            : base(dbPath, "BuchhaltungKassenbuchEintrag")
        {
        }
    }
}
