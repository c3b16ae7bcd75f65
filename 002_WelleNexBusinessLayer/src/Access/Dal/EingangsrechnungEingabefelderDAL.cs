/*
 * Gives data access to EingangsrechnungEingabefelder records by passing the connection string and
 * the table name "EingangsrechnungEingabefelder" to BaseDal.
 */
using WelleNex.BusinessLayer.Access.Classes;

namespace WelleNex.BusinessLayer.Access.Dal
{
    public class EingangsrechnungEingabefelderDal : BaseDal<EingangsrechnungEingabefelder>
    {
        public EingangsrechnungEingabefelderDal(string connString)
            : base (connString,"EingangsrechnungEingabefelder")
        {
        }
    }
}
