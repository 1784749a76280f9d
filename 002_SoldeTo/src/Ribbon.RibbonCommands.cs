/*
 * Ribbon command handlers that act on the active Word document through the interop API. Most
 * commands run only when Login.AssureLogin returns a value; a null result ends them with nothing
 * done. After that check they hand off to a second method that does the work, such as inserting
 * prompt symbols, restyling fonts, removing an empty last section or refreshing dates. Commands
 * that open a modal window hide the paragraph-numbering toolbar window first and restore it
 * afterwards. The small nested classes at the end each hold a ribbon and a control for one
 * enablement or visibility check, and each check returns false until the add-in instance exists
 * and its startup has completed.
 */
using SoldeTo.Addenda;
using SoldeTo.Common;
using SoldeTo.Common.General;
using SoldeTo.Common.Language;
using SoldeTo.MultiLanguage;
using SoldeTo.TaskPaneControls;
using SoldeTo.Util;
using SoldeTo.Windows;
using SoldeTo.Windows.ParagraphNumbering;
using SoldeTo.Windows.ParagraphNumbering.Util;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using Microsoft.WindowsAPICodePack.Dialogs;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Application = Microsoft.Office.Interop.Word.Application;
using ComboBoxItem = System.Windows.Controls.ComboBoxItem;
using CustomTaskPane = Microsoft.Office.Tools.CustomTaskPane;
using Document = Microsoft.Office.Interop.Word.Document;
using Range = Microsoft.Office.Interop.Word.Range;
using Task = System.Threading.Tasks.Task;

namespace SoldeTo
{
	public partial class Ribbon : IRibbonExtensibility
	{
		internal sealed partial class RibbonCommands
		{
			/// <summary>
			/// Prints only the page that holds the insertion point, and does nothing when there is
			/// no active document.
			/// </summary>
			internal void PrintCurrentPage()
			{
				Document document = ThisAddIn.Instance.Application.ActiveDocument;
				if (document == null)
				{
					return;
				}
				// PrintOut takes all eighteen arguments by reference as objects, so each one needs
				// its own variable; Missing.Value leaves a position at Word's default, and only
				// the third position (Range) is set, to wdPrintCurrentPage.
				object reference = Missing.Value;
				object reference2 = Missing.Value;
				object reference3 = WdPrintOutRange.wdPrintCurrentPage;
				object reference4 = Missing.Value;
				object reference5 = Missing.Value;
				object reference6 = Missing.Value;
				object reference7 = Missing.Value;
				object reference8 = Missing.Value;
				object reference9 = Missing.Value;
				object reference10 = Missing.Value;
				object reference11 = Missing.Value;
				object reference12 = Missing.Value;
				object reference13 = Missing.Value;
				object reference14 = Missing.Value;
				object reference15 = Missing.Value;
				object reference16 = Missing.Value;
				object reference17 = Missing.Value;
				object reference18 = Missing.Value;
				((_Document)document).PrintOut(ref reference, ref reference2, ref reference3, ref reference4, ref reference5, ref reference6, ref reference7, ref reference8, ref reference9, ref reference10, ref reference11, ref reference12, ref reference13, ref reference14, ref reference15, ref reference16, ref reference17, ref reference18);
			}

			internal void InsertPromptSymbols()
			{
				// The command goes on only when the licence check returns a value.
				if (!Login.AssureLogin(OperationType.PromptSymbol).HasValue)
				{
					return;
				}
				InsertPromptSymbolsAtSelection();
			}

