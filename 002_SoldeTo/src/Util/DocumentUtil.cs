/*
 * Static helpers over the Word interop model for the add-in: reading the active document,
 * selection and lists, replacing one style with another across the body, saving a copy through
 * IPersistFile, gathering content controls from body, headers and footers, and guiding the user
 * through converting documents whose compatibility mode or save format is too old. Most helpers
 * reach Word through Globals.ThisAddIn.Application and act on whichever document is active at call
 * time. ShowCompatibilityModeErrorPreventive hands ShowCompatibilityModeError a Task that only the
 * Yes path runs. Its caller learns from this whether to go on.
 */
using System.Collections.Generic;
using SoldeTo.Windows;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using System.Runtime.InteropServices;
using SoldeTo.Windows.ParagraphNumbering;
using System.IO;
using System;
using CommandBarControl = Microsoft.Office.Core.CommandBarControl;
using CommandBars = Microsoft.Office.Core.CommandBars;
using Word = Microsoft.Office.Interop.Word;

namespace SoldeTo.Util
{
    internal static class DocumentUtil
    {
        /// <summary>
        /// Returns null whenever reading ActiveDocument throws, as Word does with no document open;
        /// several helpers below dereference the result without checking.
        /// </summary>
        public static Document GetActiveDocument()
        {
            try
            {
                return Globals.ThisAddIn.Application.ActiveDocument;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Type.Missing skips the Type argument, so only the numeric Id filters the search across
        /// the active document's command bars.
        /// </summary>
        public static CommandBarControl GetCommandBarControlWithId(int controlBarControlId)
        {
            CommandBars commandBars = GetActiveDocument().CommandBars;

            return commandBars.FindControl(Type.Missing, Id: controlBarControlId);
        }

        /// <summary>
        /// Does nothing unless both styles exist; otherwise runs a formatting-only Find over the
        /// whole document content with Replace set to wdReplaceAll, switching every range in the
        /// original style to the replacement.
        /// </summary>
        public static void ReplaceStyle(string originalStyleName, string replacementStyleName)
        {
            if (ListTemplateUtil.CheckStyleExists(originalStyleName) &&
                ListTemplateUtil.CheckStyleExists(replacementStyleName))
            {

                // Paired with StaticCustomUndoRecord.Start at the end; an early return added in
                // between would leave the record stopped.
                StaticCustomUndoRecord.Stop(false);

                object findText = originalStyleName; //note: object parameters must be passed by ref...
                object replaceText = replacementStyleName; //(an anonymous object will not work...)	
                Range range = GetActiveDocument().Content;

                Find f = range.Find;
                f.ClearFormatting();
                f.set_Style(ref findText);
                f.Replacement.ClearFormatting();
                f.Replacement.set_Style(ref replaceText);
                // Format must be true for the style settings above to take part; with no FindText
                // given, only the style is matched.
                f.Format = true;

                f.Forward = true;
                // Direction, format and styles are already set on the Find object, so only Replace
                // is passed and every other argument stays Type.Missing, leaving those settings in
                // effect.
                object replaceAll = WdReplace.wdReplaceAll;
                object missing = Type.Missing;

                f.Execute(
                    ref missing, //FindText
                    ref missing, //MatchCase
                    ref missing, //MatchWholeWord
                    ref missing, //MatchWildcards
                    ref missing, //MatchSoundsLike
                    ref missing, //MatchAllWordForms
                    ref missing, //Forward
                    ref missing, //Wrap
                    ref missing, //Format
                    ref missing, //ReplaceWith
                    ref replaceAll, //Replace
                    ref missing, //MatchKashida
                    ref missing, //MatchDiacritics
                    ref missing, //MatchAlefHamza
                    ref missing //MatchControl
                );

                StaticCustomUndoRecord.Start();
            }
        }

        public static bool IsZeroLengthSelection()
        {
            // Working on a duplicate leaves the visible selection untouched; equal Start and End
            // means an insertion point with nothing selected.
            Word.Range selectionRange = GetApplication().Selection.Range.Duplicate;

            return selectionRange.Start == selectionRange.End;
        }

        /// <summary>
        /// Gets the first list in selection.
        /// </summary>
        public static Microsoft.Office.Interop.Word.List GetFirstListInSelection()
        {
            Microsoft.Office.Interop.Word.Application application = GetApplication();

            Word.Range selectionRange = application.Selection.Range.Duplicate;
            int selectionStart = selectionRange.Start;
            int selectionEnd = selectionRange.End;

            // Lists are checked in the order the collection enumerates them. Example: list 100–200
            // matches selection 150–300 by the second test and 50–150 by the third, but a
            // selection 50–300 that wholly encloses it matches none.
            foreach (Microsoft.Office.Interop.Word.List l in application.ActiveDocument.Lists)
            {
                //the selection may belong to the list or may partially cover the list

                if (l.Range.Start == selectionStart || ((l.Range.Start < selectionStart && l.Range.End >= selectionStart)) || ((l.Range.Start < selectionEnd && l.Range.End >= selectionEnd)))
                {
                    return l;
                }
            }

            // Null when no list passes any test, including a document with no lists.
            return null;
        }

        /// <summary>
        /// Save with fRemember false writes the file without the document adopting the new path as
        /// its own. Without a path, a fresh random subfolder of the temp folder is created and a
        /// random name inside it used; the path written is returned either way.
        /// </summary>
        public static string SaveCopyAs(string fullDocumentPath = null)
        {
            System.Runtime.InteropServices.ComTypes.IPersistFile persistFile = (System.Runtime.InteropServices.ComTypes.IPersistFile)Globals.ThisAddIn.Application.ActiveDocument;

            if (string.IsNullOrWhiteSpace(fullDocumentPath))
            {
                string tempFolderPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                Directory.CreateDirectory(tempFolderPath);
                // GetRandomFileName also supplies a random extension, so the file name carries no
                // Word extension.
                fullDocumentPath = Path.Combine(tempFolderPath, Path.GetRandomFileName());
            }
            
            persistFile.Save(fullDocumentPath, false);
            // SaveCompleted tells the document the save has finished, as IPersistFile expects
            // after Save.
            persistFile.SaveCompleted(fullDocumentPath);

            return fullDocumentPath;
        }

        public static bool DocumentContainsLists()
        {
            return GetActiveDocument().Lists.Count > 0;
        }

        /// <summary>
        /// Gets the current editor Selection..
        /// </summary>
        public static Selection GetSelection()
        {
            return Globals.ThisAddIn.Application.Selection;
        }

        public static Microsoft.Office.Interop.Word.Range GetCollapsedSelectionRange()
        {
            Microsoft.Office.Interop.Word.Range collapsedSelectionRange = Globals.ThisAddIn.Application.Selection.Range.Duplicate;
            // Collapse with no argument collapses to the start, giving an insertion point at the
            // beginning of the selection.
            collapsedSelectionRange.Collapse();
            return collapsedSelectionRange;
        }

        /// <summary>
        /// Reading Last Save Time throws a COMException when Word has no value for it, such as for
        /// a never-saved document; that case yields false and default(DateTime).
        /// </summary>
        public static bool TryGetDateLastSaved(out DateTime dateLastSaved)
        {
            try
            {
                dateLastSaved = GetDocumentProperties()[WdBuiltInProperty.wdPropertyTimeLastSaved].Value;
                return true;
            }
            catch (COMException)
            {
                dateLastSaved = default(DateTime);
                return false;
            }
        }

        public static bool TryGetWordAuthor(out string author)
        {
            // Set first so the out parameter is already assigned when the read fails and false is
            // returned.
            author = string.Empty;
            try
            {
                author = GetDocumentProperties()[WdBuiltInProperty.wdPropertyLastAuthor].Value;
                return true;
            }
            catch (COMException)
            {
                return false;
            }
        }

        public static DocumentProperties GetDocumentProperties()
        {
            return GetActiveDocument().BuiltInDocumentProperties;
        }

        public static string GetDocumentName()
        {
            return GetActiveDocument().Name;
        }

        /// <summary>
        /// Order is each section's primary, first-page and even-page headers, then the same three
        /// footers, then the document's own ContentControls collection.
        /// </summary>
        public static List<ContentControl> GetAllContentControls()
        {
            List<ContentControl> items = new List<ContentControl>();
            items.AddRange(GetHeaderFooterContentControls(WdHeaderFooterIndex.wdHeaderFooterPrimary));
            items.AddRange(GetHeaderFooterContentControls(WdHeaderFooterIndex.wdHeaderFooterFirstPage));
            items.AddRange(GetHeaderFooterContentControls(WdHeaderFooterIndex.wdHeaderFooterEvenPages));
            items.AddRange(GetHeaderFooterContentControls(WdHeaderFooterIndex.wdHeaderFooterPrimary, false));
            items.AddRange(GetHeaderFooterContentControls(WdHeaderFooterIndex.wdHeaderFooterFirstPage, false));
            items.AddRange(GetHeaderFooterContentControls(WdHeaderFooterIndex.wdHeaderFooterEvenPages, false));
            foreach (ContentControl item in GetActiveDocument().ContentControls)
            {
                items.Add(item);
            }
            return items;
        }

        public static bool IsDocumentSaved()
        {
            try
            {
                // Same property read as TryGetDateLastSaved; only whether it throws matters, the
                // value is discarded.
                var test = GetDocumentProperties()[WdBuiltInProperty.wdPropertyTimeLastSaved].Value;
                return true;
            }
            catch (COMException)
            {
                return false;
            }
        }

        private static List<ContentControl> GetHeaderFooterContentControls(WdHeaderFooterIndex headerIndex, bool fromHeader = true)
        {
            List<ContentControl> items = new List<ContentControl>();
            foreach (Section sec in GetActiveDocument().Sections)
            {
                // fromHeader picks Headers or Footers; results follow section order, then each
                // range's control order.
                HeaderFooter headerFooter = fromHeader ? sec.Headers[headerIndex] : sec.Footers[headerIndex];
                foreach (ContentControl item in headerFooter.Range.ContentControls)
                {
                    items.Add(item);
                }
            }
            return items;
        }

        public static bool IsCursorInsideTable()
        {
            return GetSelection().Range.Tables.Count > 0;
        }

        /// <summary>
        /// A null or empty name does nothing. The style goes through the Format Style dialog
        /// executed without display, then, unless characterStyle is true, is also set directly on
        /// the selection's first paragraph; failures of that second step are swallowed.
        /// </summary>
        public static void ApplyStyleToSelection(string paragraphStyleName, bool characterStyle = false)
        {
            if (!string.IsNullOrEmpty(paragraphStyleName))
            {
                dynamic d = Globals.ThisAddIn.Application.Dialogs[WdWordDialog.wdDialogFormatStyle];
                d.Name = paragraphStyleName;
                d.Execute();

                if (!characterStyle)
                {
                    Range r = Globals.ThisAddIn.Application.ActiveWindow.Selection.Range;

                    try
                    {
                        r.Paragraphs.First.set_Style(paragraphStyleName);
                    }
                    catch { }
                }
                
            }
        }

        /// <summary>
        /// True when there is no document or it is at least Word 2010 compatibility and saved in an
        /// XML format other than PDF or XPS. Otherwise true comes back only if the conversion flow
        /// ran the handed task.
        /// </summary>
        public static bool ShowCompatibilityModeErrorPreventive()
        {
            var doc = DocumentUtil.GetActiveDocument();

            if (doc != null)
            {
                var compatibilityMode = doc.CompatibilityMode < (int)WdCompatibilityMode.wdWord2010;
                var saveFormat = doc.SaveFormat < (int)WdSaveFormat.wdFormatXMLDocument || doc.SaveFormat == (int)WdSaveFormat.wdFormatPDF || doc.SaveFormat == (int)WdSaveFormat.wdFormatXPS;

                if(compatibilityMode || saveFormat)
                {
                    var wait = false;
                    // The task is never started on its own; if ShowCompatibilityModeError runs it
                    // synchronously, the lambda sets wait before it is read.
                    DocumentUtil.ShowCompatibilityModeError(new System.Threading.Tasks.Task(() => wait = true));
                    return wait;
                }
            }

            return true;
        }

        /// <summary>
        /// Acts only if WarnCompatibilityMode is on (default true). With AskConvertOldDocs off
        /// (default false) it just shows a message; with it on it asks, and on Yes converts the
        /// active document. ScreenUpdating is set back to true on every path except after Yes.
        /// </summary>
        public static void ShowCompatibilityModeError(System.Threading.Tasks.Task task = null)
        {
            if (SettingsManager.GetGeneralSettingAsBool("WarnCompatibilityMode", true))
            {
                if (!SettingsManager.GetGeneralSettingAsBool("AskConvertOldDocs", false))
                {
                    Message_WPF message = new Message_WPF("Content controls cannot be added in Compatibility Mode.");
                    message.ShowDialog();
                    ThisAddIn.Instance.Application.ScreenUpdating = true;
                    return;
                }
                else
                {
                    VelvirenConfirmationWindow window = new VelvirenConfirmationWindow(SoldeTo.Common.Language.LanguageManager.GetTranslation(691, "This tool is not compatible with the current document. Do you want to convert the document format?"), null, System.Windows.MessageBoxButton.YesNo);
                    window.ShowDialog();

                    if (window.Result == System.Windows.MessageBoxResult.Yes)
                    {
                        object obj = System.Reflection.Missing.Value;

                        // Read before Convert changes the mode; only documents below Word 2007
                        // compatibility get the table indent change below.
                        var mode14 = false;
                        var document = DocumentUtil.GetActiveDocument();
                        if (document != null)
                        {
                            if (document.CompatibilityMode < (int)WdCompatibilityMode.wdWord2010)
                            {
                                if (document.CompatibilityMode < (int)WdCompatibilityMode.wdWord2007)
                                {
                                    mode14 = true;
                                }
                                document.Convert();
                            }


                            if (document.SaveFormat < (int)WdSaveFormat.wdFormatXMLDocument || document.SaveFormat == (int)WdSaveFormat.wdFormatPDF || document.SaveFormat == (int)WdSaveFormat.wdFormatXPS)
                            {
                                // ChangeExtension keeps folder and base name, so report.doc
                                // becomes report.docx; SaveAs then makes that file the open
                                // document.
                                string saveName = Path.ChangeExtension(document.FullName, ".docx");
                                document.SaveAs(saveName, WdSaveFormat.wdFormatXMLDocument, obj, obj, obj, obj, obj, obj, obj, obj, obj, obj, obj, obj, obj, obj);
                            }

                            if (mode14)
                            {
                                //remove negative indents
                                foreach (Table table in document.Tables)
                                {
                                    // Each table's rows get the negated left padding as indent,
                                    // e.g. padding 5.4 pt gives LeftIndent -5.4 pt.
                                    table.Rows.LeftIndent = table.LeftPadding * -1.0F;
                                }

                            }

                            // Reached only after Yes with an active document, whether or not
                            // anything needed converting; this is what the preventive check's
                            // return value reflects.
                            if (task != null)
                            {
                                task.RunSynchronously();
                            }
                        }
                    }
                    else
                    {
                        ThisAddIn.Instance.Application.ScreenUpdating = true;
                        return;
                    }
                }
            }
            else
            {
                ThisAddIn.Instance.Application.ScreenUpdating = true;
                return;
            }
        }

        public static bool IsNewDocument(this Document document)
        {
            // Extension method: new means Word reports no folder path and no file exists at
            // FullName.
            return string.IsNullOrEmpty(document.Path) && !File.Exists(document.FullName);
        }

        private static Microsoft.Office.Interop.Word.Application GetApplication()
        {
            return Globals.ThisAddIn.Application;
        }

        /// <summary>
        /// Two styles are equal when their NameLocal strings match by ordinal, case-sensitive
        /// comparison; a null name hashes to 0, matching how Equals treats two null names.
        /// </summary>
        public class StyleNameEqualityComparer : IEqualityComparer<Style>
        {
            public bool Equals(Style x, Style y)
            {
                return x.NameLocal == y.NameLocal;
            }

            public int GetHashCode(Style obj)
            {
                string name = obj.NameLocal;
                return name == null ? 0 : name.GetHashCode();
            }
        }

        public static List<string> GetAllListTemplatesNames()
        {
            // Names follow ListTemplates enumeration order, and duplicate names are kept.
            List<string> names = new List<string>();
            foreach (ListTemplate listTemplate in ThisAddIn.Instance.Application.ActiveDocument.ListTemplates)
            {
                names.Add(listTemplate.Name);
            }

            return names;
        }
    }

}
