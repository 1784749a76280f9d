  /*
   * Supplies the display text for this add-in's Word ribbon controls, in the shape of an Office
   * ribbon getLabel callback on the partial Ribbon class. The lookup runs inside
   * RibbonCallbackSafe and gives empty text until the add-in instance exists and has finished
   * starting up. After that it checks the three custom style button lists by ID prefix, then falls
   * back to a fixed switch of control IDs. Most cases ask LanguageManager for a numbered
   * translation with English default text, while the normal-paragraph and no-indent buttons first
   * try a configured display name for the active document's language. Unknown IDs and a null
   * control yield null.
   */
  using System;
using System.Drawing;
using Microsoft.Office.Core;
using System.IO;
using Microsoft.Office.Interop.Word;
using SoldeTo.Common.Language;
using SoldeTo.Util.CommonControls;
using SoldeTo.Classes;
using Window = System.Windows.Window;
using LordeTro.RemoteConnectorV2.WordLX;
using SoldeTo.MultiLanguage;
using LordeTro.RemoteConnectorV2;
using SoldeTo.Util;
using SoldeTo.Dialog;

namespace SoldeTo
{
	public partial class Ribbon : Microsoft.Office.Core.IRibbonExtensibility
	{

    #region Ribbon control callbacks

    /// <summary>
    /// Returns the caption for one ribbon control, keyed only by control.Id. Custom style buttons
    /// are matched against the style lists held on this class, and every other ID goes through the
    /// switch below.
    /// </summary>
    public string GetLabel(IRibbonControl control)
    {
      // The lookup runs as a lambda passed to RibbonCallbackSafe, together with this method's name
      // and string.Empty, so the label logic itself stays separate from that wrapper.
      return RibbonCallbackSafe<string>(nameof(GetLabel), () =>
      {
        // Until startup has completed, every control gets an empty caption rather than a
        // translated one. Translations and style lists are not consulted at all in that window.
        if (ThisAddIn.Instance == null || !ThisAddIn.Instance.startupCompleted)
          return string.Empty;

        // A null control skips both the prefix checks and the switch, so it reaches the final
        // return and yields null.
        if (control != null)
        {
          //Custom Formatting
        if (control.Id.StartsWith(CUSTOM_PARAGHRAPH_STYLE_BUTTONID_PREFIX))
        {
          // Scans the paragraph style list in order, and the first CustomStyle whose ButtonID
          // equals the control ID supplies the label. When the prefix matches but no entry does,
          // control falls through to the later prefix checks and the switch instead of returning.
          foreach (var style in customParagraphStylesList)
          {
            // The is test skips list entries of other types and null entries, because is returns
            // false for null. Only a genuine CustomStyle can supply a Label here.
            if (style is SoldeTo.Util.CustomStyle && (style as SoldeTo.Util.CustomStyle).ButtonID == control.Id)
              return (style as SoldeTo.Util.CustomStyle).Label;
          }
        }
        // Indent style buttons are checked the same way, but against their own prefix and their
        // own list.
        if (control.Id.StartsWith(CUSTOM_INDENT_STYLE_BUTTONID_PREFIX))
        {
          foreach (var style in customIndentStylesList)
          {
            // Same matching rule as the paragraph list: the first CustomStyle with an equal
            // ButtonID wins, and anything else is skipped.
            if (style is SoldeTo.Util.CustomStyle && (style as SoldeTo.Util.CustomStyle).ButtonID == control.Id)
              return (style as SoldeTo.Util.CustomStyle).Label;
          }
        }
        // Character style buttons are the last prefix-based lookup before the fixed IDs.
        if (control.Id.StartsWith(CUSTOM_CHARACTER_STYLE_BUTTONID_PREFIX))
        {
          foreach (var style in customCharacterStylesList)
          {
            // If no entry in any list matches, the ID is still tried in the switch. A custom
            // button whose style was removed from its list therefore ends with null, unless the
            // switch happens to hold the same ID.
            if (style is SoldeTo.Util.CustomStyle && (style as SoldeTo.Util.CustomStyle).ButtonID == control.Id)
              return (style as SoldeTo.Util.CustomStyle).Label;
          }
        }
        // Each case returns LanguageManager.GetTranslation with a numeric key and the English
        // fallback text. Several IDs that sit on different tabs share one key, so they always show
        // the same caption. Examples are the two AuthorsManagement IDs, the two Insert Prompt IDs
        // and the two Styles dialog IDs.
        switch (control.Id)
        {
          case "AuthorsManagement":  // Format tab -> Authors group
            return LanguageManager.GetTranslation(40, "Manage");
          case "AuthorsManagementHomeGroup": //Home tab -> Authors group
            return LanguageManager.GetTranslation(40, "Manage");
          case "Create":  // File tab -> Create
            return LanguageManager.GetTranslation(39, "Create");
          case "blankDocument": // File Tab -> Create -> Blank document
            return LanguageManager.GetTranslation(1, "Blank Document");
          case "LXNewDocsBS": // File Tab -> Create -> WordLXBlankDocuments
            return LanguageManager.GetTranslation(35, "WordLX Blank Document");
					// The print-related IDs are handled by the same translation lookup as the rest
					// of the switch, each with its own key.
					case "MultiPrintIB": // Print Tab - MultiPrint group
						return LanguageManager.GetTranslation(32, "MultiPrint");
					case "MultiPrintSettings": // Print Tab - MultiPrint group
						return LanguageManager.GetTranslation(516, "Printer setup");
					case "PrintCurrentPage":
						// Shortcut text in this caption is part of the fallback string, so its
						// wording depends on what the translation returns for that key.
						return LanguageManager.GetTranslation(818, "Print Current Page (Ctrl+Shift+P)");
					case "MultiPrintCentralizeSettings":
						return LanguageManager.GetTranslation(808, "Push paper bin settings to company");
					case "InsertClosingAgenda": // Insert Tab
            return LanguageManager.GetTranslation(20, "Closing Agenda");
          case "RunInHeadings": // Toggle in Headings Gallery
            return LanguageManager.GetTranslation(14, "Run In Headings");
          case "Addenda__btn": // Toggle in Insert Tab -> Addenda
            return LanguageManager.GetTranslation(21, "Addenda");
          case "AddendaMove": // Move Addenda in Insert Tab -> Addenda
            return LanguageManager.GetTranslation(22, "Move Addenda");
          case "AddendaDelete": // Delete Addendain Insert Tab -> Addenda
            return LanguageManager.GetTranslation(23, "Delete Addenda");
          case "AddendaXRef": // Addenda X-ref in Insert Tab -> Addenda
            return LanguageManager.GetTranslation(24, "Addenda X-Ref");
          case "AddendaRefreshFields": // Refresh Fields in Insert Tab -> Addenda
            return LanguageManager.GetTranslation(26, "Refresh Fields");
          case "AddendaBookmarks": // Bookmarks in Insert Tab -> Addenda
            return LanguageManager.GetTranslation(27, "Bookmarks");
          case "AddendaOptions": // Options in Insert Tab -> Addenda
            return LanguageManager.GetTranslation(28, "Options");
          case "InsertPrompt": // Insert Tab -> Insert Prompt
            return LanguageManager.GetTranslation(29, "Prompt");
          case "HomeInsertPrompt":
            return LanguageManager.GetTranslation(29, "Prompt");//Insert Tab -> Insert Prompt
          case "TableOfContent": // Insert Tab -> Table of Contents
            return LanguageManager.GetTranslation(19, "Table of Contents");
          case "sections": // Insert Tab -> Sections
            return LanguageManager.GetTranslation(17, "Sections");
          case "StyleTools": // Format Gallery
            return LanguageManager.GetTranslation(7, "Style Tools");
          case "PasteUnformattedText": // (Gallery)Format
            return LanguageManager.GetTranslation(8, "Paste as Unformatted Text");
          case "Toggle_Alignment": // (Gallery)Format
            return LanguageManager.GetTranslation(9, "Toggle Right-Aligned Tab Stop");
          case "FormattingDialog": // (Gallery)Format of StyleTools
            return LanguageManager.GetTranslation(11, "Reveal Formatting");
          case "DocumentFont": // (Gallery)Format of StyleTools
            return LanguageManager.GetTranslation(13, "Set Doc Font");
          case "RemoveTrailingSectionBreak":
            return LanguageManager.GetTranslation(18, "Remove Trailing Section Break");
          case "AddendaParaXRef":
            return LanguageManager.GetTranslation(25, "Para X Ref");
          case "BtnContact": // Help tab
            return LanguageManager.GetTranslation(33, "Contact Velviren Support");
          case "BtnToggleToolbar": // Format Gallery
            return LanguageManager.GetTranslation(4, "Toggle Toolbar");
          case "BtnAdvancedParagraphNumberingOptions": // Format->Paragraph->Numbering->Advanced Options
            return LanguageManager.GetTranslation(5, "Advanced Options");
          case "BtnAdjustParagraphNumbering": //Format>paragraph>numbering>Paragraph Numbering Options
            return LanguageManager.GetTranslation(6, "Paragraph Numbering Options");
          case "BtnParagraphNumbering": // Format Gallery
            return LanguageManager.GetTranslation(3, "Numbering");
          case "StylesFormatting": // Format Tab
            return LanguageManager.GetTranslation(2, "Styles and Format");
          case "StyleDialog": // Format Tab
            return LanguageManager.GetTranslation(10, "Styles");
          case "StyleDialog2": //Home Tab
            return LanguageManager.GetTranslation(10, "Styles");
          case "Insert": // Home Tab, Ctrl+1
            return LanguageManager.GetTranslation(16, "Insert");
          case "InsertHomeGroup": //Home Tab
            return LanguageManager.GetTranslation(16, "Insert");
          case "UpdateDate":
            return LanguageManager.GetTranslation(31, "Update Date");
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
					// Sequential numbering uses its own key, separate from the paragraph numbering
					// keys used for the numbering buttons above.
					case "BtnInsertSequentialNumbering":
						return LanguageManager.GetTranslation(1015, "Sequential Numbering");
					case "AuthorsManagement__btn":
            return LanguageManager.GetTranslation(41, "Users"); //File Tab ----> Users
          case "HomeAuthorsManagement__btn":
            return LanguageManager.GetTranslation(41, "Users");  //Home Tab ----> Users
          case "LXBlankDocsBS":
            return LanguageManager.GetTranslation(35, "WordLX Blank Document");
          case "buttonTemplatesGroup":
            return LanguageManager.GetTranslation(42, "Templates"); //File-->New-->
          case "BtnTemplates":
            return LanguageManager.GetTranslation(102, "Other Templates");
          case "TemplateDesigner":
            return LanguageManager.GetTranslation(49, "Design"); //File-->New-->Templates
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
            return LanguageManager.GetTranslation(73, "Make Selection Paragraph"); //popup tooltip for Custom Formatting -> Indent - Left Aligned 1st Indent
          case "BtnToggleBlockIndent":
            return LanguageManager.GetTranslation(74, "Toggle Block Indent"); //popup tooltip for Custom Formatting -> Indent - Justified Indent
          case "BtnKeepTogether":
            return LanguageManager.GetTranslation(75, "Keep Together"); // popup tooltip for Format Tab -> Line Spacing -> Avoid Page Breaks
          case "BtnQuotationMarks":
            return LanguageManager.GetTranslation(81, "Quotation Marks"); // popup tooltip for Format Tab -> Document -> Character Options -> Quote
          case "BtnDocId":
            return LanguageManager.GetTranslation(92, "Doc Id"); // popup tooltip for Format Tab -> Document -> Information -> Document Id
          case "BtnLibrary":
            return LanguageManager.GetTranslation(51, "Clause Library"); // popup tooltip for Format Tab -> Document -> Document Assembly -> Document Library
          case "BtnClauseBuilder":
            return LanguageManager.GetTranslation(53, "Clause Builder"); // popup tooltip for Format Tab -> Document -> Document Assembly -> Clause Builder
          case "BtnDraftDateStamp":
            return LanguageManager.GetTranslation(96, "Draft Date Stamp"); // popup tooltip for Format Tab -> Document -> Document Assembly -> DRAFT Date stamp
          case "BtnDataFill":
            return LanguageManager.GetTranslation(52, "Data Fill"); // popup tooltip for Format Tab -> Document -> Document Assembly -> Data Fill
          case "HomeBtnDataFill":
            return LanguageManager.GetTranslation(52, "Data Fill"); // popup tooltip for Home Tab -> Document -> Document Assembly -> Data Fill
          case "UpdateData":
            return LanguageManager.GetTranslation(54, "Refresh Data"); // popup tooltip for Document Assembly-> dataFill -> Refresh Data
					case "BtnCopyDocument":
						return LanguageManager.GetTranslation(86, "Copy Document"); // popup tooltip for Document Assembly -> Clipboard -> Copy Document (formatting)
          case "BtnPasteDocument":
            return LanguageManager.GetTranslation(87, "Paste Document"); //Clipboard -> Paste Document
          case "BtnCreateDocumentFromSelection":
            return LanguageManager.GetTranslation(88, "Create Document from Selection"); //Clipboard -> Create Doc From Clipboard
          case "BtnHelpGuide":
            return LanguageManager.GetTranslation(99, "Online Help Guide"); // Help -> Online Help Guide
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
          // The normal-paragraph caption is resolved in three stages, and the first one that
          // applies wins.
          case "BtnNormalParagraph":
            // Stage one reads StandardParaStyleDisplayName from the Styles settings, in the active
            // document's language. Any non-null value is returned unchanged, even an empty string.
            var defaultNormalLabel = SettingsManager.GetSetting("StandardParaStyleDisplayName",
              $"Styles", parameters: null, languageCode: MLanguageUtil.ActiveDocumentLanguage);
            if (defaultNormalLabel != null) return defaultNormalLabel;
            // Stage two applies when no setting exists. It compares the configured standard style
            // name with Word's localized name for the built-in Normal style.
            var standardStyleName = Utils.GetStandardStyleName();
            // A standard style that differs from Normal, for example a custom body style, is shown
            // by its own name. If the two names are equal, the translated "Normal" caption is used
            // instead.
            if (standardStyleName != Utils.GetLocalizedStyleNameFromBuiltInStyle(WdBuiltinStyle.wdStyleNormal))
              return standardStyleName;
            return LanguageManager.GetTranslation(58, "Normal");
          case "BtnPlainParagraph":
            return LanguageManager.GetTranslation(59, "Plain");
          // Heading captions are built by concatenation, for example translation 60 plus " 1 "
          // plus translation 62 gives "Heading 1 Centered" under the English defaults. The digits
          // themselves are never translated.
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
          case "BtnReferenceAParagraph":
            // The "[a]" suffix is appended literally after the translated word, so it appears the
            // same in every language.
            return LanguageManager.GetTranslation(65, "Reference") + " [a]";
          case "BtnQuoteParagraph":
            return LanguageManager.GetTranslation(66, "Quote");
          // The no-indent caption follows the same settings-first pattern as the normal paragraph.
          // It reads StandardIndentStyleDisplayName in the active document's language, and returns
          // any non-null value unchanged.
          case "BtnNoIndent":
            var defaultIndentLabel = SettingsManager.GetSetting("StandardIndentStyleDisplayName", $"Styles",
              parameters: null, languageCode: MLanguageUtil.ActiveDocumentLanguage);
            if (defaultIndentLabel != null) return defaultIndentLabel;
            // Unlike the normal-paragraph case, there is no style-name stage here. A missing
            // setting goes straight to the translated "No Indent".
            return LanguageManager.GetTranslation(68, "No Indent");
          case "BtnFirstLineIndentDot5":
            // Decimal measures such as " 0.5" and " 1.5" go through
            // LanguageManager.TranslateNumber before being appended to the caption. Whole numbers
            // such as " 1" and " 2" are appended as literal text.
            return LanguageManager.GetTranslation(69, "First Line Indent") + LanguageManager.TranslateNumber(" 0.5");
          case "BtnFirstLineIndent1":
            // The leading space is part of the appended string, so the result reads "First Line
            // Indent 1" under the English defaults.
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
          case "GroupDocumentAssembly": // Group inside document group
            return LanguageManager.GetTranslation(50, "Assemble");
          case "DocumentAssemblyHomeGroup": // Group inside document group
            return LanguageManager.GetTranslation(50, "Assemble");
          case "GroupStyleAndFormatting":  // Group inside document group
            return LanguageManager.GetTranslation(56, "Style and Format");
          case "BtnSingleSpacing":
            return LanguageManager.GetTranslation(77, "Single Spacing");
          case "Btn1dot5Spacing":
            // This caption's fallback includes its digits, so the number comes from the
            // translation itself rather than from TranslateNumber.
            return LanguageManager.GetTranslation(985, "1.5 Spacing");
          case "BtnDoubleSpacing":
            return LanguageManager.GetTranslation(79, "Double Spacing");
          case "BtnInsertContacts": // Format tab -> Letter group
            return LanguageManager.GetTranslation(771, "Contacts");
          case "BtnAddRecipient": // Format tab -> Letter group
            return LanguageManager.GetTranslation(772, "Add Recipient");
          case "InsertEntity": // Insert tab
            return LanguageManager.GetTranslation(816, "Insert Entity");
          // Stacked case labels map both the Insert/Format ID and the Home ID to one translation,
          // so those buttons always share a caption.
          case "ExpandRowBtn":  // insert > entity; format > entity
          case "HomeExpandRowBtn": // home > entity
            return LanguageManager.GetTranslation(826, "Expand row");
          case "AddThirdPartyBtn":  // insert > entity; format > entity
          case "HomeAddThirdPartyBtn": // home > entity
            return LanguageManager.GetTranslation(827, "Add Third Party");
          // This caption is a fixed English string, not a translation lookup, so it does not
          // change with the language setting.
          case "BtnExtractNumberingSchemes":
            return "Extract Numbering Schemes";
          case "MenuSymbols":
            return LanguageManager.GetTranslation(1075, "Symbol");
          // Finalize Document is the last fixed ID. Any ID not listed in the switch leaves it
          // without a return and reaches the null below.
          case "BtnFinalizeDocument":
            return LanguageManager.GetTranslation(1093, "Finalize Document");
        }
        }
        // Reached for a null control, or for an ID that matched no custom style list and no switch
        // case. Custom-prefixed IDs with no matching style also end here.
        return null;
      }, string.Empty);
    }
    #endregion
	}
}