			/// <summary>
			/// The prompt symbols, in the prompt style, at the selection:
			/// what the command runs once the licence check has passed.
			/// </summary>
			internal void InsertPromptSymbolsAtSelection()
			{
				Style orCreatePromptStyle = Utils.GetOrCreatePromptStyle();
				// A missing setting gives null, and null never equals "true", so the selection is
				// kept unless the setting reads "true" in any letter case.
				bool deleteSelection = SettingsManager.GetSetting("DeleteSelOnInsert", "PromptBullets")?.ToLower() == "true";
				Range range = ThisAddIn.Instance.Application.ActiveWindow.Selection.Range;
				object direction;
				// With deletion on, the selected text is cleared and the range shrinks to that
				// point; otherwise the range collapses to its end, so the selected text stays and
				// the symbols go after it.
				if (deleteSelection)
				{
					range.Text = "";
				}
				else
				{
					direction = WdCollapseDirection.wdCollapseEnd;
					range.Collapse(ref direction);
				}
				range.Select();
				// The space is inserted after the selection, and the prompt style is then applied
				// to the selection.
				ThisAddIn.Instance.Application.ActiveWindow.Selection.InsertAfter(" ");
				Selection selection = ThisAddIn.Instance.Application.ActiveWindow.Selection;
				object promptStyle = orCreatePromptStyle;
				selection.set_Style(ref promptStyle);
				// The flag is read before the symbols are fetched; when it was set, the symbols
				// just added are deleted with the range and then added a second time.
				bool firstUse = PromptSymbol.FirstUse;
				List<PromptSymbol> promptSymbols = PromptSymbol.GetPromptSymbols();
				AddPromptSymbols(range, promptSymbols);
				if (firstUse)
				{
					// With Unit and Count left missing, Range.Delete removes the range's contents.
					object obj = Missing.Value;
					object reference = Missing.Value;
					range.Delete(ref obj, ref reference);
					AddPromptSymbols(range, promptSymbols);
				}
				// The prompt style is applied again only when the range's style has a different
				// local name; the object variable 'direction' is reused here because set_Style
				// takes a ref object.
				if ((range.get_Style() as Style).NameLocal != orCreatePromptStyle.NameLocal)
				{
					direction = orCreatePromptStyle;
					range.set_Style(ref direction);
				}
				// The selection is read again, collapsed to its end and has its direct font
				// formatting reset, so typing continues after the insert in the style's own font.
				selection = ThisAddIn.Instance.Application.ActiveWindow.Selection;
				direction = WdCollapseDirection.wdCollapseEnd;
				selection.Collapse(ref direction);
				ThisAddIn.Instance.Application.ActiveWindow.Selection.Font.Reset();
			}

			/// <summary>
			/// Matches a title of exactly "Custom Recipient Block" or "Custom Recipient Block -
			/// Copy"; the comparison is ordinal and case-sensitive.
			/// </summary>
			internal bool IsCustomRecipientBlockOrCopy(ContentControl x)
			{
				if (!(x.Title == "Custom Recipient Block"))
				{
					return x.Title == "Custom Recipient Block - Copy";
				}
				return true;
			}

			internal bool IsCustomRecipientBlockCopy(ContentControl x)
			{
				return x.Title == "Custom Recipient Block - Copy";
			}

			internal bool IsCustomRecipientBlock(ContentControl x)
			{
				return x.Title == "Custom Recipient Block";
			}

			internal bool IsCopiedRecipientBlock(ContentControl x)
			{
				return x.Title == "Custom Recipient Block - Copy";
			}

			/// <summary>
			/// Both checks must pass: the tag must be exactly "LX-TEMPLATE" in upper case, and the
			/// title must be one of the four "To" titles.
			/// </summary>
			internal bool IsRecipientContentControl(ContentControl x)
			{
				return x.Tag == "LX-TEMPLATE" && (x.Title == "To" || x.Title == "To (Company)" || x.Title == "To (Fax Number)" || x.Title == "To (Phone Number)");
			}

			internal void ApplyDocumentFont()
			{
				if (!Login.AssureLogin(OperationType.FAE).HasValue)
				{
					return;
				}
				ChooseDocumentFont();
			}

