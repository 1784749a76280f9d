using System.Collections.Generic;
using System.IO;
using SoldeTo.Util;

namespace SoldeTo
{
    /// <summary>
    /// The ribbon's state: the custom style and symbol menus the firm's settings define, and which
    /// controls the settings hide.
    /// </summary>
    public partial class Ribbon
    {
        private const string CUSTOM_PARAGHRAPH_STYLE_BUTTONID_PREFIX = "LXCustomParagraphStyle";
        private const string CUSTOM_INDENT_STYLE_BUTTONID_PREFIX = "LXCustomIndentStyle";
        private const string CUSTOM_CHARACTER_STYLE_BUTTONID_PREFIX = "LXCustomCharacterStyle";
        private const string CUSTOM_SYMBOL_BUTTONID_PREFIX = "LXCustomSymbol";
        private const string SEPARATOR = "-";

        private List<ICustomStyle> customParagraphStylesList = new List<ICustomStyle>();
        private List<ICustomStyle> customIndentStylesList = new List<ICustomStyle>();
        private List<ICustomStyle> customCharacterStylesList = new List<ICustomStyle>();
        private List<ICustomStyle> customSymbolsMenuList = new List<ICustomStyle>();

        private Microsoft.Office.Core.IRibbonUI ribbonUI;

        /// <summary>
        /// The ribbon XML's onLoad callback: keeps the loaded ribbon to redraw it later.
        /// </summary>
        public void Ribbon_Load(Microsoft.Office.Core.IRibbonUI ribbonUI)
        {
            this.ribbonUI = ribbonUI;
        }

        /// <summary>
        /// Asks the host to call every callback again, e.g. after a matter was loaded.
        /// </summary>
        public void Invalidate()
        {
            ribbonUI?.Invalidate();
        }

        /// <summary>
        /// The ribbon XML, embedded as SoldeTo.Ribbon.xml.
        /// </summary>
        public string GetCustomUI(string ribbonID)
        {
            using (Stream stream = typeof(Ribbon).Assembly.GetManifestResourceStream("SoldeTo.Ribbon.xml"))
            {
                return stream == null ? null : new StreamReader(stream).ReadToEnd();
            }
        }

        private void PopulateParagraphOptions()
        {
            customParagraphStylesList = ReadStyleMenu("CustomParagraphStyles", "Styles", CUSTOM_PARAGHRAPH_STYLE_BUTTONID_PREFIX, false);
        }

        private void PopulateIndentOptions()
        {
            customIndentStylesList = ReadStyleMenu("CustomIndentStyles", "Styles", CUSTOM_INDENT_STYLE_BUTTONID_PREFIX, false);
        }

        private void PopulateCharacterOptions()
        {
            customCharacterStylesList = ReadStyleMenu("CustomCharacterStyles", "Styles", CUSTOM_CHARACTER_STYLE_BUTTONID_PREFIX, false);
        }

        /// <summary>
        /// Symbols are written "hex code=label"; an entry starting with "#" is a titled separator.
        /// </summary>
        private void PopulateMenuSymbols()
        {
            customSymbolsMenuList = ReadStyleMenu("SymbolsMenu", "Tools", CUSTOM_SYMBOL_BUTTONID_PREFIX, true);
        }

        /// <summary>
        /// A menu from a comma-separated setting of the document's language: "style name=label"
        /// (or just the style name) per button, "-" for a separator and, where the menu has them
        /// (the symbols menu), "#title" for a titled one. Button ids are the prefix and the entry's
        /// position.
        /// </summary>
        private static List<ICustomStyle> ReadStyleMenu(string key, string section, string buttonIdPrefix, bool withTitledSeparators)
        {
            var menu = new List<ICustomStyle>();
            string setting = SettingsManager.GetSetting(key, section, null, MultiLanguage.MLanguageUtil.ActiveDocumentLanguage);
            if (string.IsNullOrWhiteSpace(setting))
            {
                return menu;
            }
            string[] entries = SettingsManager.UnescapeCommaCharacter(setting.Split(','));
            for (int i = 0; i < entries.Length; i++)
            {
                string entry = entries[i].Trim();
                string buttonId = buttonIdPrefix + (i + 1);
                if (entry == SEPARATOR)
                {
                    menu.Add(new CustomStyleSeparator());
                }
                else if (withTitledSeparators && entry.StartsWith("#"))
                {
                    menu.Add(new CustomStyle(buttonId, null, entry.Substring(1).Trim()));
                }
                else if (entry.Length > 0)
                {
                    int equals = entry.IndexOf('=');
                    string styleName = equals < 0 ? entry : entry.Substring(0, equals).Trim();
                    string label = equals < 0 ? entry : entry.Substring(equals + 1).Trim();
                    menu.Add(new CustomStyle(buttonId, styleName, label));
                }
            }
            return menu;
        }

        /// <summary>
        /// False for controls the "HiddenRibbonControls" setting (General, comma-separated ids)
        /// names for the document's language.
        /// </summary>
        private bool GetVisible(string controlId)
        {
            string hidden = SettingsManager.GetSetting("HiddenRibbonControls", "General", null, MultiLanguage.MLanguageUtil.ActiveDocumentLanguage);
            if (string.IsNullOrWhiteSpace(hidden))
            {
                return true;
            }
            foreach (string id in hidden.Split(','))
            {
                if (id.Trim() == controlId)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
