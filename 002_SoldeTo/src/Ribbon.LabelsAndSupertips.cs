/*
 * Supplies the display text for the add-in's Office ribbon controls. GetLabel returns a control's
 * caption and GetSupertip returns its longer hover description, both looked up by the control's
 * Id. Until ThisAddIn.Instance exists and has set startupCompleted, both methods return an empty
 * string. They return null for a null control or for an Id they do not recognise. Labels for
 * user-defined style buttons come first from the three custom style lists held by the partial
 * Ribbon class. Other text comes from LanguageManager by numeric key, and a few labels are built
 * from settings, Word's style names or the currently loaded data source matter.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Linq;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;

using System.Globalization;
using SoldeTo.Common.Language;
using SoldeTo.Util;
using DocumentFormat.OpenXml;
using System.Windows;
using Microsoft.Win32;
using DocumentFormat.OpenXml.Packaging;
using System.Drawing;
using DocumentFormat.OpenXml.Wordprocessing;
using SoldeTo.DataSource;
using LordeTro.RemoteConnector;
using System.Web;
using System.Xml.Serialization;
using SoldeTo.MultiLanguage;
using LordeTro.RemoteConnectorV2;

namespace SoldeTo
{
    public partial class Ribbon : IRibbonExtensibility
    {
        /// <summary>
        /// Ribbon callback that maps a control Id to its caption. Custom style buttons are matched
        /// by Id prefix before the fixed switch, so a generated button Id needs no case of its own.
        /// Anything still unmatched after the switch falls out to null at the end.
        /// </summary>
        public string GetLabel(IRibbonControl control)
        {
            // Startup guard. Until the add-in instance exists and startupCompleted is true, no
            // style list, setting or translation lookup runs, and every control gets an empty
            // caption instead.
            if (ThisAddIn.Instance == null || !ThisAddIn.Instance.startupCompleted)
            {
                return string.Empty;
            }

            // A null control skips every lookup and reaches the final return null.
            if (control != null)
            {
                // Paragraph style buttons: the prefix narrows the search to
                // customParagraphStylesList. Entries that are ICustomStyle but not CustomStyle are
                // passed over, since only CustomStyle is read for ButtonID and Label. The first
                // entry whose ButtonID equals the control Id wins, so a duplicated ButtonID shows
                // the earlier entry's label.
                if (control.Id.StartsWith(CUSTOM_PARAGHRAPH_STYLE_BUTTONID_PREFIX))
                {
                    foreach (ICustomStyle style in customParagraphStylesList)
                    {
                        // The `as CustomStyle` casts run only after the `is` test has succeeded,
                        // so they cannot yield null here.
                        if (style is CustomStyle && (style as CustomStyle).ButtonID == control.Id)
                        {
                            return (style as CustomStyle).Label;
                        }
                    }
                }

                // Same lookup against customIndentStylesList. If a prefixed Id finds no match in
                // its list, control moves on to the next prefix check and then into the switch.
                // There a generated Id normally has no case, so the result is null.
                if (control.Id.StartsWith(CUSTOM_INDENT_STYLE_BUTTONID_PREFIX))
                {
                    foreach (ICustomStyle style in customIndentStylesList)
                    {
                        if (style is CustomStyle && (style as CustomStyle).ButtonID == control.Id)
                        {
                            return (style as CustomStyle).Label;
                        }
                    }
                }

                // Character style buttons are resolved the same way from
                // customCharacterStylesList. An Id starting with more than one of the three
                // prefixes is searched in paragraph, then indent, then character order, and the
                // first match returns.
                if (control.Id.StartsWith(CUSTOM_CHARACTER_STYLE_BUTTONID_PREFIX))
                {
                    foreach (ICustomStyle style in customCharacterStylesList)
                    {
                        if (style is CustomStyle && (style as CustomStyle).ButtonID == control.Id)
                        {
                            return (style as CustomStyle).Label;
                        }
                    }
                }

                // Fixed controls. Each case calls LanguageManager.GetTranslation with a numeric
                // text key and the English wording written beside it. Several Ids share one key;
                // for example, AuthorsManagement and AuthorsManagementHomeGroup both use key 40.
                // Changing a key in one case therefore does not affect the others, but changing
                // the translation entry affects every control using that key.
                switch (control.Id)
                {
                    case "AuthorsManagement":
                        return LanguageManager.GetTranslation(40, "Manage");

                    case "AuthorsManagementHomeGroup":
                        return LanguageManager.GetTranslation(40, "Manage");

                    case "Create":
                        return LanguageManager.GetTranslation(39, "Create");

                    case "blankDocument":
                        return LanguageManager.GetTranslation(1, "Blank Document");

                    // LXNewDocsBS here and LXBlankDocsBS in the Home region both use key 35 with
                    // the same wording, so both buttons always show identical captions.
                    case "LXNewDocsBS":
                        return LanguageManager.GetTranslation(35, "WordLX Blank Document");

                    case "MultiPrintIB":
                        return LanguageManager.GetTranslation(32, "MultiPrint");

                    case "MultiPrintSettings":
                        return LanguageManager.GetTranslation(516, "Printer setup");

                    case "PrintCurrentPage":
                        // The keyboard shortcut shown in the caption is part of the translated
                        // string. It comes from the translation entry for key 818, not from any
                        // key binding this method checks.
                        return LanguageManager.GetTranslation(818, "Print Current Page (Ctrl+Shift+P)");

                    case "MultiPrintCentralizeSettings":
                        return LanguageManager.GetTranslation(808, "Push paper bin settings to company");

                    case "InsertClosingAgenda":
                        return LanguageManager.GetTranslation(20, "Closing Agenda");

                    case "RunInHeadings":
                        return LanguageManager.GetTranslation(14, "Run In Headings");

                    case "Addenda__btn":
                        return LanguageManager.GetTranslation(21, "Addenda");

                    case "AddendaMove":
                        return LanguageManager.GetTranslation(22, "Move Addenda");

                    case "AddendaDelete":
                        return LanguageManager.GetTranslation(23, "Delete Addenda");

                    case "AddendaXRef":
                        return LanguageManager.GetTranslation(24, "Addenda X-Ref");

                    case "AddendaRefreshFields":
                        return LanguageManager.GetTranslation(26, "Refresh Fields");

                    case "AddendaBookmarks":
                        return LanguageManager.GetTranslation(27, "Bookmarks");

                    case "AddendaOptions":
                        return LanguageManager.GetTranslation(28, "Options");

                    case "InsertPrompt":
                        return LanguageManager.GetTranslation(29, "Prompt");

                    case "HomeInsertPrompt":
                        return LanguageManager.GetTranslation(29, "Prompt");

                    case "TableOfContent":
                        return LanguageManager.GetTranslation(19, "Table of Contents");

                    case "sections":
                        return LanguageManager.GetTranslation(17, "Sections");

                    case "StyleTools":
                        return LanguageManager.GetTranslation(7, "Style Tools");

                    case "PasteUnformattedText":
                        return LanguageManager.GetTranslation(8, "Paste as Unformatted Text");

                    case "Toggle_Alignment":
                        return LanguageManager.GetTranslation(9, "Toggle Right-Aligned Tab Stop");

                    case "FormattingDialog":
                        return LanguageManager.GetTranslation(11, "Reveal Formatting");

                    case "DocumentFont":
                        return LanguageManager.GetTranslation(13, "Set Doc Font");

                    case "RemoveTrailingSectionBreak":
                        return LanguageManager.GetTranslation(18, "Remove Trailing Section Break");

                    case "AddendaParaXRef":
                        return LanguageManager.GetTranslation(25, "Para X Ref");

                    case "BtnContact":
                        return LanguageManager.GetTranslation(33, "Contact Velviren Support");

                    case "BtnToggleToolbar":
                        return LanguageManager.GetTranslation(4, "Toggle Toolbar");

                    case "BtnAdvancedParagraphNumberingOptions":
                        return LanguageManager.GetTranslation(5, "Advanced Options");

                    case "BtnAdjustParagraphNumbering":
                        return LanguageManager.GetTranslation(6, "Paragraph Numbering Options");

                    case "BtnParagraphNumbering":
                        return LanguageManager.GetTranslation(3, "Numbering");

                    case "StylesFormatting":
                        return LanguageManager.GetTranslation(2, "Styles and Format");

                    case "StyleDialog":
                        return LanguageManager.GetTranslation(10, "Styles");

                    // StyleDialog and StyleDialog2 are separate cases returning the same key 10;
                    // in GetSupertip they likewise share key 895.
                    case "StyleDialog2":
                        return LanguageManager.GetTranslation(10, "Styles");

                    case "Insert":
                        return LanguageManager.GetTranslation(16, "Insert");

                    case "InsertHomeGroup":
                        return LanguageManager.GetTranslation(16, "Insert");

                    // UpdateDate (key 31) and UpdateData further down (key 54) differ by one
                    // letter and are distinct controls with different captions and supertips.
                    case "UpdateDate":
                        return LanguageManager.GetTranslation(31, "Update Date");

                    // The Data Source caption is fixed at key 685, while its supertip in
                    // GetSupertip changes with the currently loaded matter.
                    case "DataSource":
                        return LanguageManager.GetTranslation(685, "Data Source");

                    case "Update":
                        return LanguageManager.GetTranslation(36, "Update");

                    case "Print":
                        return LanguageManager.GetTranslation(37, "Print");

                    case "AboutVelviren":
                        return LanguageManager.GetTranslation(38, "Help");

                    case "BtnLanguage":
                        return LanguageManager.GetTranslation(34, "Language Settings");

                    case "BtnInsertSequentialNumbering":
                        return LanguageManager.GetTranslation(1015, "Sequential Numbering");

                    #region Home Ribbon
                    // Stacked case labels give both Ids the same result: key 41 for the main and
                    // Home copies of this button. This differs from AuthorsManagement above, a
                    // different Id that uses key 40.
                    case "AuthorsManagement__btn":
                    case "HomeAuthorsManagement__btn":
                        return LanguageManager.GetTranslation(41, "Users");

                    case "LXBlankDocsBS":
                        return LanguageManager.GetTranslation(35, "WordLX Blank Document");

                    case "buttonTemplatesGroup":
                        return LanguageManager.GetTranslation(42, "Templates");

                    case "BtnTemplates":
                        return LanguageManager.GetTranslation(102, "Other Templates");

                    case "TemplateDesigner":
                        return LanguageManager.GetTranslation(49, "Design");

                    case "BtnAttachTemplate":
                        return LanguageManager.GetTranslation(562, "Attach");

                    case "LXMultiPrintTP":
                        return LanguageManager.GetTranslation(32, "MultiPrint");

                    case "GalleryParagraphOptions":
                        return LanguageManager.GetTranslation(57, "Paragraph");

                    case "GalleryIndentOptions":
                        return LanguageManager.GetTranslation(67, "Indent");

                    case "GalleryCharacterOptions":
                        return LanguageManager.GetTranslation(671, "Character");

                    case "GalleryStyleToolsOptions":
                        return LanguageManager.GetTranslation(7, "Style Tools");

                    case "GalleryLineSpacingOptions":
                        return LanguageManager.GetTranslation(76, "Line Spacing");

                    case "GalleryDocumentParts":
                        return LanguageManager.GetTranslation(82, "Document Parts");

                    case "GalleryDocumentInfo":
                        return LanguageManager.GetTranslation(91, "Document Info");

                    case "BtnInsertTable":
                        return LanguageManager.GetTranslation(84, "Table");

                    case "BtnLetterhead":
                        return LanguageManager.GetTranslation(83, "Letterhead");

                    case "BtnMakeSelectionParagraph":
                        return LanguageManager.GetTranslation(73, "Make Selection Paragraph");

                    case "BtnToggleBlockIndent":
                        return LanguageManager.GetTranslation(74, "Toggle Block Indent");

                    case "BtnKeepTogether":
                        return LanguageManager.GetTranslation(75, "Keep Together");

                    case "BtnQuotationMarks":
                        return LanguageManager.GetTranslation(81, "Quotation Marks");

                    case "BtnDocId":
                        return LanguageManager.GetTranslation(92, "Doc Id");

                    case "BtnLibrary":
                        return LanguageManager.GetTranslation(51, "Clause Library");

                    case "BtnClauseBuilder":
                        return LanguageManager.GetTranslation(53, "Clause Builder");

                    case "BtnDraftDateStamp":
                        return LanguageManager.GetTranslation(96, "Draft Date Stamp");

                    // The main and Home data fill buttons share key 52 here; in GetSupertip they
                    // are separate cases that both return key 847.
                    case "BtnDataFill":
                    case "HomeBtnDataFill":
                        return LanguageManager.GetTranslation(52, "Data Fill");

                    case "UpdateData":
                        return LanguageManager.GetTranslation(54, "Refresh Data");

                    case "BtnCopyDocument":
                        return LanguageManager.GetTranslation(86, "Copy Document");

                    case "BtnPasteDocument":
                        return LanguageManager.GetTranslation(87, "Paste Document");

                    case "BtnCreateDocumentFromSelection":
                        return LanguageManager.GetTranslation(88, "Create Document from Selection");

                    case "BtnHelpGuide":
                        return LanguageManager.GetTranslation(99, "Online Help Guide");

                    case "menuButtonLetterDocument":
                        return LanguageManager.GetTranslation(43, "Letter");

                    case "menuButtonMemoDocument":
                        return LanguageManager.GetTranslation(44, "Memo");

                    case "menuButtonFaxDocument":
                        return LanguageManager.GetTranslation(45, "Fax");

                    case "menuButtonEnvelopeDocument":
                        return LanguageManager.GetTranslation(46, "Envelope");

                    case "menuButtonLabelsDocument":
                        return LanguageManager.GetTranslation(47, "Labels");

                    case "BtnSigningLines":
                        return LanguageManager.GetTranslation(85, "Signing Line");

                    case "BtnInitialBlock":
                        return LanguageManager.GetTranslation(1039, "Initial Block");

                    case "BtnInsertCalendar":
                        return LanguageManager.GetTranslation(89, "Insert Calendar");

                    case "BtnCreateBasedOnCurrent":
                        return LanguageManager.GetTranslation(90, "Create Document Based on Current");

                    case "BtnWatermarks":
                        return LanguageManager.GetTranslation(93, "Watermarks");

                    case "BtnPageNumbering":
                        return LanguageManager.GetTranslation(94, "Page Numbering");

                    case "BtnHeaderFooterStamps":
                        return LanguageManager.GetTranslation(95, "Header / Footer Stamps");

                    case "BtnAbout":
                        return LanguageManager.GetTranslation(97, "About Word LX");

                    case "BtnDownloads":
                        return LanguageManager.GetTranslation(100, "Downloads");

                    case "BtnVideos":
                        return LanguageManager.GetTranslation(101, "Training Videos");

                    // The normal-paragraph caption is chosen in up to three steps. First comes the
                    // StandardParaStyleDisplayName setting from the Styles section, looked up for
                    // the active document's language. Any non-null value returned is used as the
                    // caption unchanged.
                    case "BtnNormalParagraph":
                        string standardstyledisplayname = SettingsManager.GetSetting("StandardParaStyleDisplayName", "Styles", null, MLanguageUtil.ActiveDocumentLanguage);
                        if (standardstyledisplayname != null)
                        {
                            return standardstyledisplayname;
                        }
                        else
                        {
                            // With no setting, the name from Utils.GetStandardStyleName is
                            // compared with Word's localized name for wdStyleNormal. Example: if
                            // the standard style is "Body Text" and the localized Normal name is
                            // "Normal", the names differ and the button reads "Body Text". If both
                            // read "Normal", the code goes on to the translated fallback below.
                            string standardstyle = Utils.GetStandardStyleName();
                            if (standardstyle != Utils.GetLocalizedStyleNameFromBuiltInStyle(WdBuiltinStyle.wdStyleNormal))
                            {
                                return standardstyle;
                            }
                        }
                        // Reached only when the setting is null and the standard style name equals
                        // Word's localized Normal style name.
                        return LanguageManager.GetTranslation(58, "Normal");

                    case "BtnPlainParagraph":
                        return LanguageManager.GetTranslation(59, "Plain");

                    // Composite captions join translated words with fixed text: key 60, then " 1
                    // ", then key 62, which gives "Heading 1 Centered" in English. The word order
                    // is fixed in code, so every language gets the words in this order.
                    case "BtnHeading1CenteredParagraph":
                        return LanguageManager.GetTranslation(60, "Heading") + " 1 " + LanguageManager.GetTranslation(62, "Centered");

                    case "BtnHeading1Paragraph":
                        return LanguageManager.GetTranslation(60, "Heading") + " 1";

                    case "BtnHeading2Paragraph":
                        return LanguageManager.GetTranslation(60, "Heading") + " 2";

                    case "BtnHeading3Paragraph":
                        return LanguageManager.GetTranslation(60, "Heading") + " 3";

                    case "BtnLeftAlignedParagraph":
                        return LanguageManager.GetTranslation(61, "Left Aligned");

                    case "BtnCenteredParagraph":
                        return LanguageManager.GetTranslation(62, "Centered");

                    case "BtnCenteredBoldParagraph":
                        return LanguageManager.GetTranslation(63, "Centered Bold");

                    case "BtnRightAlignedParagraph":
                        return LanguageManager.GetTranslation(64, "Right Aligned");

                    // The " [a]" suffix is appended as literal text and is not translated.
                    case "BtnReferenceAParagraph":
                        return LanguageManager.GetTranslation(65, "Reference") + " [a]";

                    case "BtnQuoteParagraph":
                        return LanguageManager.GetTranslation(66, "Quote");

                    // Works like BtnNormalParagraph but with one fallback only: the
                    // StandardIndentStyleDisplayName setting if it is non-null, otherwise
                    // translated key 68. No comparison with Word's style names is made here.
                    case "BtnNoIndent":
                        string standardindentdisplayname = SettingsManager.GetSetting("StandardIndentStyleDisplayName", "Styles", null, MLanguageUtil.ActiveDocumentLanguage);
                        if (standardindentdisplayname != null)
                        {
                            return standardindentdisplayname;
                        }
                        return LanguageManager.GetTranslation(68, "No Indent");

                    // Only the fractional suffixes (" 0.5", " 1.5") pass through
                    // LanguageManager.TranslateNumber. Whole-number suffixes such as " 1" and " 2"
                    // are concatenated as literal text. The leading space is part of the string
                    // passed to TranslateNumber.
                    case "BtnFirstLineIndentDot5":
                        return LanguageManager.GetTranslation(69, "First Line Indent") + LanguageManager.TranslateNumber(" 0.5");

                    case "BtnFirstLineIndent1":
                        return LanguageManager.GetTranslation(69, "First Line Indent") + " 1";

                    case "BtnHangingIndentDot5":
                        return LanguageManager.GetTranslation(70, "Hanging Indent") + " 1";

                    case "BtnIndentDot5":
                        return LanguageManager.GetTranslation(67, "Indent") + LanguageManager.TranslateNumber(" 0.5");

                    case "BtnIndent1":
                        return LanguageManager.GetTranslation(67, "Indent") + " 1";

                    case "BtnIndent1dot5":
                        return LanguageManager.GetTranslation(67, "Indent") + LanguageManager.TranslateNumber(" 1.5");

                    case "BtnIndent2":
                        return LanguageManager.GetTranslation(67, "Indent") + " 2";

                    case "BtnDoubleIndentDot5":
                        return LanguageManager.GetTranslation(71, "Double Indent") + LanguageManager.TranslateNumber(" 0.5");

                    case "BtnDoubleIndent1":
                        return LanguageManager.GetTranslation(71, "Double Indent") + " 1";

                    case "BtnDoubleIndent1dot5":
                        return LanguageManager.GetTranslation(71, "Double Indent") + LanguageManager.TranslateNumber(" 1.5");

                    case "BtnDoubleIndent2":
                        return LanguageManager.GetTranslation(71, "Double Indent") + " 2";

                    // The assembly group Id and its Home-tab counterpart share key 50 through
                    // stacked case labels.
                    case "GroupDocumentAssembly":
                    case "DocumentAssemblyHomeGroup":
                        return LanguageManager.GetTranslation(50, "Assemble");

                    case "GroupStyleAndFormatting":
                        return LanguageManager.GetTranslation(56, "Style and Format");

                    case "BtnSingleSpacing":
                        return LanguageManager.GetTranslation(77, "Single Spacing");

                    // Key 985 carries the whole "1.5 Spacing" text, so here the number is part of
                    // the translation and does not go through TranslateNumber as the indent
                    // captions do.
                    case "Btn1dot5Spacing":
                        return LanguageManager.GetTranslation(985, "1.5 Spacing");

                    case "BtnDoubleSpacing":
                        return LanguageManager.GetTranslation(79, "Double Spacing");

                    case "BtnInsertContacts":
                        return LanguageManager.GetTranslation(771, "Contacts");

                    case "BtnAddRecipient":
                        return LanguageManager.GetTranslation(772, "Add Recipient");

                    case "InsertEntity":
                        return LanguageManager.GetTranslation(816, "Insert Entity");

                    // Both row-expansion Ids share key 826 here. GetSupertip has a case only for
                    // ExpandRowBtn, so HomeExpandRowBtn gets null as its supertip.
                    case "ExpandRowBtn":
                    case "HomeExpandRowBtn":
                        return LanguageManager.GetTranslation(826, "Expand row");

                    // Same pairing for the third-party button. GetSupertip handles only
                    // AddThirdPartyBtn, so HomeAddThirdPartyBtn gets no supertip text.
                    case "AddThirdPartyBtn":
                    case "HomeAddThirdPartyBtn":
                        return LanguageManager.GetTranslation(827, "Add Third Party");

                    // Returned as fixed English text with no LanguageManager call, so this caption
                    // is the same in every interface language.
                    case "BtnExtractNumberingSchemes":
                        return "Extract Numbering Schemes";

                    case "MenuSymbols":
                        return LanguageManager.GetTranslation(1075, "Symbol");

                    case "BtnFinalizeDocument":
                        return LanguageManager.GetTranslation(1093, "Finalize Document");

                    #endregion
                }
            }

            // Null results from a null control, from a prefixed Id with no matching custom style,
            // or from any Id without a case above.
            return null;
        }

        /// <summary>
        /// Ribbon callback for a control's hover description. Unlike GetLabel it does no custom
        /// style lookup, so generated style buttons always get null here. Most cases pass only a
        /// numeric key to GetTranslation, without English wording beside it.
        /// </summary>
        public string GetSupertip(IRibbonControl control)
        {
            // Same startup guard as GetLabel: an empty string is returned until the add-in
            // instance exists and reports startup complete.
            if (ThisAddIn.Instance == null || !ThisAddIn.Instance.startupCompleted)
            {
                return string.Empty;
            }

            if (control != null)
            {
                // Supertip keys are separate from label keys; for example, blankDocument uses key
                // 1 for its caption and 839 for its supertip. Home-tab copies are written as their
                // own case blocks that repeat the main Id's key, as with InsertPrompt and
                // HomeInsertPrompt both returning 861.
                switch (control.Id)
                {
                    case "AuthorsManagement__btn":
                        return LanguageManager.GetTranslation(907);

                    case "HomeAuthorsManagement__btn":
                        return LanguageManager.GetTranslation(907);

                    case "ExpandRowBtn":
                        return LanguageManager.GetTranslation(856);

                    case "AddThirdPartyBtn":
                        return LanguageManager.GetTranslation(835);

                    case "blankDocument":
                        return LanguageManager.GetTranslation(839);

                    case "buttonTemplatesGroup":
                        return LanguageManager.GetTranslation(899);

                    case "BtnAttachTemplate":
                        return LanguageManager.GetTranslation(838);

                    case "TemplateDesigner":
                        return LanguageManager.GetTranslation(850);

                    case "BtnLibrary":
                        return LanguageManager.GetTranslation(842);

                    case "BtnDataFill":
                        return LanguageManager.GetTranslation(847);

                    case "HomeBtnDataFill":
                        return LanguageManager.GetTranslation(847);

                    case "BtnClauseBuilder":
                        return LanguageManager.GetTranslation(841);

                    // The only supertip built from live state. With no matter loaded
                    // (DataSourceManager.LoadedMatter is null), key 910 is shown. Otherwise the
                    // text is the translated "Current Matter" prefix, a colon and space, and the
                    // matter's Name; a matter named "Lease 42" yields "Current Matter: Lease 42"
                    // in English. The text reflects LoadedMatter at the moment this method is
                    // called.
                    case "DataSource":
                        if (DataSourceManager.LoadedMatter == null)
                        {
                            return LanguageManager.GetTranslation(910);
                        }
                        return LanguageManager.GetTranslation(911, "Current Matter") + ": " + DataSourceManager.LoadedMatter.Name;

                    case "UpdateData":
                        return LanguageManager.GetTranslation(885);

                    case "UpdateDate":
                        return LanguageManager.GetTranslation(905);

                    case "InsertEntity":
                        return LanguageManager.GetTranslation(860);

                    case "BtnParagraphNumbering":
                        return LanguageManager.GetTranslation(871);

                    case "BtnToggleToolbar":
                        return LanguageManager.GetTranslation(902);

                    case "BtnAdvancedParagraphNumberingOptions":
                        return LanguageManager.GetTranslation(836);

                    case "BtnAdjustParagraphNumbering":
                        return LanguageManager.GetTranslation(875);

                    case "StyleDialog2":
                        return LanguageManager.GetTranslation(895);

                    case "StyleDialog":
                        return LanguageManager.GetTranslation(895);

                    case "GalleryStyleToolsOptions":
                        return LanguageManager.GetTranslation(896);

                    case "StyleTools":
                        return LanguageManager.GetTranslation(896);

                    case "DocumentFont":
                        return LanguageManager.GetTranslation(892);

                    case "BtnMakeSelectionParagraph":
                        return LanguageManager.GetTranslation(867);

                    case "BtnToggleBlockIndent":
                        return LanguageManager.GetTranslation(900);

                    case "BtnKeepTogether":
                        return LanguageManager.GetTranslation(863);

                    case "Toggle_Alignment":
                        return LanguageManager.GetTranslation(903);

                    case "GalleryLineSpacingOptions":
                        return LanguageManager.GetTranslation(866);

                    case "RunInHeadings":
                        return LanguageManager.GetTranslation(889);

                    case "BtnQuotationMarks":
                        return LanguageManager.GetTranslation(884);

                    case "FormattingDialog":
                        return LanguageManager.GetTranslation(888);

                    case "sections":
                        return LanguageManager.GetTranslation(891);

                    case "RemoveTrailingSectionBreak":
                        return LanguageManager.GetTranslation(887);

                    case "TableOfContent":
                        return LanguageManager.GetTranslation(897);

                    case "BtnAddRecipient":
                        return LanguageManager.GetTranslation(834);

                    case "Addenda__btn":
                        return LanguageManager.GetTranslation(832);

                    case "AddendaMove":
                        return LanguageManager.GetTranslation(868);

                    case "AddendaDelete":
                        return LanguageManager.GetTranslation(849);

                    case "AddendaXRef":
                        return LanguageManager.GetTranslation(833);

                    case "AddendaParaXRef":
                        return LanguageManager.GetTranslation(876);

                    case "AddendaRefreshFields":
                        return LanguageManager.GetTranslation(886);

                    case "AddendaBookmarks":
                        return LanguageManager.GetTranslation(840);

                    case "InsertPrompt":
                        return LanguageManager.GetTranslation(861);

                    case "HomeInsertPrompt":
                        return LanguageManager.GetTranslation(861);

                    // The prompt colour toggle and the previous/next prompt Ids, in both main and
                    // Home forms, have supertips here but no case in GetLabel, so GetLabel returns
                    // null for them.
                    case "togglePromptColor":
                        return LanguageManager.GetTranslation(901);

                    case "HomeTogglePromptColor":
                        return LanguageManager.GetTranslation(901);

                    case "previousPrompt":
                        return LanguageManager.GetTranslation(879);

                    case "HomePreviousPrompt":
                        return LanguageManager.GetTranslation(879);

                    case "nextPrompt":
                        return LanguageManager.GetTranslation(870);

                    case "HomeNextPrompt":
                        return LanguageManager.GetTranslation(870);

                    case "BtnLetterhead":
                        return LanguageManager.GetTranslation(865);

                    case "BtnInsertTable":
                        return LanguageManager.GetTranslation(898);

                    case "BtnSigningLines":
                        return LanguageManager.GetTranslation(893);

                    case "BtnInitialBlock":
                        return LanguageManager.GetTranslation(1041);

                    case "BtnCreateDocumentFromSelection":
                        return LanguageManager.GetTranslation(890);

                    case "BtnCreateBasedOnCurrent":
                        return LanguageManager.GetTranslation(846);

                    case "BtnInsertCalendar":
                        return LanguageManager.GetTranslation(859);

                    case "BtnDocId":
                        return LanguageManager.GetTranslation(851);

                    case "BtnWatermarks":
                        return LanguageManager.GetTranslation(908);

                    case "BtnPageNumbering":
                        return LanguageManager.GetTranslation(874);

                    case "BtnHeaderFooterStamps":
                        return LanguageManager.GetTranslation(857);

                    case "BtnDraftDateStamp":
                        return LanguageManager.GetTranslation(855);

                    // Only MenuSymbols, BtnInsertSequentialNumbering and BtnFinalizeDocument pass
                    // English wording with their supertip key. Every other fixed case here passes
                    // the key alone.
                    case "MenuSymbols":
                        return LanguageManager.GetTranslation(1074, "Add symbols that are not on your keyboard");

                    case "MultiPrintIB":
                        return LanguageManager.GetTranslation(869);

                    case "MultiPrintSettings":
                        return LanguageManager.GetTranslation(881);

                    case "MultiPrintCentralizeSettings":
                        return LanguageManager.GetTranslation(883);

                    case "PrintCurrentPage":
                        return LanguageManager.GetTranslation(880);

                    case "BtnInsertSequentialNumbering":
                        return LanguageManager.GetTranslation(1028, "Insert sequential (non-outline) numbering");

                    case "BtnFinalizeDocument":
                        return LanguageManager.GetTranslation(1094, "Remove content controls from document");
                }
            }

            // Null results from a null control and from every Id not listed above. That includes
            // the generated custom style buttons and several controls that do have captions, such
            // as Create, Print and BtnAbout.
            return null;
        }
    }
}