			/// <summary>
			/// The window that asks for the font, in a method of its own so that a host without WPF
			/// still reaches it past the licence check.
			/// </summary>
			private void ChooseDocumentFont()
			{
				// The toolbar window is restored whether the dialog ended with OK or not.
				ParagraphNumberingToolbarManager.Instance.EnsureWindowIsHidden();
				DocumentFontDialog documentFontDialog = new DocumentFontDialog();
				documentFontDialog.ShowDialog();
				ParagraphNumberingToolbarManager.Instance.RestoreWindowIfNecessary();
				if (documentFontDialog.Ok)
				{
					// The size comes from the text of the selected item, so "11" gives 11; an
					// AllStyles box with no checked value counts as unchecked.
					string fontName = (documentFontDialog.FontComboBox.SelectedItem as ComboBoxItem).Content as string;
					int size = int.Parse((documentFontDialog.SizeComboBox.SelectedItem as ComboBoxItem).Content as string);
					ApplyDocumentFont(fontName, size, documentFontDialog.AllStyles.IsChecked.GetValueOrDefault());
				}
			}

			/// <summary>
			/// What the dialog's OK leads to: the font name and size set on the styles, all of them or
			/// only Normal and those based on it.
			/// </summary>
			internal void ApplyDocumentFont(string fontName, int size, bool allStyles)
			{
				// Each of the four settings is a comma-separated list that is lower-cased, split,
				// trimmed and unescaped, so "Title, Subtitle" becomes "title" and "subtitle". The
				// two size settings are skipped only when null, while the two name settings are
				// also skipped when blank.
				string sizeStylesSetting = SettingsManager.GetSetting("KeepDocumentFontSize", "Tools");
				List<string> keepSizeStyles;
				if (sizeStylesSetting != null)
				{
					sizeStylesSetting = sizeStylesSetting.ToLower();
					keepSizeStyles = SettingsManager.UnescapeCommaCharacter(sizeStylesSetting.Split(',').Select((string str) => str.Trim()).ToArray()).ToList();
				}
				else
				{
					keepSizeStyles = new List<string>();
				}
				string sizeBaseStylesSetting = SettingsManager.GetSetting("KeepDocumentFontSizeBaseStyles", "Tools");
				List<string> keepSizeBaseStyles;
				if (sizeBaseStylesSetting != null)
				{
					sizeBaseStylesSetting = sizeBaseStylesSetting.ToLower();
					keepSizeBaseStyles = SettingsManager.UnescapeCommaCharacter(sizeBaseStylesSetting.Split(',').Select((string str) => str.Trim()).ToArray()).ToList();
				}
				else
				{
					keepSizeBaseStyles = new List<string>();
				}
				string nameStylesSetting = SettingsManager.GetSetting("KeepDocumentFontName", "Tools");
				List<string> keepNameStyles;
				if (!string.IsNullOrWhiteSpace(nameStylesSetting))
				{
					nameStylesSetting = nameStylesSetting.ToLower();
					keepNameStyles = SettingsManager.UnescapeCommaCharacter(nameStylesSetting.Split(',').Select((string str) => str.Trim()).ToArray()).ToList();
				}
				else
				{
					keepNameStyles = new List<string>();
				}
				string nameBaseStylesSetting = SettingsManager.GetSetting("KeepDocumentFontNameBaseStyles", "Tools");
				List<string> keepNameBaseStyles;
				if (!string.IsNullOrWhiteSpace(nameBaseStylesSetting))
				{
					nameBaseStylesSetting = nameBaseStylesSetting.ToLower();
					keepNameBaseStyles = SettingsManager.UnescapeCommaCharacter(nameBaseStylesSetting.Split(',').Select((string str) => str.Trim()).ToArray()).ToList();
				}
				else
				{
					keepNameBaseStyles = new List<string>();
				}
				// The styles are copied into a list before the loop changes their fonts.
				List<Style> styles = new List<Style>(ThisAddIn.Instance.Application.ActiveDocument.Styles.Cast<Style>());
				if (allStyles)
				{
					foreach (Style item in styles)
					{
						string styleName = item.NameLocal?.ToLower();
						Style baseStyle = item.get_BaseStyle() as Style;
						// Normal has no base style and is changed too, its missing base style
						// counting as an empty name; other styles with no base style are skipped.
						string baseStyleName = baseStyle?.NameLocal?.ToLower() ?? string.Empty;
						// Styles with no local name are skipped, and so is every style with no
						// base style except Normal, whose localized name is compared in lower
						// case.
						if (styleName == null || (baseStyle == null && styleName != Utils.GetLocalizedStyleNameFromBuiltInStyle(WdBuiltinStyle.wdStyleNormal).ToLower()))
						{
							continue;
						}
						// A style whose own name or base style name starts with "heading" keeps
						// its size but can still take the new font name; for example, "heading 1"
						// gets the font but keeps its size.
						bool notHeading = styleName.IndexOf("heading") != 0 && baseStyleName.IndexOf("heading") != 0;
						// A match in either size list skips the style entirely, so it keeps its
						// font name as well as its size; the base-style size list matches the
						// style's own name or its direct base.
						if (keepSizeStyles.Contains(styleName) || keepSizeBaseStyles.Contains(styleName) || keepSizeBaseStyles.Contains(baseStyleName))
						{
							continue;
						}
						// Only character, linked, paragraph and paragraph-only styles change;
						// table and list styles are left alone.
						if (item.Type != WdStyleType.wdStyleTypeCharacter && item.Type != WdStyleType.wdStyleTypeLinked && item.Type != WdStyleType.wdStyleTypeParagraph && item.Type != WdStyleType.wdStyleTypeParagraphOnly)
						{
							continue;
						}
						// The name lists block only the font name; the size can still change
						// below.
						if (!keepNameStyles.Contains(styleName) && !keepNameBaseStyles.Contains(styleName) && !keepNameBaseStyles.Contains(baseStyleName))
						{
							item.Font.Name = fontName;
							// The style's numbering font is set through Utils, alongside the style
							// font.
							Utils.SetNumberingFontName(item, fontName);
						}
						if (notHeading)
						{
							item.Font.Size = size;
							Utils.SetNumberingFontSize(item, size);
						}
					}
				}
				else
				{
					foreach (Style item in styles)
					{
						string styleName = item.NameLocal?.ToLower();
						Style baseStyle = item.get_BaseStyle() as Style;
						// Normal has no base style; it is still changed, so a missing base
						// style counts as an empty name here.
						string baseStyleName = baseStyle?.NameLocal?.ToLower() ?? string.Empty;
						if (styleName == null)
						{
							continue;
						}
						bool notHeading = styleName.IndexOf("heading") != 0 && baseStyleName.IndexOf("heading") != 0;
						if (keepSizeStyles.Contains(styleName) || keepSizeBaseStyles.Contains(styleName) || keepSizeBaseStyles.Contains(baseStyleName))
						{
							continue;
						}
						if (item.Type != WdStyleType.wdStyleTypeCharacter && item.Type != WdStyleType.wdStyleTypeLinked && item.Type != WdStyleType.wdStyleTypeParagraph && item.Type != WdStyleType.wdStyleTypeParagraphOnly)
						{
							continue;
						}
						// Without "all styles", only Normal itself and styles whose direct base is
						// Normal change; a style based on Heading 1, which is in turn based on
						// Normal, is skipped.
						if (!(styleName == Utils.GetLocalizedStyleNameFromBuiltInStyle(WdBuiltinStyle.wdStyleNormal).ToLower()) && !(baseStyleName == Utils.GetLocalizedStyleNameFromBuiltInStyle(WdBuiltinStyle.wdStyleNormal).ToLower()))
						{
							continue;
						}
						if (!keepNameStyles.Contains(styleName) && !keepNameBaseStyles.Contains(styleName) && !keepNameBaseStyles.Contains(baseStyleName))
						{
							item.Font.Name = fontName;
							Utils.SetNumberingFontName(item, fontName);
						}
						if (notHeading)
						{
							item.Font.Size = size;
							Utils.SetNumberingFontSize(item, size);
						}
					}
				}
			}

