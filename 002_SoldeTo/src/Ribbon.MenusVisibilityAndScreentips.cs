/*
 * Supplies the ribbon's runtime callbacks for Word: the XML of four dynamic menus, whether a
 * control is visible, and screen tip text chosen by control ID. Each public callback first checks
 * that ThisAddIn.Instance exists and that its startupCompleted flag is set. Until then it returns
 * an empty string or false, so no settings, styles or translations are read while the add-in is
 * still starting. For the dynamic menus, Populate methods fill shared lists that GetDynamicContent
 * then walks, and the generated buttons name GetLabel and the On...Click handlers as their
 * callbacks. Visibility combines a string-ID overload with settings read for the active document's
 * language, and screen tips come from LanguageManager translation keys, each passed with an
 * English text.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using Microsoft.Win32;
using SoldeTo.Common.Language;
using SoldeTo.DataSource;
using SoldeTo.Util;
using LordeTro.RemoteConnectorV2;
using Window = System.Windows.Window;

namespace SoldeTo
{
    public partial class Ribbon : IRibbonExtensibility
    {
        /// <summary>
        /// Gets the dynamic content for a ribbon control based on its ID.
        /// Simplified to avoid API calls during startup.
        /// </summary>
        /// <param name="control">The ribbon control requesting the dynamic content.</param>
        /// <returns>An XML string to populate the control's menu, or an empty string if not found or startup not complete.</returns>
        public string GetDynamicContent(IRibbonControl control)
        {
            // Check for null instance or startup not complete
            if (ThisAddIn.Instance == null || !ThisAddIn.Instance.startupCompleted)
            {
                // Until startup completes, an empty string is returned instead of menu XML, so no
                // Populate method runs and no style list is read before the add-in is ready.
                return string.Empty; // Return empty if called during startup or before ThisAddIn is ready
            }

            // Only check for ribbon galleries that need dynamic content
            if (control != null)
            {
                // menu is built by string concatenation inside each case. Only the cases that
                // assign it reach the closing tag after the switch; the default case returns
                // before that point.
                string menu;
                switch (control.Id)
                {
                    // Paragraph menu: a fixed Normal button comes first, then the entries of
                    // customParagraphStylesList in list order.
                    case "GalleryParagraphOptions":
                        // Populate is called before the loop reads customParagraphStylesList, so
                        // the list is refilled every time this menu's content is requested.
                        PopulateParagraphOptions();
                        // The root element carries the customUI namespace that dynamic menu XML
                        // needs. The matching closing tag is added after the switch.
                        menu = "<menu xmlns=\"http://schemas.microsoft.com/office/2006/01/customui\">";
                        // BtnNormalParagraph is always the first item and gets its label from the
                        // GetLabel callback, like the style buttons that follow it.
                        menu += "<button id=\"BtnNormalParagraph\" getLabel=\"GetLabel\" onAction=\"OnParagraphButtonClick\" />";

                        // Control IDs must be unique in the ribbon, so each separator gets a
                        // running number starting at 1: the first is LXPSSep1, the next LXPSSep2,
                        // and so on. Only separators advance the counter; buttons do not.
                        int cpsCounter = 1;
                        // The list is walked in order, so separators and buttons appear in the
                        // menu in the order the list holds them.
                        foreach (ICustomStyle item in customParagraphStylesList)
                        {
                            // Entries are told apart by runtime type. An ICustomStyle that is
                            // neither a separator nor a CustomStyle is skipped and adds nothing to
                            // the menu.
                            if (item is CustomStyleSeparator)
                            {
                                menu += string.Format("<menuSeparator id =\"LXPSSep{0}\"/>", cpsCounter);
                                ++cpsCounter;
                            }
                            else if (item is CustomStyle customStyle)
                            {
                                // The style's ButtonID becomes the control ID that the ribbon
                                // passes back to GetLabel and OnParagraphButtonClick when this
                                // button is labelled or clicked.
                                menu += " <button id=\"" + customStyle.ButtonID +
                                       "\" getLabel=\"GetLabel\" onAction=\"OnParagraphButtonClick\" />";
                            }
                        }
                        break;
                    // The indent menu follows the paragraph menu's pattern: a fixed BtnNoIndent
                    // button, then customIndentStylesList. It uses its own LXISSep prefix, so its
                    // separator IDs cannot clash with the paragraph menu's.
                    case "GalleryIndentOptions":
                        PopulateIndentOptions();
                        menu = "<menu xmlns=\"http://schemas.microsoft.com/office/2006/01/customui\">";
                        menu += "<button id=\"BtnNoIndent\" getLabel=\"GetLabel\" onAction=\"OnIndentButtonClick\" />";

                        // The counter starts again at 1 for this menu; the different prefix keeps
                        // these IDs apart from the other menus'.
                        int cisCounter = 1;
                        foreach (ICustomStyle item in customIndentStylesList)
                        {
                            if (item is CustomStyleSeparator)
                            {
                                menu += string.Format("<menuSeparator id =\"LXISSep{0}\"/>", cisCounter);
                                ++cisCounter;
                            }
                            else if (item is CustomStyle customStyle)
                            {
                                // Indent buttons send clicks to OnIndentButtonClick rather than to
                                // the paragraph handler.
                                menu += " <button id=\"" + customStyle.ButtonID +
                                       "\" getLabel=\"GetLabel\" onAction=\"OnIndentButtonClick\" />";
                            }
                        }
                        break;
                    // The character menu has no fixed leading button. If customCharacterStylesList
                    // is empty, the result is just an empty menu element.
                    case "GalleryCharacterOptions":
                        PopulateCharacterOptions();
                        menu = "<menu xmlns=\"http://schemas.microsoft.com/office/2006/01/customui\">";

                        int ccsCounter = 1;
                        foreach (ICustomStyle item in customCharacterStylesList)
                        {
                            if (item is CustomStyleSeparator)
                            {
                                menu += string.Format("<menuSeparator id =\"LXCSSep{0}\"/>", ccsCounter);
                                ++ccsCounter;
                            }
                            else if (item is CustomStyle customStyle)
                            {
                                // Character style buttons send clicks to OnCharacterButtonClick
                                // and still take their labels from GetLabel.
                                menu += " <button id=\"" + customStyle.ButtonID +
                                       "\" getLabel=\"GetLabel\" onAction=\"OnCharacterButtonClick\" />";
                            }
                        }
                        break;
                    // Symbols menu: each entry holds a hexadecimal code point in StyleName. The
                    // button label shows the character itself and is written directly into the XML
                    // instead of coming from GetLabel.
                    case "MenuSymbols":
                        PopulateMenuSymbols();
                        menu = "<menu xmlns=\"http://schemas.microsoft.com/office/2006/01/customui\">";

                        // The symbol separators get their own LXMSSep numbering, starting at 1
                        // like the other menus.
                        int csmCounter = 1;
                        foreach (ICustomStyle item in customSymbolsMenuList)
                        {
                            if (item is CustomStyleSeparator)
                            {
                                menu += string.Format("<menuSeparator id =\"LXMSSep{0}\"/>", csmCounter);
                                ++csmCounter;
                            }
                            else if (item is CustomStyle customStyle)
                            {
                                // A CustomStyle with a null StyleName is treated as a titled
                                // separator: its ButtonID becomes the separator ID and its Label
                                // the heading text. An empty StyleName does not match this test
                                // and goes on to the parse below.
                                if (customStyle.StyleName == null)
                                {
                                    menu += "<menuSeparator id =\"" + customStyle.ButtonID + "\" title =\"" + customStyle.Label + "\"/>";
                                }
                                else if (!string.IsNullOrEmpty(customStyle.Label))
                                {
                                    // StyleName is parsed as hex and turned into the character it
                                    // encodes. For example, "A7" parses to 167 and
                                    // ConvertFromUtf32 gives "§", so with Label "Section" the
                                    // label reads " § (Section) ". Int32.Parse throws
                                    // FormatException on non-hex text, and ConvertFromUtf32 throws
                                    // ArgumentOutOfRangeException for surrogate values or values
                                    // above 0x10FFFF; nothing here catches either. The raw hex
                                    // text is kept in tag for OnSymbolButtonClick.
                                    menu += " <button id=\"" + customStyle.ButtonID + "\" label=\" " +
                                           char.ConvertFromUtf32(Int32.Parse(customStyle.StyleName, System.Globalization.NumberStyles.HexNumber)) +
                                           " (" + customStyle.Label + ") \" onAction=\"OnSymbolButtonClick\"  tag=\"" + customStyle.StyleName +
                                            "\"/>";
                                }
                                else
                                {
                                    // Without a Label, the button shows only the character
                                    // followed by a space, for example "§ ". Unlike the branch
                                    // above, this label has no leading space.
                                    menu += " <button id=\"" + customStyle.ButtonID + "\" label=\"" +
                                           char.ConvertFromUtf32(Int32.Parse(customStyle.StyleName, System.Globalization.NumberStyles.HexNumber)) +
                                           " \" onAction=\"OnSymbolButtonClick\"  tag=\"" + customStyle.StyleName +
                                            "\"/>";
                                }
                            }
                        }
                        break;
                    // An unrecognized control ID returns an empty string straight away and never
                    // gets a closing tag.
                    default:
                        return string.Empty;
                }
                // Only the four menu cases reach this line, and each of them opened the menu
                // element.
                menu += "</menu>";
                return menu;
            }

            // A null control also gives an empty string.
            return string.Empty;
        }


        /// <summary>
        /// Determines the visibility of ribbon controls based on their IDs and
        /// whether the add-in has completed initialization.
        /// Crucially avoids API calls during startup.
        /// </summary>
        /// <param name="control">The ribbon control for which to determine visibility.</param>
        /// <returns>True if the control should be visible, false otherwise.</returns>
        public bool GetVisible(IRibbonControl control)
        {
            // Check for null instance or startup not complete - this will limit API calls during startup
            if (ThisAddIn.Instance == null || !ThisAddIn.Instance.startupCompleted)
            {
                // The ribbon keeps a visibility result until the control is invalidated, so
                // controls hidden here stay hidden until they are invalidated after startup.
                return false; // Hide controls until everything is initialized
            }

            // Apply visibility logic for localized buttons.
            if (!GetVisible(control.Id)) return false;

            // Both settings are read for the active document's language on every call, whatever
            // the control. Each counts as enabled only when it holds non-whitespace text; a null,
            // empty or blank value means off. The string-ID overload above must already have
            // returned true, so these rules can only hide a control further and never show one the
            // overload hid.
            bool isStylesEnabled = !string.IsNullOrWhiteSpace(SettingsManager.GetSetting("CustomCharacterStyles", "Styles", language: MultiLanguage.MLanguageUtil.ActiveDocumentLanguage));
            bool isMenuSymbolEnabled = !string.IsNullOrWhiteSpace(SettingsManager.GetSetting("SymbolsMenu", "Tools", language: MultiLanguage.MLanguageUtil.ActiveDocumentLanguage));
            // Only four IDs have rules based on settings; every other control that passed the
            // overload stays visible.
            switch (control.Id)
            {
                // Hide the legacy Styles button when styles are enabled so it is not shown alongside the new Custom Styles button.
                case "StyleDialog": 
                    // StyleDialog and StyleDialog2 are never visible together. With
                    // CustomCharacterStyles set, StyleDialog2 and the character gallery show and
                    // StyleDialog hides; with the setting blank, the opposite happens.
                    return !isStylesEnabled;
                case "StyleDialog2":
                case "GalleryCharacterOptions":
                    return isStylesEnabled;

                // The symbols menu shows only when the SymbolsMenu setting in the Tools section is
                // non-blank for the active document's language.
                case "MenuSymbols":
                    return isMenuSymbolEnabled;
            }

            return true;
        }


        /// <summary>
        /// Visibility callback for controls that depend on a data source. It uses the same startup
        /// guard and string-ID overload as GetVisible, and also requires a data source type other
        /// than None.
        /// </summary>
        public bool GetVisibleDataSourceButtons(IRibbonControl control)
        {
            // Check for null instance or startup not complete - this will limit API calls during startup
            if (ThisAddIn.Instance == null || !ThisAddIn.Instance.startupCompleted)
            {
                return false; // Return false during startup until everything is initialized
            }

            // Because && short-circuits, DataSourceManager.DataSourceType is read only for
            // controls the overload allows. With DataSourceType.None, every control using this
            // callback hides.
            return GetVisible(control.Id) && (DataSourceManager.DataSourceType != Common.DataSourceType.None);
        }


        /// <summary>
        /// Label callback for every ribbon control wired to getLabel, including the dynamic
        /// paragraph and indent buttons. Each label is looked up by a numeric translation key, with
        /// an English fallback text passed alongside.
        /// </summary>
        /// <summary>
        /// The screen tip of a control: its name with the keyboard shortcut where it has one.
        /// </summary>
        public string GetScreentip(IRibbonControl control)
        {
            // Check for null instance or startup not complete
            if (ThisAddIn.Instance == null || !ThisAddIn.Instance.startupCompleted)
            {
                // During startup this returns an empty string, unlike the null returned below for
                // an unknown ID.
                return string.Empty; // Return empty if called during startup or before ThisAddIn is ready
            }

            // A null control skips the switch and gets the empty string at the end of the method.
            if (control != null)
            {
                // Use a switch for efficient control ID checking
                switch (control.Id)
                {
                    // The LX...Sep IDs are section headings rather than buttons. They share keys
                    // with related controls; for example, key 14 serves both LXStyleHeadingSep and
                    // RunInHeadings.
                    case "LXStyleFontSep":
                        return LanguageManager.GetTranslation(12, "Font");
                    case "LXStyleHeadingSep":
                        return LanguageManager.GetTranslation(14, "Run In Headings");
                    case "LXStyleParaSep":
                        return LanguageManager.GetTranslation(57, "Paragraph");
                    case "LXStyleCleanupSep":
                        return LanguageManager.GetTranslation(80, "Cleanup");
                    case "LXHLPSep":
                        return LanguageManager.GetTranslation(98, "Training Guides and Videos");
                    // Key 41 serves both Users buttons, but the Home variant passes a different
                    // English text with the same key.
                    case "AuthorsManagement__btn":
                        return LanguageManager.GetTranslation(41, "Users");
                    case "HomeAuthorsManagement__btn":
                        return LanguageManager.GetTranslation(41, "Home Users");
                    // Here and below, most Home-prefixed IDs reuse the key and English text of the
                    // unprefixed control.
                    case "ExpandRowBtn":
                        return LanguageManager.GetTranslation(826, "Expand Row");
                    case "AddThirdPartyBtn":
                        return LanguageManager.GetTranslation(827, "Add Third Party");
                    case "HomeExpandRowBtn":
                        return LanguageManager.GetTranslation(826, "Expand Row");
                    case "HomeAddThirdPartyBtn":
                        return LanguageManager.GetTranslation(827, "Add Third Party");
                    case "blankDocument":
                        // The shortcut is part of the English text passed with the key, not added
                        // by code; the same holds for every tip below that shows one.
                        return LanguageManager.GetTranslation(939, "Blank Document (Ctrl+N)");
                    case "buttonTemplatesGroup":
                        return LanguageManager.GetTranslation(42, "Templates");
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
                    case "BtnTemplates":
                        return LanguageManager.GetTranslation(102, "Other Templates");
                    case "BtnAttachTemplate":
                        return LanguageManager.GetTranslation(48, "Attach Template");
                    case "TemplateDesigner":
                        return LanguageManager.GetTranslation(49, "Design");
                    case "GroupDocumentAssembly":
                        return LanguageManager.GetTranslation(50, "Assemble");
                    case "HomeGroupDocumentAssembly":
                        return LanguageManager.GetTranslation(50, "Assemble");
                    case "BtnLibrary":
                        return LanguageManager.GetTranslation(51, "Clause Library");
                    case "BtnDataFill":
                        return LanguageManager.GetTranslation(52, "Data Fill");
                    case "HomeBtnDataFill":
                        return LanguageManager.GetTranslation(52, "Data Fill");
                    case "BtnClauseBuilder":
                        return LanguageManager.GetTranslation(53, "Clause Builder");
                    case "Update":
                        return LanguageManager.GetTranslation(36, "Update");
                    case "DataSource":
                        return LanguageManager.GetTranslation(685, "Data Source");
                    case "UpdateData":
                        return LanguageManager.GetTranslation(54, "Refresh Data");
                    case "UpdateDate":
                        return LanguageManager.GetTranslation(31, "Update Date");
                    case "InsertEntity":
                        return LanguageManager.GetTranslation(816, "Insert Entity");
                    case "GroupStyleAndFormatting":
                        return LanguageManager.GetTranslation(56, "Style and Format");
                    case "BtnParagraphNumbering":
                        return LanguageManager.GetTranslation(3, "Numbering (Ctrl+Num 0)");
                    case "BtnToggleToolbar":
                        return LanguageManager.GetTranslation(4, "Toggle Toolbar");
                    case "BtnAdvancedParagraphNumberingOptions":
                        return LanguageManager.GetTranslation(5, "Advanced Options");
                    case "BtnAdjustParagraphNumbering":
                        return LanguageManager.GetTranslation(6, "Paragraph Numbering Options");
                    // StyleDialog2 and StyleDialog both use key 10; GetVisible never shows both at
                    // once, so the same tip never appears twice side by side.
                    case "StyleDialog2":
                        return LanguageManager.GetTranslation(10, "Styles");
                    case "GalleryParagraphOptions":
                        return LanguageManager.GetTranslation(57, "Paragraph");
                    // The Normal button's text is chosen in three steps, and the first match wins:
                    // a StandardParaStyleDisplayName setting for the active document's language;
                    // then the standard paragraph style name, if it differs from Word's localized
                    // name for Normal; then translation key 58.
                    case "BtnNormalParagraph":
                        // please see libSoldeTo.Util.Utils.GetStandardStyleName function
                        // for more information
                        var setting = SettingsManager.GetSetting("StandardParaStyleDisplayName", "Styles", language: MultiLanguage.MLanguageUtil.ActiveDocumentLanguage);
                        // Only null falls through to the next step. An empty setting is returned
                        // as it is and gives an empty tip.
                        if (setting != null) return setting;

                        var standardStyleName = Utils.GetStandardStyleName();
                        var normalLocalizedName = Utils.GetLocalizedStyleNameFromBuiltInStyle(
                            WdBuiltinStyle.wdStyleNormal);

                        // For example, if the standard style name is "Body Text" and Word's
                        // localized Normal name is "Normal", the tip is "Body Text". When both are
                        // "Normal", the translated Normal text is used instead.
                        if (standardStyleName != normalLocalizedName)
                            return standardStyleName;

                        return LanguageManager.GetTranslation(58, "Normal");
                    case "BtnPlainParagraph":
                        return LanguageManager.GetTranslation(59, "Plain");
                    case "BtnHeading1CenteredParagraph":
                        // Composite tips join separate translations with fixed spaces and digits:
                        // key 60, then " 1 ", then key 62, which gives "Heading 1 Centered" with
                        // the English texts.
                        return LanguageManager.GetTranslation(60, "Heading") + " 1 " +
                               LanguageManager.GetTranslation(62, "Centered");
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
                    case "BtnReferenceAParagraph":
                        // The " [a]" suffix is appended as literal text and is not translated.
                        return LanguageManager.GetTranslation(65, "Reference") + " [a]";
                    case "BtnQuoteParagraph":
                        return LanguageManager.GetTranslation(66, "Quote");
                    case "BtnNoIndent":
                        // This follows the BtnNormalParagraph pattern with two steps: a non-null
                        // StandardIndentStyleDisplayName setting wins; otherwise key 68 is used.
                        // An empty setting is returned as it is.
                        var setting2 = SettingsManager.GetSetting("StandardIndentStyleDisplayName", "Styles", language: MultiLanguage.MLanguageUtil.ActiveDocumentLanguage);
                        if (setting2 != null) return setting2;

                        return LanguageManager.GetTranslation(68, "No Indent");
                    case "GalleryIndentOptions":
                        return LanguageManager.GetTranslation(67, "Indent");
                    case "BtnFirstLineIndentDot5":
                        // Only fractional sizes go through TranslateNumber, and the leading space
                        // is part of the argument. Whole numbers such as " 1" and " 2" are
                        // appended as literal text.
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
                    case "GalleryCharacterOptions":
                        return LanguageManager.GetTranslation(671, "Character");
                    case "StyleDialog":
                        return LanguageManager.GetTranslation(10, "Styles");
                    case "GalleryStyleToolsOptions":
                        return LanguageManager.GetTranslation(7, "Style Tools");
                    case "StyleTools":
                        return LanguageManager.GetTranslation(7, "Style Tools");
                    case "DocumentFont":
                        return LanguageManager.GetTranslation(13, "Set Document Font");
                    case "BtnMakeSelectionParagraph":
                        return LanguageManager.GetTranslation(959, "Make Selection a Paragraph (Ctrl+Num 6)");
                    case "BtnToggleBlockIndent":
                        return LanguageManager.GetTranslation(960, "Toggle Block Indent (Ctrl+Num 3)");
                    case "BtnKeepTogether":
                        return LanguageManager.GetTranslation(75, "Keep Together");
                    case "Toggle_Alignment":
                        return LanguageManager.GetTranslation(961, "Toggle Right-Aligned Tab Stop (Ctrl+Num 4)");
                    case "GalleryLineSpacingOptions":
                        return LanguageManager.GetTranslation(76, "Line Spacing");
                    case "BtnSingleSpacing":
                        return LanguageManager.GetTranslation(77, "Single Spacing");
                    case "Btn1dot5Spacing":
                        return LanguageManager.GetTranslation(985, "1.5 Spacing");
                    case "BtnDoubleSpacing":
                        return LanguageManager.GetTranslation(79, "Double Spacing");
                    case "RunInHeadings":
                        return LanguageManager.GetTranslation(14, "Run In Headings");
                    case "BtnQuotationMarks":
                        return LanguageManager.GetTranslation(81, "Quotation Marks");
                    case "PasteUnformattedText":
                        return LanguageManager.GetTranslation(8, "Paste as Unformatted Text (Ctrl+Alt+V)");
                    case "FormattingDialog":
                        return LanguageManager.GetTranslation(11, "Reveal Formatting");
                    case "Insert":
                        return LanguageManager.GetTranslation(16, "Insert");
                    case "sections":
                        return LanguageManager.GetTranslation(962, "Sections (Ctrl+Num 1)");
                    case "RemoveTrailingSectionBreak":
                        return LanguageManager.GetTranslation(18, "Remove Trailing Section Break");
                    case "TableOfContent":
                        return LanguageManager.GetTranslation(19, "Table of Contents");
                    case "InsertClosingAgenda":
                        return LanguageManager.GetTranslation(20, "Closing Agenda");
                    case "BtnAddRecipient":
                        return LanguageManager.GetTranslation(772, "Add Recipient");
                    case "Addenda__btn":
                        return LanguageManager.GetTranslation(21, "Addenda");
                    case "AddendaMove":
                        return LanguageManager.GetTranslation(22, "Move Addenda");
                    case "AddendaDelete":
                        return LanguageManager.GetTranslation(23, "Delete Addenda");
                    case "AddendaXRef":
                        return LanguageManager.GetTranslation(24, "Addenda X-Ref");
                    case "AddendaParaXRef":
                        return LanguageManager.GetTranslation(25, "Para X Ref");
                    case "AddendaRefreshFields":
                        return LanguageManager.GetTranslation(26, "Refresh Fields");
                    case "AddendaBookmarks":
                        return LanguageManager.GetTranslation(27, "Bookmarks");
                    case "AddendaOptions":
                        return LanguageManager.GetTranslation(28, "Options");
                    case "InsertPrompt":
                        return LanguageManager.GetTranslation(567, "Insert Prompt Bullet (Ctrl+Shift+B)");
                    case "HomeInsertPrompt":
                        return LanguageManager.GetTranslation(567, "Insert Prompt Bullet (Ctrl+Shift+B)");
                    case "togglePromptColor":
                        return LanguageManager.GetTranslation(828, "Toggle Prompt Color");
                    case "HomeTogglePromptColor":
                        return LanguageManager.GetTranslation(828, "Toggle Prompt Color");
                    case "previousPrompt":
                        return LanguageManager.GetTranslation(829, "Previous Prompt (Ctrl+,)");
                    case "HomePreviousPrompt":
                        return LanguageManager.GetTranslation(829, "Previous Prompt (Ctrl+,)");
                    case "nextPrompt":
                        return LanguageManager.GetTranslation(830, "Next Prompt (Ctrl+.)");
                    case "HomeNextPrompt":
                        return LanguageManager.GetTranslation(830, "Next Prompt (Ctrl+.)");
                    case "GalleryDocumentParts":
                        return LanguageManager.GetTranslation(82, "Document Parts");
                    case "BtnLetterhead":
                        return LanguageManager.GetTranslation(83, "Letterhead");
                    case "BtnInsertTable":
                        return LanguageManager.GetTranslation(84, "Table");
                    case "BtnSigningLines":
                        return LanguageManager.GetTranslation(85, "Signing Line");
                    case "BtnInitialBlock":
                        return LanguageManager.GetTranslation(1040, "Initial Block");
                    case "BtnCopyDocument":
                        return LanguageManager.GetTranslation(86, "Copy Document");
                    case "BtnPasteDocument":
                        return LanguageManager.GetTranslation(87, "Paste Document");
                    case "BtnCreateDocumentFromSelection":
                        return LanguageManager.GetTranslation(88, "Create Document from Selection");
                    case "BtnCreateBasedOnCurrent":
                        return LanguageManager.GetTranslation(90, "Create Document Based on Current");
                    case "BtnInsertCalendar":
                        return LanguageManager.GetTranslation(89, "Insert Calendar");
                    case "GalleryDocumentInfo":
                        return LanguageManager.GetTranslation(91, "Document Info");
                    case "BtnDocId":
                        return LanguageManager.GetTranslation(92, "Document ID");
                    case "BtnWatermarks":
                        return LanguageManager.GetTranslation(93, "Watermarks");
                    case "BtnPageNumbering":
                        return LanguageManager.GetTranslation(963, "Page Numbering (Ctrl+Num 2)");
                    case "BtnHeaderFooterStamps":
                        return LanguageManager.GetTranslation(95, "Header / Footer Stamps");
                    case "BtnDraftDateStamp":
                        return LanguageManager.GetTranslation(96, "Draft Date Stamp");
                    case "MenuSymbols":
                        return LanguageManager.GetTranslation(1073, "Insert a symbol");
                    case "Print":
                        return LanguageManager.GetTranslation(37, "Print");
                    case "MultiPrintIB":
                        // MultiPrintIB and LXMultiPrintTP share key 32 but pass different English
                        // texts: one includes the Ctrl+P shortcut and the other does not.
                        return LanguageManager.GetTranslation(32, "MultiPrint (Ctrl+P)");
                    case "MultiPrintSettings":
                        return LanguageManager.GetTranslation(516, "Printer setup");
                    case "MultiPrintCentralizeSettings":
                        return LanguageManager.GetTranslation(808, "Push Paper Bin Settings to Company");
                    case "PrintCurrentPage":
                        return LanguageManager.GetTranslation(818, "Print Current Page (Ctrl+Shift+P)");
                    case "AboutVelviren":
                        return LanguageManager.GetTranslation(38, "Help");
                    case "BtnAbout":
                        return LanguageManager.GetTranslation(97, "About Word LX");
                    case "BtnContact":
                        return LanguageManager.GetTranslation(33, "Contact Velviren Support");
                    case "BtnLanguage":
                        return LanguageManager.GetTranslation(34, "Language Settings");
                    case "BtnHelpGuide":
                        return LanguageManager.GetTranslation(99, "Online Help Guide");
                    case "BtnDownloads":
                        return LanguageManager.GetTranslation(100, "Downloads");
                    case "BtnVideos":
                        return LanguageManager.GetTranslation(101, "Training Videos");
                    // LXNewDocsBS and LXBlankDocsBS return the same tip from key 35.
                    case "LXNewDocsBS":
                        return LanguageManager.GetTranslation(35, "Word LX Blank Document");
                    case "LXBlankDocsBS":
                        return LanguageManager.GetTranslation(35, "Word LX Blank Document");
                    case "LXMultiPrintTP":
                        return LanguageManager.GetTranslation(32, "MultiPrint");
                    case "BtnInsertSequentialNumbering":
                        return LanguageManager.GetTranslation(1015, "Sequential Numbering");

                    case "BtnFinalizeDocument":
                        return LanguageManager.GetTranslation(1093, "Finalize Document");

                    default:
                        // Unknown IDs return null, which is different from the empty string
                        // returned during startup or for a null control.
                        return null;
                }
            }

            // Reached only when control is null.
            return string.Empty;
        }
    }
}
