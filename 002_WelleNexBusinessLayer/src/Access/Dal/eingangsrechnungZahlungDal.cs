using System.Data.OleDb;
using WelleNex.BusinessLayer.Access.Classes;

namespace WelleNex.BusinessLayer.Access.Dal
{
    public class EingangsrechnungZahlungDal : BaseDal<EingangsrechnungZahlung>
    {
        public EingangsrechnungZahlungDal(string connString)
            : base(connString, "EingangsrechnungenZahlungen")
        {}

    }
}