			/// <summary>
			/// Each of these four helpers returns its argument with the outer whitespace removed; a
			/// null argument throws.
			/// </summary>
			internal string TrimFontSizeEntry(string str)
			{
				return str.Trim();
			}

			internal string TrimFontSizeBaseStyleEntry(string str)
			{
				return str.Trim();
			}

			internal string TrimFontNameEntry(string str)
			{
				return str.Trim();
			}

			internal string TrimFontNameBaseStyleEntry(string str)
			{
				return str.Trim();
			}

			/// <summary>
			/// True only for the key "double", compared exactly.
			/// </summary>
			internal bool IsDoubleEntry(KeyValuePair<string, string> kv)
			{
				return kv.Key == "double";
			}

			internal void RunAddendumCommand()
			{
				if (Login.AssureLogin(OperationType.Addendum).HasValue)
				{
					RunWordCrossReference();
				}
			}

			/// <summary>
			/// Word's cross-reference command, then the links to addenda underlined:
			/// what the command runs once the licence check has passed.
			/// </summary>
			internal void RunWordCrossReference()
			{
				// The temporary command bar "InfoTemp" is created in the Normal template; button
				// id 775 is executed, which the summary gives as Word's cross-reference command.
				// After the addenda links are underlined the bar is deleted, and the template is
				// marked as saved so Word treats it as unchanged.
				Application application = ThisAddIn.Instance.Application;
				application.CustomizationContext = application.NormalTemplate;
				CommandBar commandBar = application.CommandBars.Add("InfoTemp");
				commandBar.Controls.Add(MsoControlType.msoControlButton, 775).Execute();
				Utils.SetAddendaHyperlinkUnderline();
				commandBar.Delete();
				application.NormalTemplate.Saved = true;
			}

