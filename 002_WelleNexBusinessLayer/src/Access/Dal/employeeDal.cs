using System.Data.OleDb;
using WelleNex.BusinessLayer.Access.Classes;

namespace WelleNex.BusinessLayer.Access.Dal
{
    public class EmployeeDal : BaseDal<Employee>
    {
        public EmployeeDal(string connString)
            : base(connString, "Employees")
        { }
    }
}
