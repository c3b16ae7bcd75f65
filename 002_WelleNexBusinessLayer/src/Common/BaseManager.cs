using System;
using WelleNex.BusinessLayer.Access.Code;

namespace WelleNex.BusinessLayer.Common
{
    /// <summary>
    /// Basisklasse aller Manager, die auf die Datenbank main.mdb zugreifen.
    /// Stellt den abgeleiteten Klassen den Datenzugriff (LowDA) zur Verfügung.
    /// </summary>
    public abstract class BaseManager
    {
        #region Variables

        /// <summary>
        /// Datenzugriff auf die Datenbank des Managers
        /// </summary>
        protected readonly OleDbDataAccess LowDA;

        #endregion Variables

        #region Constructor

        /// <summary>
        /// Legt den Datenzugriff auf die angegebene Datenbank an.
        /// </summary>
        /// <param name="dbPath">voller Pfad der main.mdb; null = CommonCode.FullPathDataSource</param>
        protected BaseManager(string dbPath)
        {
            LowDA = new OleDbDataAccess(String.Format(OleDbDataAccess.CONNECTION_STRING_TEMPLATE, dbPath ?? CommonCode.FullPathDataSource));
        }

        #endregion Constructor
    }
}