			internal void UpdateAddenda()
			{
				if (Login.AssureLogin(OperationType.UpdateAddenda).HasValue)
				{
					AddendaOptions options = new AddendaOptions();
					options.LoadOptionsFromRegistry();
					// The numbered addenda are updated first, then the indexes, then the
					// cross-references, and only after that every field in the document.
					Utils.UpdateNumeberedAddenda();
					Utils.UpdateAddendaIndexes();
					Utils.UpdateAddendaCrossReferences();
					foreach (Field field in ThisAddIn.Instance.Application.ActiveDocument.Fields)
					{
						try
						{
							// A field whose update throws is passed over, so the remaining fields
							// still update.
							field.Update();
						}
						catch
						{
						}
					}
				}
			}

			internal void ToggleBookmarks()
			{
				if (!Login.AssureLogin(OperationType.ShowHideBookmarks).HasValue)
				{
					return;
				}
				ToggleBookmarksView();
			}

			/// <summary>
			/// Shows or hides the bookmarks of the active document:
			/// what the command runs once the licence check has passed.
			/// </summary>
			internal void ToggleBookmarksView()
			{
				// The setting belongs to the view of the document's active window, so other
				// windows on the same document keep their own state.
				Document activeDocument = ThisAddIn.Instance.Application.ActiveDocument;
				if (activeDocument.ActiveWindow.View.ShowBookmarks)
				{
					activeDocument.ActiveWindow.View.ShowBookmarks = false;
				}
				else
				{
					activeDocument.ActiveWindow.View.ShowBookmarks = true;
				}
			}

			internal void ShowClosingAgenda()
			{
				if (Login.AssureLogin(OperationType.ClosingAgenda).HasValue)
				{
					Application application = ThisAddIn.Instance.Application;
					// The toolbar window is hidden before the document count is checked and
					// restored afterwards in both branches.
					ParagraphNumberingToolbarManager.Instance.EnsureWindowIsHidden();
					if (application.Documents.Count >= 1)
					{
						ShowClosingAgendaWindow();
					}
					else
					{
						// The translated text is used, with the English string as the fallback.
						ShowInformation(LanguageManager.GetTranslation(1127, "There is no document open."));
					}
					ParagraphNumberingToolbarManager.Instance.RestoreWindowIfNecessary();
				}
			}

			internal void DeleteEmptyLastSection()
			{
				if (!Login.AssureLogin(OperationType.EmptySectionDelete).HasValue)
				{
					return;
				}
				RemoveEmptyLastSection();
			}

