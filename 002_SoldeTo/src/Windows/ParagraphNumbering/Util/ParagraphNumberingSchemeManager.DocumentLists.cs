/*
 * Pairs each list in the active Word document with a list template taken from a caller-supplied
 * dictionary, keyed to the list's first paragraph. A list is matched first by its own template
 * name and, failing that, by the pieces of its first paragraph's style name. Two small helpers add
 * a scheme to either the firm-document or the synced scheme collection.
 */
using SoldeTo.Windows.ParagraphNumbering.Model;
using SoldeTo.Windows.ParagraphNumbering.Model.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Security.Policy;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Shapes;
using System.Windows.Threading;
using System.Xml.Serialization;
using Application = Microsoft.Office.Interop.Word.Application;
using Brushes = System.Windows.Media.Brushes;
using Button = System.Windows.Controls.Button;
using CheckBox = System.Windows.Controls.CheckBox;
using Clipboard = System.Windows.Clipboard;
using Cursor = System.Windows.Input.Cursor;
using Cursors = System.Windows.Input.Cursors;
using DataFormats = System.Windows.Forms.DataFormats;
using DataObject = System.Windows.Forms.DataObject;
using Ellipse = System.Windows.Shapes.Ellipse;
using Label = System.Windows.Controls.Label;
using MessageBox = System.Windows.MessageBox;
using MessageBoxButton = System.Windows.MessageBoxButton;
using MessageBoxImage = System.Windows.MessageBoxImage;
using MessageBoxResult = System.Windows.MessageBoxResult;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using Point = System.Windows.Point;
using Style = Microsoft.Office.Interop.Word.Style;
using TextAlignment = System.Windows.TextAlignment;
using Window = System.Windows.Window;

namespace SoldeTo.Windows.ParagraphNumbering.Util {
	public partial class ParagraphNumberingSchemeManager {

		/// <summary>
		/// The dictionary maps each template to style names. A list with no paragraphs or no match
		/// adds nothing, so the result can be shorter than the number of lists.
		/// </summary>
		public List<KeyValuePair<ListTemplate, Paragraph>> GetUsedListTemplatesFromActiveDocumentLists(Dictionary<Microsoft.Office.Interop.Word.ListTemplate, List<string>> dictionary) {
			List<KeyValuePair<ListTemplate, Paragraph>> result = new List<KeyValuePair<ListTemplate, Paragraph>>();

			List<Microsoft.Office.Interop.Word.List> alistsList = ListTemplateUtil.GetAllListsInActiveDocument(null);
			foreach (Microsoft.Office.Interop.Word.List list in alistsList) {

				if (list.ListParagraphs.Count > 0) {
					// Word collections are 1-based, so index 1 is the list's first paragraph.
					Paragraph firstParagraph = list.ListParagraphs[1];
					string listTemplateName = firstParagraph.Range.ListFormat.ListTemplate?.Name;
					if (!string.IsNullOrEmpty(listTemplateName)) {
						// Only dictionary keys are searched. If several keys share a name, the
						// first one enumerated wins.
						var listTemplate = dictionary.Keys.FirstOrDefault(x => x.Name == listTemplateName);
						if (listTemplate != null) {
							result.Add(new KeyValuePair<ListTemplate, Paragraph>(listTemplate, firstParagraph));
							continue; // found the list template already
						}
					}

					// The style comes back as an object. The cast yields null when it is not a
					// Style, which skips the fallback.
					var activeParaStyle = firstParagraph.get_Style() as Style;
					if (activeParaStyle != null && activeParaStyle.NameLocal != null) {
						// Empty pieces are dropped, so doubled or trailing separators produce no
						// blank names to match against.
						string[] styleNameArr = activeParaStyle.NameLocal.Split(new string[] { ThisAddIn.InternationalWdListSeparator }, StringSplitOptions.RemoveEmptyEntries);

						// List.Contains needs an exact string match. When nothing matches,
						// FirstOrDefault returns a default pair whose Key is null, hence the null
						// check.
						var listTemplate = dictionary.FirstOrDefault(x => styleNameArr.Any(y => x.Value.Contains(y))).Key;
						if (listTemplate != null) {
							result.Add(new KeyValuePair<ListTemplate, Paragraph>(listTemplate, firstParagraph));
						}
					}
				}
			}

			
			// Distinct removes pairs that compare equal under default KeyValuePair equality.
			return result.Distinct().ToList();
		}

		private void AddToFirmDocumentSchemes(ParagraphNumberingScheme it) { FirmDocumentParagraphNumberingSchemeType.ParagraphNumberingSchemesOrCategories.Add(it); }

		private void AddToSyncedSchemes(ParagraphNumberingScheme it) {
			SyncedParagraphNumberingSchemeType.ParagraphNumberingSchemesOrCategories.Add(it);
		}
	}
}
