/*
 * Manages SMS providers (Anbieter) and their settings, which are kept through one shared
 * SettingManager in section "sms". Provider objects are created by reflection from the type list,
 * matched by Name, and logged in with credentials read from per-provider settings keys.
 * GetStandardInstance chains the stored standard name into GetInstance. GetStatus runs credential
 * check, login and Test in turn and maps the outcome to an AnbieterStatus, which GetHumanStatus
 * turns into German text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelleNex.BusinessLayer.Setting;
using WelleNex.BusinessLayer.Common;

namespace WelleNex.BusinessLayer.SMS
{
    using Setting = WelleNex.BusinessLayer.Setting.Setting;

    public static class SmsManager
    {
        /// <summary>
        /// Each type here must derive from SmsAnbieter and have a parameterless constructor,
        /// because GetAnbieterList and GetInstance create it with Activator.CreateInstance and then
        /// cast it.
        /// </summary>
        private static Type[] Anbieter = new Type[] { typeof(Anbieter.WebSms) };

        private static SettingManager _settingMan;

        /// <summary>
        /// The single SettingManager built here is used by every settings read and write in this
        /// class.
        /// </summary>
        static SmsManager()
        {
            _settingMan = new WelleNex.BusinessLayer.Setting.SettingManager(WelleNex.BusinessLayer.Common.CommonCode.FullPathDataSource);
        }



        /// <summary>
        /// A fresh instance of each type is created only to read its Name, so the list follows the
        /// order of the type array.
        /// </summary>
        public static string[] GetAnbieterList()
        {
            List<string> names = new List<string>();
            foreach (Type a in Anbieter)
            {
                SmsAnbieter anbieter = (SmsAnbieter)Activator.CreateInstance(a);
                names.Add(anbieter.Name);
            }
            return names.ToArray();
        }

        /// <summary>
        /// The first type whose Name equals name (case-sensitive ==) is logged in with the stored
        /// credentials; the result is null if no type matches or if Login returns false.
        /// </summary>
        public static SmsAnbieter GetInstance(string name)
        {
            foreach (Type a in Anbieter)
            {
                SmsAnbieter anbieter = (SmsAnbieter)Activator.CreateInstance(a);
                if (anbieter.Name == name)
                {
                    var creds = GetUsernamePassword(name);
                    if (!anbieter.Login(creds.Item1, creds.Item2)) return null;
                    return anbieter;
                }
            }
            return null;
        }

        public static SmsAnbieter GetStandardInstance()
        {
            string name = GetStandardAnbieterName();
            // An empty stored name means no standard provider is set, so no lookup is made.
            if (name == "") return null;
            return GetInstance(name);
        }

        public static string GetStandardAnbieterName()
        {
            Setting setting = new Setting("sms", "standardanbieter", "");
            setting = _settingMan.ReadValueFromDatabase(setting);
            return setting.Value;
        }

        public static void SetStandardAnbieterName(string name)
        {
            Setting setting = new Setting("sms", "standardanbieter", name);
            _settingMan.WriteValueToDatabase(setting);
        }

        /// <summary>
        /// GetInstance runs before the credential check and so already attempts a login even when a
        /// credential is empty. A null instance counts as a failed login, and Test is reached only
        /// after a successful second Login.
        /// </summary>
        public static AnbieterStatus GetStatus(string name)
        {
            Tuple<string, string> loginData = GetUsernamePassword(name);
            SmsAnbieter anbieter = GetInstance(name);
            if (string.IsNullOrEmpty(loginData.Item1) || string.IsNullOrEmpty(loginData.Item2))
            {
                return AnbieterStatus.KeinLoginVorhanden;
            }
            else
            {
                bool login = anbieter != null && anbieter.Login(loginData.Item1, loginData.Item2);
                if (!login) return AnbieterStatus.LoginFehlgeschlagen;
                else
                {
                    bool testResult = anbieter.Test();
                    if (!testResult) return AnbieterStatus.SendenFehlgeschlagen;
                    else return AnbieterStatus.Ok;
                }
            }
        }

        /// <summary>
        /// The keys are built from name; for example, name "X" reads "anbieter_X_username" and
        /// "anbieter_X_password" in section "sms".
        /// </summary>
        public static Tuple<string, string> GetUsernamePassword(string name)
        {


            Setting setting = new Setting("sms", "anbieter_" + name + "_username", "");
            setting = _settingMan.ReadValueFromDatabase(setting);
            string username = setting.Value;

            setting = new Setting("sms", "anbieter_" + name + "_password", "");
            setting = _settingMan.ReadValueFromDatabase(setting);
            string password = setting.Value;

            return Tuple.Create(username, password);
        }

        public static void SetUsernamePassword(string name, Tuple<string, string> creds)
        {
            Setting setting = new Setting("sms", "anbieter_" + name + "_username", creds.Item1);
            _settingMan.WriteValueToDatabase(setting);

            setting = new Setting("sms", "anbieter_" + name + "_password", creds.Item2);
            _settingMan.WriteValueToDatabase(setting);
        }

        /// <summary>
        /// Only the four listed statuses have text, and any other value throws
        /// NotImplementedException.
        /// </summary>
        public static string GetHumanStatus(AnbieterStatus status)
        {
            switch (status)
            {
                case AnbieterStatus.Ok:
                    return "Alles Ok";
                case AnbieterStatus.KeinLoginVorhanden:
                    return "Keine Logindaten vorhanden";
                case AnbieterStatus.LoginFehlgeschlagen:
                    return "Ungültige Logindaten";
                case AnbieterStatus.SendenFehlgeschlagen:
                    return "Verbindung fehlgeschlagen";
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Nummer in normierte Form bringen -> nur zahlen
        /// </summary>
        /// <param name="nummer">nummer im beliben format</param>
        public static string CleanNummer(string nummer)
        {
            // For example, " +43 (660) 123-45 " is trimmed, its "+" becomes "00", and the
            // non-digits are dropped, giving "004366012345". A null number throws here.
            nummer = nummer.Trim();
            if (nummer.StartsWith("+"))
                nummer = "00" + nummer.Substring(1);
            List<char> ret = new List<char>(nummer.Length);
            for (int i = 0; i < nummer.Length; i++)
            {
                // Only ASCII 0–9 are kept, so other Unicode digits are dropped along with the
                // separators.
                if (nummer[i] >= '0' && nummer[i] <= '9')
                    ret.Add(nummer[i]);
            }
            return new string(ret.ToArray());
        }
    }
}
