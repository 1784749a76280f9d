/*
 * Every company read goes through GetSetting, which fetches the SettingDTO for a language with one
 * GetCompanySettings web call and keeps each successful answer in a static cache for the rest of
 * the process. The typed getters parse that string and fall back to their default when it is
 * missing or unparsable, and the General getters look in the local repository first. The remaining
 * helpers build on these reads: list settings are split on unescaped commas to fill combo boxes,
 * and missing Word styles are built from JSON definitions in the "Styles" section.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using Newtonsoft.Json;
using SoldeTo.Common;
using SoldeTo.Common.DTO;
using SoldeTo.Common.DTOs;
using SoldeTo.Common.OfflineMode;
using SoldeTo.Settings;

namespace SoldeTo.Util
{
    /// <summary>
    /// The firm's settings, grouped in sections, as the web API hands them out per document
    /// language (GetCompanySettings, cached offline), with the user's own "General" values from
    /// the local settings file taking precedence.
    /// </summary>
    public static class SettingsManager
    {
        private const string GENERAL_SECTION = "General";
        /// <summary>
        /// Holds one entry per language, with msoLanguageIDNone holding the language-neutral
        /// settings; entries are only ever added.
        /// </summary>
        private static readonly Dictionary<MsoLanguageID, SettingDTO> companySettings = new Dictionary<MsoLanguageID, SettingDTO>();
        private static readonly LocalSettingRepository localSettings = new LocalSettingRepository();

        private static SettingDTO GetCompanySettings(MsoLanguageID language)
        {
            if (!companySettings.TryGetValue(language, out SettingDTO settings))
            {
                // A specific language is sent as its numeric id, while msoLanguageIDNone sends
                // only the auth key.
                var parameters = new List<WSParameter> { new WSParameter("authKey", AdminPanelWebApi.GetAuthKey()) };
                if (language != MsoLanguageID.msoLanguageIDNone)
                {
                    parameters.Add(new WSParameter("languageId", ((int)language).ToString()));
                }
                var call = new WebserviceCall("GetCompanySettings", parameters);
                call.Execute(useApiResponse: true);
                var data = call.Response?.ContentAsApiResponseDTO?.Data;
                // A missing response or an answer without Data yields null settings here.
                settings = data == null ? null : JsonConvert.DeserializeObject<SettingDTO>(data.ToString());
                // A failed lookup is not kept, so the next read asks again.
                if (settings != null)
                {
                    companySettings[language] = settings;
                }
            }
            return settings;
        }

        /// <summary>
        /// The value of key in section for the language; a language without its own value falls back
        /// to the language-neutral settings, then to defaultValue. Without a section, the first
        /// section holding the key answers.
        /// </summary>
        public static string GetSetting(string key, string section, string defaultValue = null, MsoLanguageID language = MsoLanguageID.msoLanguageIDNone)
        {
            // A specific language takes two passes, for example German first and then the neutral
            // settings; msoLanguageIDNone takes only one.
            foreach (var lang in language == MsoLanguageID.msoLanguageIDNone ? new[] { language } : new[] { language, MsoLanguageID.msoLanguageIDNone })
            {
                // With a section name, the first section of that name (ignoring case) is taken
                // even if it lacks the key, and the search then moves to the next language.
                // Without a section name, the first section containing the key answers.
                var found = GetCompanySettings(lang)?.Sections?.FirstOrDefault(s => section == null ? s.KeyValues?.ContainsKey(key) == true : string.Equals(s.SectionName, section, StringComparison.OrdinalIgnoreCase));
                // A key stored with a null value counts as missing.
                if (found?.KeyValues != null && found.KeyValues.TryGetValue(key, out string value) && value != null)
                {
                    return value;
                }
            }
            return defaultValue;
        }

        /// <summary>
        /// Unlike the other typed getters, section defaults to null here, so all sections are
        /// searched.
        /// </summary>
        public static bool GetSettingAsBool(string key, string section = null, bool defaultValue = false, MsoLanguageID language = MsoLanguageID.msoLanguageIDNone)
        {
            // Null is passed so that a missing value and an unparsable one both end at
            // defaultValue.
            return ToBool(GetSetting(key, section, null, language), defaultValue);
        }

        public static int GetSettingAsInt(string key, string section, int defaultValue = 0, MsoLanguageID language = MsoLanguageID.msoLanguageIDNone)
        {
            return int.TryParse(GetSetting(key, section, null, language), out int value) ? value : defaultValue;
        }

        public static float GetSettingAsFloat(string key, string section, float defaultValue = 0, MsoLanguageID language = MsoLanguageID.msoLanguageIDNone)
        {
            // Parsed with the invariant culture, so "1.5" reads as 1.5 whatever the user's decimal
            // separator.
            return float.TryParse(GetSetting(key, section, null, language), NumberStyles.Float, CultureInfo.InvariantCulture, out float value) ? value : defaultValue;
        }

        public static string GetGeneralSetting(string key, string defaultValue = null)
        {
            // Only a missing or null local value falls through to the company's General section;
            // an empty local string is returned as is.
            return localSettings.Retrieve(key)?.Value ?? GetSetting(key, GENERAL_SECTION, defaultValue);
        }

        public static bool GetGeneralSettingAsBool(string key, bool defaultValue = false)
        {
            return ToBool(GetGeneralSetting(key), defaultValue);
        }

        public static int GetGeneralSettingAsInt(string key, int defaultValue = 0)
        {
            return int.TryParse(GetGeneralSetting(key), out int value) ? value : defaultValue;
        }

        public static int GetAutoAddDocIdOnSaveAsInt()
        {
            // The "DocumentManagement" value wins, and the "IManage" value serves only as its
            // default, though both are looked up on every call.
            return GetSettingAsInt("AutoAddDocIdOnSave", "DocumentManagement", GetSettingAsInt("AutoAddDocIdOnSave", "IManage", 0));
        }

        private static bool ToBool(string value, bool defaultValue)
        {
            // Accepts "true" or "False" in any case, then numbers: "0" gives false and "2" gives
            // true; anything else gives defaultValue.
            if (bool.TryParse(value, out bool result)) return result;
            if (int.TryParse(value, out int number)) return number != 0;
            return defaultValue;
        }

        /// <summary>
        /// Setting lists are comma separated, a comma inside an item written as "\,". After a plain
        /// Split(',') this joins each piece ending in a backslash with the next one again.
        /// </summary>
        public static string[] UnescapeCommaCharacter(string[] parts)
        {
            var result = new List<string>();
            string pending = null;
            foreach (string part in parts)
            {
                // Trace for a\,b,c: the parts "a\", "b" and "c" first set pending to "a", then add
                // "a,b", then add "c".
                string item = pending == null ? part : pending + "," + part;
                if (item.EndsWith("\\"))
                {
                    // The trailing backslash is dropped and the piece waits to be joined with the
                    // next part.
                    pending = item.Substring(0, item.Length - 1);
                }
                else
                {
                    result.Add(item);
                    pending = null;
                }
            }
            // A last part ending in a backslash is still kept, without its backslash.
            if (pending != null) result.Add(pending);
            return result.ToArray();
        }

        public static void PopulateComboboxWithDeliveryOptions(ComboBox comboBox)
        {
            PopulateCombobox(comboBox, "DeliveryOptions");
        }

        public static void PopulateComboboxWithHandlingOptions(ComboBox comboBox)
        {
            PopulateCombobox(comboBox, "HandlingOptions");
        }

        private static void PopulateCombobox(ComboBox comboBox, string key)
        {
            // Cleared first so that repeated calls do not add duplicates; a missing or blank
            // setting leaves the box empty.
            comboBox.Items.Clear();
            // Read from the "Letters" section in the active document's language, with the
            // language-neutral value as fallback.
            string setting = GetSetting(key, "Letters", null, MultiLanguage.MLanguageUtil.ActiveDocumentLanguage);
            if (!string.IsNullOrWhiteSpace(setting))
            {
                foreach (string option in UnescapeCommaCharacter(setting.Split(',')))
                {
                    // Trim drops spaces around each item, such as those written after a comma.
                    comboBox.Items.Add(option.Trim());
                }
            }
        }

        /// <summary>
        /// The active document's style of that name; when missing, it is made from the definition
        /// the "Styles" section holds for it (JSON of StylePropertiesDTO). Null when the document
        /// lacks the style and the settings define none, so the caller builds it itself.
        /// </summary>
        public static Style GetOrCreateDefaultStyle(string name, WdStyleType styleType, bool showStyleDefinition = false)
        {
            Document document = ThisAddIn.Instance.Application.ActiveDocument;
            // Names are compared with NameLocal exactly, case included.
            foreach (Style existing in document.Styles)
            {
                if (existing.NameLocal == name) return existing;
            }

            string definition = GetSetting(name, "Styles");
            if (string.IsNullOrWhiteSpace(definition)) return null;
            // A definition that is not valid JSON for StylePropertiesDTO makes this throw before
            // any style is added.
            var properties = JsonConvert.DeserializeObject<StylePropertiesDTO>(definition);

            Style style = document.Styles.Add(name, styleType);
            if (!string.IsNullOrWhiteSpace(properties.BaseStyle))
            {
                object baseStyle = properties.BaseStyle;
                style.set_BaseStyle(ref baseStyle);
            }
            var paragraph = properties.ParagraphFormat;
            // Only values present in the definition are applied; the numbers are Word's
            // enumeration values, cast directly.
            if (paragraph?.Alignment != null) style.ParagraphFormat.Alignment = (WdParagraphAlignment)paragraph.Alignment.Value;
            if (paragraph?.LineSpacingRule != null) style.ParagraphFormat.LineSpacingRule = (WdLineSpacing)paragraph.LineSpacingRule.Value;
            if (paragraph?.LineSpacing != null) style.ParagraphFormat.LineSpacing = paragraph.LineSpacing.Value;
            if (paragraph?.SpaceBefore != null) style.ParagraphFormat.SpaceBefore = paragraph.SpaceBefore.Value;
            if (paragraph?.SpaceAfter != null) style.ParagraphFormat.SpaceAfter = paragraph.SpaceAfter.Value;
            var font = properties.FontProperties;
            if (font?.Name != null) style.Font.Name = font.Name;
            if (font?.Size != null) style.Font.Size = font.Size.Value;
            // Word's interop uses -1 for true and 0 for false on these integer font properties.
            if (font?.Bold != null) style.Font.Bold = font.Bold.Value ? -1 : 0;
            if (font?.Italic != null) style.Font.Italic = font.Italic.Value ? -1 : 0;
            if (font?.Underline != null) style.Font.Underline = (WdUnderline)font.Underline.Value;
            if (font?.AllCaps != null) style.Font.AllCaps = font.AllCaps.Value ? -1 : 0;
            if (font?.SmallCaps != null) style.Font.SmallCaps = font.SmallCaps.Value ? -1 : 0;
            if (font?.Color != null) style.Font.Color = (WdColor)font.Color.Value;
            // When asked, the new style gets Priority 1, the lowest number, which Word sorts first
            // among recommended styles.
            if (showStyleDefinition)
            {
                style.Visibility = false;
                style.Priority = 1;
            }
            return style;
        }
    }
}
