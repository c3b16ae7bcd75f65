/*
 * SMS status enum of four outcomes numbered 0 to 3, ending with Ok.
 */
using System.Net.Mail;
using WebsmsToolkitCS;

namespace WelleNex.BusinessLayer.SMS
{
    public enum AnbieterStatus
    {
        KeinLoginVorhanden = 0,
        LoginFehlgeschlagen = 1,
        SendenFehlgeschlagen = 2,
        Ok = 3
    }
}