			/// <summary>
			/// Removes the active document's last section when it is empty:
			/// what the command runs once the licence check has passed.
			/// </summary>
			internal void RemoveEmptyLastSection()
			{
				Document activeDocument = ThisAddIn.Instance.Application.ActiveDocument;
				// A document with one section is never changed.
				if (activeDocument.Sections.Count > 1)
				{
					Section section = activeDocument.Sections[activeDocument.Sections.Count];
					// Text that is empty or only whitespace, including paragraph marks, counts as
					// empty.
					if (string.IsNullOrWhiteSpace(section.Range.Text))
					{
						// The last section is linked to the previous one and takes its page setup
						// before the break is removed. In Word, the merged text takes the
						// formatting of the section after the removed break, so this keeps the
						// previous section's layout.
						Utils.SectionSetLinkToPrevious(section);
						Section previousSection = activeDocument.Sections[activeDocument.Sections.Count - 1];
						Utils.CopySectionPageSetup(previousSection, section);
						// A duplicate of the previous section's range is narrowed to its last
						// character, and that character is deleted only when it is the section
						// break "\f".
						Range range = previousSection.Range.Duplicate;
						range.Collapse(WdCollapseDirection.wdCollapseEnd);
						range.MoveStart(WdUnits.wdCharacter, -1);
						if (range.Text == "\f")
						{
							range.Delete();
						}
					}
				}
			}

			internal void UpdateDates()
			{
				if (!Login.AssureLogin(OperationType.ContentUpdate).HasValue)
				{
					return;
				}
				UpdateDateFieldsAndControls();
			}

			/// <summary>
			/// Today's date into the date fields and date controls:
			/// what the command runs once the licence check has passed.
			/// </summary>
			internal void UpdateDateFieldsAndControls()
			{
				// The culture name for date output comes from the language resource and is used
				// for every date written below.
				string resource = MLanguageUtil.GetResource(MLanguageResourceEnum.DateCultureID);
				Document activeDocument = ThisAddIn.Instance.Application.ActiveDocument;
				int updatedCount = 0;
				// Every DATE and CREATEDATE field is updated and counted, whether or not it has a
				// format.
				foreach (Field item in from x in activeDocument.Fields.Cast<Field>()
					where x.Type == WdFieldType.wdFieldDate || x.Type == WdFieldType.wdFieldCreateDate
					select x)
				{
					item.Update();
					updatedCount++;
					string fieldCode = item.Code.Text;
					// The format is the text between the first and last double quote of the field
					// code. A field without two distinct quotes keeps the result from Word's own
					// update.
					int firstQuote = fieldCode.IndexOf('"');
					int lastQuote = fieldCode.LastIndexOf('"');
					if (firstQuote < 0 || lastQuote <= firstQuote)
					{
						continue;
					}
					string dateTimeFormat = fieldCode.Substring(firstQuote + 1, lastQuote - firstQuote - 1);
					// For example, DATE \@ "h:mm am/pm" gives "h:mm tt", and in an en-US culture
					// the result reads "3:05 PM". Only the lower-case "am/pm" is replaced, and the
					// result is always the current time, including for CREATEDATE fields.
					dateTimeFormat = dateTimeFormat.Replace("am/pm", "tt");
					item.Result.Text = DateTime.Now.ToString(dateTimeFormat, CultureInfo.CreateSpecificCulture(resource));
				}
				foreach (ContentControl control in DocumentUtils.GetAllContentControls(activeDocument).Where((ContentControl x) => x.Title == "Date"))
				{
					// Both spellings of the tag are accepted here. Only date-picker and rich-text
					// controls are updated and counted.
					if (control.Tag == "LX-Template" || control.Tag == "LX-TEMPLATE")
					{
						if (control.Type == WdContentControlType.wdContentControlDate)
						{
							updatedCount++;
							// Date pickers are set to the Western calendar and filled using their
							// own display format; rich-text controls use the default date format
							// from Utils.
							control.DateCalendarType = WdCalendarType.wdCalendarWestern;
							string dateTimeFormat2 = control.DateDisplayFormat.Replace("am/pm", "tt");
							BaseUtils.UpdateContentControl(control, DateTime.Now.ToString(dateTimeFormat2, CultureInfo.CreateSpecificCulture(resource)));
						}
						if (control.Type == WdContentControlType.wdContentControlRichText)
						{
							updatedCount++;
							BaseUtils.UpdateContentControl(control, DateTime.Now.ToString(Utils.GetDefaultDateFormat(), CultureInfo.CreateSpecificCulture(resource)));
						}
					}
				}
				// The message appears only when no field or control was counted.
				if (updatedCount == 0)
				{
					ShowInformation(LanguageManager.GetTranslation(233, "No date found to update."));
				}
			}

