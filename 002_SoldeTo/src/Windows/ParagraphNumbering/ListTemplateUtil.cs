using Microsoft.Office.Interop.Word;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace SoldeTo.Windows.ParagraphNumbering
{
    /// <summary>
    /// Helpers over the active document's list templates and their linked styles.
    /// How a numbering scheme meets Word: its list template is named after the scheme, and level n
    /// is linked to the paragraph style Name + "_L" + n (or RootStylePrefix + n when the scheme has
    /// one), with ",StyleAliasPrefix + n" as the style's alias when the scheme has an alias prefix.
    /// The continuation style of a level is the level style's name + " Cont".
    /// </summary>
    public static partial class ListTemplateUtil
    {
        private const string LEVEL_STYLE_INFIX = "_L";
        private const string CONTINUATION_STYLE_SUFFIX = " Cont";
        private const string ALTERNATIVE_CONTINUATION_STYLE_SUFFIX = "_Cont";
        private static readonly Regex LevelStyleRegex = new Regex(@"^(.+)_L([1-9])$");

        private static Document ActiveDocument => ThisAddIn.Instance.Application.ActiveDocument;

        public static string GetListTemplateName(ParagraphNumberingScheme paragraphNumberingScheme)
        {
            return paragraphNumberingScheme.Name;
        }

        /// <summary>The level style's name without its alias, e.g. "Gen_L2" or "H2".</summary>
        private static string GetParagraphStyleBaseName(ParagraphNumberingScheme scheme, int levelIndex)
        {
            return string.IsNullOrWhiteSpace(scheme.RootStylePrefix) ? $"{scheme.Name}{LEVEL_STYLE_INFIX}{levelIndex}" : $"{scheme.RootStylePrefix}{levelIndex}";
        }

        /// <summary>The full name of the style linked to a level, e.g. "Gen_L2" or "H2,h2".</summary>
        public static string GetParagraphStyleName(ParagraphNumberingScheme scheme, int levelIndex)
        {
            string name = GetParagraphStyleBaseName(scheme, levelIndex);
            return string.IsNullOrWhiteSpace(scheme.StyleAliasPrefix) ? name : $"{name},{scheme.StyleAliasPrefix}{levelIndex}";
        }

        public static string GetContinuationParagraphStyleName(ParagraphNumberingScheme scheme, int levelIndex, bool alternative = false)
        {
            return GetParagraphStyleBaseName(scheme, levelIndex) + (alternative ? ALTERNATIVE_CONTINUATION_STYLE_SUFFIX : CONTINUATION_STYLE_SUFFIX);
        }

        /// <summary>The continuation style of the level a linked style belongs to; null when the level has no linked style.</summary>
        public static string GetContinuationStyleNameFromLinkedStyleName(string linkedStyle, int levelIndex)
        {
            return string.IsNullOrEmpty(linkedStyle) ? null : StripAlias(linkedStyle) + CONTINUATION_STYLE_SUFFIX;
        }

        public static bool CheckIfStyleIsContinuationStyle(string styleName)
        {
            string name = StripAlias(styleName);
            return name.EndsWith(CONTINUATION_STYLE_SUFFIX) || name.EndsWith(ALTERNATIVE_CONTINUATION_STYLE_SUFFIX);
        }

        public static bool CheckIfStyleIsParagraphNumberingLevelStyle(string styleName)
        {
            return LevelStyleRegex.IsMatch(StripAlias(styleName));
        }

        /// <summary>This scheme's style for the level the given level style belongs to.</summary>
        public static string GetParagraphNumberingSchemeStyleToFollow(ParagraphNumberingScheme scheme, Style nextStyle)
        {
            return GetParagraphStyleName(scheme, GetLevelOfStyle(nextStyle.NameLocal));
        }

        /// <summary>This scheme's continuation style for the level the given continuation style belongs to.</summary>
        public static string GetParagraphNumberingSchemeContinuationContinuationStyleName(ParagraphNumberingScheme scheme, Style nextStyle)
        {
            return GetContinuationParagraphStyleName(scheme, GetLevelOfStyle(nextStyle.NameLocal));
        }

        /// <summary>The level number a level or continuation style name ends with: "Gen_L3 Cont" gives 3.</summary>
        private static int GetLevelOfStyle(string styleName)
        {
            string name = StripAlias(styleName);
            if (name.EndsWith(CONTINUATION_STYLE_SUFFIX))
                name = name.Substring(0, name.Length - CONTINUATION_STYLE_SUFFIX.Length);
            else if (name.EndsWith(ALTERNATIVE_CONTINUATION_STYLE_SUFFIX))
                name = name.Substring(0, name.Length - ALTERNATIVE_CONTINUATION_STYLE_SUFFIX.Length);
            return name.Length > 0 && char.IsDigit(name[name.Length - 1]) ? name[name.Length - 1] - '0' : 1;
        }

        private static string StripAlias(string styleName)
        {
            if (string.IsNullOrEmpty(styleName))
                return string.Empty;
            int comma = styleName.IndexOf(',');
            return (comma < 0 ? styleName : styleName.Substring(0, comma)).Trim();
        }

        /// <summary>"H1" gives "H"; a default level style ("Gen_L1") or no style gives null.</summary>
        public static string GetRootStyleNamePrefix(string linkedStyle)
        {
            string name = StripAlias(linkedStyle);
            if (name.Length == 0 || LevelStyleRegex.IsMatch(name))
                return null;
            string prefix = name.TrimEnd('0', '1', '2', '3', '4', '5', '6', '7', '8', '9');
            return prefix.Length == name.Length || prefix.Length == 0 ? null : prefix;
        }

        /// <summary>"Gen_L1,g1" gives "g"; a style without alias gives null.</summary>
        public static string GetStyleAliasPrefix(string linkedStyle)
        {
            int comma = linkedStyle?.IndexOf(',') ?? -1;
            if (comma < 0)
                return null;
            string alias = linkedStyle.Substring(comma + 1).Trim().TrimEnd('0', '1', '2', '3', '4', '5', '6', '7', '8', '9');
            return alias.Length == 0 ? null : alias;
        }

        /// <summary>A linked style name with the scheme's alias added when it lacks one.</summary>
        public static string EnsureFullParagraphStyleName(string linkedStyle, ParagraphNumberingScheme scheme)
        {
            if (string.IsNullOrEmpty(linkedStyle) || linkedStyle.Contains(",") || string.IsNullOrWhiteSpace(scheme.StyleAliasPrefix))
                return linkedStyle;
            return $"{linkedStyle},{scheme.StyleAliasPrefix}{GetLevelOfStyle(linkedStyle)}";
        }

        /// <summary>
        /// The scheme name a list template's first level gives: "Gen" for a level linked to
        /// "Gen_L1"; otherwise the template's own name.
        /// </summary>
        public static string GetListTemplateNameFormFirstLevel(ListTemplate listTemplate)
        {
            var match = LevelStyleRegex.Match(StripAlias(listTemplate.ListLevels[1]?.LinkedStyle));
            return match.Success ? match.Groups[1].Value : listTemplate.Name;
        }

        /// <summary>Names an unnamed template after its first level's style, or "List" and a number.</summary>
        public static void EnsureListTemplateHasName(ListTemplate listTemplate)
        {
            if (!string.IsNullOrEmpty(listTemplate.Name))
                return;

            string name = GetListTemplateNameFormFirstLevel(listTemplate);
            if (string.IsNullOrEmpty(name))
            {
                int number = 1;
                var names = new HashSet<string>(ActiveDocument.ListTemplates.Cast<ListTemplate>().Select(t => t.Name));
                while (names.Contains("List" + number))
                    number++;
                name = "List" + number;
            }
            listTemplate.Name = name;
        }

        public static Style GetParagraphStyleByName(string styleName, Document fromDocument = null)
        {
            if (string.IsNullOrEmpty(styleName))
                return null;
            foreach (Style style in (fromDocument ?? ActiveDocument).Styles)
            {
                if (style.NameLocal == styleName || StripAlias(style.NameLocal) == StripAlias(styleName))
                    return style;
            }
            return null;
        }

        /// <summary>The style the first level's style is based on; null when there is none.</summary>
        public static string GetBaseStyleNameFromListTemplateInDocument(ListTemplate listTemplate, Document document)
        {
            var levelStyle = GetParagraphStyleByName(listTemplate.ListLevels[1]?.LinkedStyle, document);
            return (levelStyle?.get_BaseStyle() as Style)?.NameLocal;
        }

        public static ListTemplate GetListTemplateByName(string listTemplateName)
        {
            return ActiveDocument.ListTemplates.Cast<ListTemplate>().FirstOrDefault(t => t.Name == listTemplateName);
        }

        public static List<List> GetAllListsInActiveDocument(Document document)
        {
            return (document ?? ActiveDocument).Lists.Cast<List>().ToList();
        }

        public static List GetFirstListUsingListTemplate(string listTemplateName, Document document = null)
        {
            return GetAllListsInActiveDocument(document).FirstOrDefault(list => list.Range.ListFormat.ListTemplate?.Name == listTemplateName);
        }

        /// <summary>Whether the paragraphs of that level in the list start on a new line after their number.</summary>
        public static bool IsListUsingNewLine(List list, int levelIndex)
        {
            foreach (Paragraph paragraph in list.ListParagraphs)
            {
                if (paragraph.Range.ListFormat.ListLevelNumber == levelIndex)
                    return paragraph.Range.Text.StartsWith(MsWordConstants.NEW_LINE_TRAILING_CHARACTER);
            }
            return false;
        }

        public static bool IsListTemplateUsedInSelection()
        {
            return ThisAddIn.Instance.Application.Selection.Range.ListFormat.ListTemplate != null;
        }

        public static string GetNameOfListTemplateUsedInSelection()
        {
            return ThisAddIn.Instance.Application.Selection.Range.ListFormat.ListTemplate?.Name;
        }

        /// <summary>
        /// Puts the selected paragraphs on a level of the named list: gives them the style linked
        /// to that level, or its continuation style. Nothing changes when the list, the level or
        /// the style is missing.
        /// </summary>
        public static void ChangeListLevelInSelection(int levelNumber, bool isContinuationParagraphStyle, string listTemplateName)
        {
            ListTemplate listTemplate = GetListTemplateByName(listTemplateName);
            if (listTemplate == null || levelNumber < 1 || levelNumber > listTemplate.ListLevels.Count)
                return;

            string linkedStyle = listTemplate.ListLevels[levelNumber].LinkedStyle;
            if (string.IsNullOrEmpty(linkedStyle))
                return;

            Style style = GetParagraphStyleByName(isContinuationParagraphStyle ? GetContinuationStyleNameFromLinkedStyleName(linkedStyle, levelNumber) : linkedStyle);
            if (style == null)
                return;

            object styleObject = style;
            foreach (Paragraph paragraph in ThisAddIn.Instance.Application.Selection.Range.Paragraphs)
                paragraph.set_Style(ref styleObject);
        }

        public static bool CheckIfStyleExistsInDocument(string styleName)
        {
            return GetParagraphStyleByName(styleName) != null;
        }

        /// <summary>
        /// Whether the active document has a style of that local name.
        /// </summary>
        public static bool CheckStyleExists(string styleName)
        {
            foreach (Style style in ThisAddIn.Instance.Application.ActiveDocument.Styles)
            {
                if (style.NameLocal == styleName) return true;
            }
            return false;
        }

        public static ParagraphNumberingLevel GetFirstLevelOfParagraphScheme(ParagraphNumberingScheme scheme)
        {
            return scheme.ParagraphNumberingLevels.FirstOrDefault(level => level.Index == 1) ?? scheme.ParagraphNumberingLevels.FirstOrDefault();
        }

        public static List<List> GetAllListsUsingListTemplate(string listTemplateName)
        {
            return GetAllListsInActiveDocument(null).Where(list => list.Range.ListFormat.ListTemplate?.Name == listTemplateName).ToList();
        }

        /// <summary>Whether a firm scheme of that name comes from the open firm list document.</summary>
        public static bool CheckIfNumberingSchemeIsInFirmListDocument(IEnumerable<object> firmSchemesOrCategories, string schemeName)
        {
            Document firmListDocument = ThisAddIn.FirmListDocument;
            return firmListDocument != null
                && FirmSchemeNames(firmSchemesOrCategories).Contains(schemeName)
                && firmListDocument.ListTemplates.Cast<ListTemplate>().Any(t => t.Name == schemeName);
        }

        private static IEnumerable<string> FirmSchemeNames(IEnumerable<object> schemesOrCategories)
        {
            foreach (object item in schemesOrCategories)
            {
                if (item is ParagraphNumberingScheme scheme)
                    yield return scheme.Name;
                else if (item is ParagraphNumberingSchemeCategory category)
                    foreach (string name in FirmSchemeNames(category.Items))
                        yield return name;
            }
        }

        /// <summary>
        /// A level whose number is followed by a new line gets Word's manual line break at the start
        /// of each of its paragraphs; other levels lose it.
        /// </summary>
        public static void AddRemoveNewLineCharacterIfExists(Model.Enums.TrailingCharacter trailingCharacter, List<List> connectedLists, string listTemplateName, ParagraphNumberingLevel level)
        {
            foreach (List list in connectedLists)
            {
                if (trailingCharacter == Model.Enums.TrailingCharacter.NEW_LINE)
                    AddNewLinePrefix(list, level.Index);
                else
                    RemoveNewLinePrefix(list, level.Index);
            }
        }

        public static void AddNewLinePrefix(List list, int levelIndex)
        {
            foreach (Paragraph paragraph in list.ListParagraphs)
            {
                if (paragraph.Range.ListFormat.ListLevelNumber == levelIndex && !paragraph.Range.Text.StartsWith(MsWordConstants.NEW_LINE_TRAILING_CHARACTER))
                    paragraph.Range.InsertBefore(MsWordConstants.NEW_LINE_TRAILING_CHARACTER);
            }
        }

        /// <summary>Takes the manual line break off the start of the list's paragraphs, of one level or of all.</summary>
        public static void RemoveNewLinePrefix(List list, int levelIndex = 0)
        {
            foreach (Paragraph paragraph in list.ListParagraphs)
            {
                Range range = paragraph.Range;
                if ((levelIndex == 0 || range.ListFormat.ListLevelNumber == levelIndex) && range.Text.StartsWith(MsWordConstants.NEW_LINE_TRAILING_CHARACTER))
                    range.Document.Range(range.Start, range.Start + 1).Delete();
            }
        }

        /// <summary>
        /// Deletes the styles linked to the scheme's levels and their continuation styles; their
        /// paragraphs go back to Word's Normal style and leave the list.
        /// </summary>
        public static void DeleteListTemplateAndLinkedStyles(ParagraphNumberingScheme scheme)
        {
            ListTemplate listTemplate = GetListTemplateByName(GetListTemplateName(scheme));
            if (listTemplate != null)
                DeleteListTemplateAndLinkedStyles(listTemplate);
        }

        public static void DeleteListTemplateAndLinkedStyles(ListTemplate listTemplate)
        {

            foreach (ListLevel listLevel in listTemplate.ListLevels)
            {
                if (string.IsNullOrEmpty(listLevel.LinkedStyle))
                    continue;
                GetParagraphStyleByName(GetContinuationStyleNameFromLinkedStyleName(listLevel.LinkedStyle, listLevel.Index))?.Delete();
                Style levelStyle = GetParagraphStyleByName(listLevel.LinkedStyle);
                listLevel.LinkedStyle = "";
                levelStyle?.Delete();
            }
        }

        /// <summary>
        /// The number of the paragraph, or, when it has none, of the nearest numbered paragraph
        /// among the lookBack paragraphs before it; an empty LevelNumber when none is numbered.
        /// </summary>
        public static ParagraphNumberAndRange GetSelectionParagraphNumberAndRange(Paragraph paragraph, int lookBack)
        {
            for (int i = 0; paragraph != null && i <= lookBack; i++)
            {
                string number = paragraph.Range.ListFormat?.ListString;
                if (!string.IsNullOrEmpty(number))
                {
                    return new ParagraphNumberAndRange { LevelNumber = number, Range = paragraph.Range };
                }
                paragraph = paragraph.Previous();
            }
            return new ParagraphNumberAndRange { LevelNumber = string.Empty };
        }
    }
}
