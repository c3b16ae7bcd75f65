using System;

namespace WelleNex.BusinessLayer.IniSettings
{
    ///<summary>
    /// Event data of INIFileChangedHandler.
    ///</summary>
    public class INIFileEventArgs : EventArgs
    {
    }
}
