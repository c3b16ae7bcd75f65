namespace WelleNex.BusinessLayer.Access.Classes
{
    /// <summary>
    /// Ein Mitarbeiter (Tabelle Employees)
    /// </summary>
    public class Employee
    {
        public int ID { get; set; }

        public string Nachname { get; set; }
    }
}