			internal void ShowOnlineHelpGuide()
			{
				// The pane is created and shown whatever the check returns; each call makes a new
				// pane 375 wide, and the two commands that follow work the same way.
				AdminPanelWebApi.AssureLogin(OperationType.OnlineHelpGuide);
				CustomTaskPane customTaskPane = CustomTaskPaneUtil.CreateCustomTaskPane(VELVIREN, new OnlineHelpGuide());
				customTaskPane.Width = 375;
				customTaskPane.Visible = true;
			}

			internal void ShowHelpDownloads()
			{
				AdminPanelWebApi.AssureLogin(OperationType.HelpDownloads);
				CustomTaskPane customTaskPane = CustomTaskPaneUtil.CreateCustomTaskPane(VELVIREN, new HelpDownloads());
				customTaskPane.Width = 375;
				customTaskPane.Visible = true;
			}

			internal void ShowHelpVideos()
			{
				AdminPanelWebApi.AssureLogin(OperationType.HelpVideos);
				CustomTaskPane customTaskPane = CustomTaskPaneUtil.CreateCustomTaskPane(VELVIREN, new HelpVideos());
				customTaskPane.Width = 375;
				customTaskPane.Visible = true;
			}

			internal void ExportNumberingSchemes()
			{
				Dictionary<string, string> dictionary = new Dictionary<string, string>();
				using (new LoadingWindowWrapper(true))
				{
					// The schemes are synced from the document's list templates while the loading
					// window is shown, and the wrapper closes that window when the block ends.
					ParagraphNumberingSchemeManager.Instance.SyncWithListTemplatesFromDocument(true);
					foreach (object activeDocumentParagraphNumberingScheme in ParagraphNumberingSchemeManager.Instance.ActiveDocumentParagraphNumberingSchemes)
					{
						if (activeDocumentParagraphNumberingScheme is ParagraphNumberingScheme paragraphNumberingScheme)
						{
							// The undo stack is cleared before each scheme's levels are synced
							// against its list template, with only the differences applied.
							ThisAddIn.Instance.Application.ActiveDocument.UndoClear();
							paragraphNumberingScheme.SyncOnlyDifferences = true;
							ParagraphNumberingSchemeManager.SyncParagraphNumberingLevelsWithListTemplate(paragraphNumberingScheme, paragraphNumberingScheme.ToSync);
							// Schemes are keyed by name, so a later scheme with the same name
							// replaces the earlier one; null properties are left out of the
							// indented JSON.
							dictionary[paragraphNumberingScheme.Name] = JsonConvert.SerializeObject(paragraphNumberingScheme, Newtonsoft.Json.Formatting.Indented, new JsonSerializerSettings
							{
								NullValueHandling = NullValueHandling.Ignore
							});
						}
					}
				}
				CommonOpenFileDialog commonOpenFileDialog = new CommonOpenFileDialog();
				commonOpenFileDialog.IsFolderPicker = true;
				// Cancelling the folder picker writes no files, although the syncing above has
				// already run.
				if (commonOpenFileDialog.ShowDialog() != CommonFileDialogResult.Ok)
				{
					return;
				}
				int filesCreated = 0;
				foreach (KeyValuePair<string, string> item in dictionary)
				{
					try
					{
						// Each file is named after its scheme, e.g. "Main" becomes "Main.json" in
						// the chosen folder; Unicode control characters are removed from the text
						// before writing.
						File.WriteAllText(commonOpenFileDialog.FileName + "\\" + item.Key + ".json", BaseUtils.RemoveUnicodeControlCharacters(item.Value));
						filesCreated++;
					}
					catch (Exception e)
					{
						// A failed write is logged and not counted, so the summary shows how many
						// schemes were found against how many files were actually written.
						Common.Logger.Log("Could not save numbering scheme json with name " + item.Key);
						Common.Logger.LogException(e);
					}
				}
				new VelvirenInformationWindow($"Schemes found: {dictionary.Count}. \r\nJSON files created: {filesCreated}.", "Schemes extracted").ShowDialog();
			}
		}

