using System;
using WelleNex.BusinessLayer.Common;
using WelleNex.BusinessLayer.Setting;
using WelleNex.BusinessLayer.StandardTexts;

namespace WelleNex.BusinessLayerExample
{
    /// <summary>
    /// How a WelleNex program uses the business layer: the database first, then the managers.
    /// Usage: mono BusinessLayerExample.exe &lt;folder&gt;/main.mdb
    /// </summary>
    internal static class Program
    {
        private static void Main(string[] args)
        {
            CommonCode.FullPathDataSource = args[0];

            // Settings: written with the SettingManager, read back through the settings cache
            var settings = new SettingManager(CommonCode.FullPathDataSource);
            settings.WriteValueToDatabase(new Setting("sms", "User", "Anna"));
            settings.WriteValueToDatabase(new Setting("sms", "Absender", "WelleNex"));
            Console.WriteLine("sms/User = " + CommonCode.SettingsCache.GetValue("sms", "User"));
            Console.WriteLine("sms/Absender = " + CommonCode.SettingsCache.GetValue("sms", "Absender"));

            // Standard text blocks: saved with the StandardTextsManager, listed by category
            var texts = new StandardTextsManager(CommonCode.FullPathDataSource);
            string category = StandardTextsManager.Categorys.PayCondition.ToString();
            texts.Insert(new StandardTexts { Category = category, Key = "Sofort", Val = "Zahlbar sofort ohne Abzug." });
            texts.Insert(new StandardTexts { Category = category, Key = "Skonto", Val = "14 Tage 2 % Skonto, 30 Tage netto." });
            foreach (StandardTexts text in texts.GetByCategory(category))
                Console.WriteLine(text.Category + " " + text.ID + " " + text.Key + ": " + text.Val);
        }
    }
}
