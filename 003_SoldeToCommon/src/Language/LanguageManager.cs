/*
 * Supplies the UI language, its decimal separator and translated strings. The language is read
 * once from the "Language" registry value under ConfigSettings.VelvirenKeyFolder and cached in
 * currentLanguage. SetLanguage updates both the cache and the registry. Translations are
 * downloaded from AdminPanelWebApi by the static field initializer before the class is first used.
 * They are keyed first by the language's integer value and then by text id. GetTranslation falls
 * back to the caller's default, so a failed or null download still leaves usable text.
 */
using System.Collections.Generic;
using Microsoft.Win32;
using Newtonsoft.Json;

namespace SoldeTo.Common.Language
{
    public class LanguageManager
    {
        const string ENGLISH_DECIMAL_POINT = ".";

        /// <summary>
        /// Loaded once per process, so translations changed later are not seen until restart.
        /// </summary>
        private static Dictionary<int, Dictionary<int, string>> Translations = AdminPanelWebApi.DownLoadTranslations();

        public static LanguageEnum? currentLanguage;
        public static void SetLanguage(LanguageEnum language)
        {
            currentLanguage = language;
            Registry.SetValue(ConfigSettings.VelvirenKeyFolder, "Language", (int) language);
        }

        public static string GetDecimalPoint()
        {
            LanguageEnum language = GetLanguage();

            switch (language)
            {
                case LanguageEnum.English:
                    return ENGLISH_DECIMAL_POINT;
                case LanguageEnum.French:
                    return ",";
            }

            return ENGLISH_DECIMAL_POINT;
        }

        public static string TranslateNumber(string input)
        {
            // Replaces every "." in the text. Example: in French "1.5" becomes "1,5"; in English
            // it stays the same. Null input returns null.
            return input?.Replace(ENGLISH_DECIMAL_POINT, GetDecimalPoint());
        }

        public static LanguageEnum GetLanguage()
        {
            if (!currentLanguage.HasValue)
            {
                // Registry.GetValue returns English's value if the value is missing and null if
                // the key is missing. Casting null to int throws, and the catch then falls back to
                // English.
                object value = Registry.GetValue(ConfigSettings.VelvirenKeyFolder, "Language", (int)LanguageEnum.English);
                try
                {
                    currentLanguage = (LanguageEnum) (int) value;
                }
                catch
                {
                    currentLanguage = LanguageEnum.English;
                }
            }

            return currentLanguage.Value;
        }

        public static string GetTranslation(int id, string defaultValue = null)
        {
            if (Translations != null)
            {
                LanguageEnum language = GetLanguage();
                // Returns defaultValue if translations are missing, the language has no table, the
                // id is absent, or the stored text is blank or whitespace.
                if (Translations.TryGetValue((int)language, out Dictionary<int, string> List))
                {
                    if (List.TryGetValue(id, out string retValue) && !string.IsNullOrWhiteSpace(retValue))
                    {
                        return retValue;
                    }
                }
            }

            return defaultValue;
        }
    }
}
