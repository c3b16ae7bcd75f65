using System;
using System.IO;

namespace WelleNex.JalreLia.Code
{
    /// <summary>
    /// Prüft die Rechte des aktuellen Benutzers an einem Ordner
    /// </summary>
    public class UserDirectoryAccessRights
    {
        private readonly string _Path;

        public UserDirectoryAccessRights(string path)
        {
            _Path = path;
        }

        /// <summary>
        /// True, wenn der Benutzer im Ordner eine Datei anlegen kann
        /// </summary>
        public bool CanWrite
        {
            get
            {
                try
                {
                    string TestFile = Path.Combine(_Path, "JalreLia_" + Guid.NewGuid().ToString("N") + ".tmp");
                    using (new FileStream(TestFile, FileMode.CreateNew, FileAccess.Write, FileShare.None, 1, FileOptions.DeleteOnClose))
                    {
                    }
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }
    }
}