		/// <summary>
		/// Holds a printer name; RestorePrinterAsync makes it Word's active printer again and
		/// ignores any exception. The method has no await, so it runs to completion before
		/// returning a finished task.
		/// </summary>
		private sealed class PrinterRestoreState
		{
			public string currentActivePrinter;

			internal async Task RestorePrinterAsync()
			{
				try
				{
					Globals.ThisAddIn.Application.ActivePrinter = currentActivePrinter;
				}
				catch (Exception)
				{
				}
			}
		}

		/// <summary>
		/// Decides whether a control that depends on the inform feature is enabled. It returns
		/// false before startup has completed, for a control with no Id, or for a hidden control.
		/// Otherwise it asks AdminPanelWebApi once and caches the answer in the ribbon's
		/// hasInformEnabled, so later checks reuse it.
		/// </summary>
		private sealed class InformEnabledCheck
		{
			public IRibbonControl control;

			public Ribbon ribbon;

			internal bool IsInformEnabled()
			{
				ThisAddIn instance = ThisAddIn.Instance;
				if (instance == null || !instance.startupCompleted)
				{
					return false;
				}
				if (control?.Id == null)
				{
					return false;
				}
				if (!ribbon.GetVisible(control.Id))
				{
					return false;
				}
				if (!ribbon.hasInformEnabled.HasValue)
				{
					ribbon.hasInformEnabled = AdminPanelWebApi.GetHasInform();
				}
				return ribbon.hasInformEnabled.Value;
			}
		}

		/// <summary>
		/// Returns true only when the inform feature is enabled, a document is open and its
		/// "FromInFORM" property is exactly "True".
		/// </summary>
		private sealed class FromInformCheck
		{
			public Ribbon ribbon;

			public IRibbonControl control;

			internal bool IsFromInform()
			{
				ThisAddIn instance = ThisAddIn.Instance;
				if (instance == null || !instance.startupCompleted || !ribbon.HasInformEnabled(control) || !ribbon.HasDocumentOpen())
				{
					return false;
				}
				return DocumentPropertyUtil.ReadProperty("FromInFORM") == "True";
			}
		}

		/// <summary>
		/// Returns true when the "LX-INFORM-ROWEXPANDED" property is absent from the document; a
		/// property with any value, even an empty one, gives false.
		/// </summary>
		private sealed class InformRowExpandedCheck
		{
			public Ribbon ribbon;

			public IRibbonControl control;

			internal bool IsRowNotExpanded()
			{
				ThisAddIn instance = ThisAddIn.Instance;
				if (instance == null || !instance.startupCompleted || !ribbon.HasInformEnabled(control) || !ribbon.HasDocumentOpen())
				{
					return false;
				}
				return DocumentPropertyUtil.ReadProperty("LX-INFORM-ROWEXPANDED") == null;
			}
		}

		/// <summary>
		/// The button shows when the control is visible, unless the "ShowDesignButtonForAdmins"
		/// setting is on and the current user is not an admin.
		/// </summary>
		private sealed class DesignButtonCheck
		{
			public Ribbon ribbon;

			public IRibbonControl control;

			internal bool IsDesignButtonVisible()
			{
				ThisAddIn instance = ThisAddIn.Instance;
				if (instance == null || !instance.startupCompleted)
				{
					return false;
				}
				if (!ribbon.GetVisible(control))
				{
					return false;
				}
				if (SettingsManager.GetSettingAsBool("ShowDesignButtonForAdmins", "General") && !AdminPanelWebApi.IsCurrentUserAdmin())
				{
					return false;
				}
				return true;
			}
		}

		private sealed partial class ControlContext
		{
			/// <summary>
			/// The same control and ribbon pair that the check classes above carry.
			/// </summary>
			public IRibbonControl control;

			public Ribbon ribbon;
		}
	}
}
