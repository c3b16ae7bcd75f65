using WelleNex.BusinessLayer.Access.Classes;

namespace WelleNex.BusinessLayer.Access.Dal
{
    /// <summary>
    /// Provisionen der Mitarbeiter (Tabelle TeamworkProvision)
    /// </summary>
    public class ProvisionDal : BaseDal<Provision>
    {
        public ProvisionDal(string dbPath)
            : base(dbPath, "TeamworkProvision")
        {
        }
    }
}
