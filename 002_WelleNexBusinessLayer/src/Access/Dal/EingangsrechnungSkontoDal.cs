using WelleNex.BusinessLayer.Access.Classes;


namespace WelleNex.BusinessLayer.Access.Dal
{
    /// <summary>
    /// Adatelérési réteg, amely az MS Access táblán keresztül adja meg a bejövő számlák skontóinak kezelését 
    /// </summary>
    public class EingangsrechnungSkontoDal : BaseDal<EingangsrechnungSkonto>
    {
        /// <summary>
        /// Konstruktor,
        /// felveheti a Connection string-et, illetve a használandó táblát
        /// </summary>
        /// <param name="connString"></param>
        public EingangsrechnungSkontoDal(string connString)
            : base(connString, "EingangsrechnungenSkonto") { }
    }
}
