/*
 * Declares a delegate taking a sender and INIFileEventArgs, returning nothing.
 */
using WelleNex.BusinessLayer.Common;

namespace WelleNex.BusinessLayer.IniSettings
{
    public delegate void INIFileChangedHandler(object sender, INIFileEventArgs e);
}
