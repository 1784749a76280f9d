using Microsoft.Office.Interop.Word;
using SoldeTo.Util;
using SoldeTo.Windows.RunInHeading;

namespace SoldeTo
{
    public abstract partial class RunInHeadingDefinition
    {
        /// <summary>
        /// Whether the firm makes run-in headings with style separators (setting
        /// RunInHeadingsUseStyleSeparators, section Styles) rather than TC fields; here, outside
        /// the window, so that the definitions run without it.
        /// </summary>
        internal static bool IsUsingStyleSeparators => SettingsManager.GetSettingAsBool("RunInHeadingsUseStyleSeparators", "Styles", false);

        /// <summary>
        /// A new definition for a style of the active document, of the kind in use: style
        /// separators, or TC fields whose font starts as the style's own, kept as the base style.
        /// </summary>
        internal static RunInHeadingDefinition CreateNewObject(string styleName)
        {
            if (IsUsingStyleSeparators)
                return StyleSeparatorRunInHeadingDefinition.CreateNewObject(styleName);

            object name = styleName;
            Font font = ThisAddIn.Instance.Application.ActiveDocument.Styles[name].Font;
            TCFieldRunInHeadingDefinition FromStyle() => new TCFieldRunInHeadingDefinition
            {
                StyleName = styleName,
                Font = font.Name,
                Size = (int)font.Size,
                Bold = font.Bold != 0,
                Italic = font.Italic != 0,
                Underline = font.Underline != WdUnderline.wdUnderlineNone,
                AllCaps = font.AllCaps != 0,
                SmallCaps = font.SmallCaps != 0,
                EndsWith = SettingsManager.GetSetting("RunInHeadingEndsWith", "Styles", ". "),
                OutlineLevel = GetOutlineLeveOFStyle(styleName)
            };
            var definition = FromStyle();
            definition.BaseStyle = FromStyle();
            definition.IsChanged = false;
            return definition;
        }
    }
}
