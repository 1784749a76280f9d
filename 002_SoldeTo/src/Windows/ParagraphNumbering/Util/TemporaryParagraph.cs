/*
 * Moves the Word selection to a new, Normal-styled paragraph at the end of the main story while
 * screen updating is off. Dispose deletes that paragraph, restores the original selection offsets
 * and turns screen updating back on, so callers should wrap it in a using block.
 */
using System;
using System.Linq;

namespace SoldeTo.Windows.ParagraphNumbering.Util {
	using Model.Enums;
	using SoldeTo.Util;
	using SoldeTo.Common;
	using Microsoft.Office.Interop.Word;
	using System;
	using System.Linq;

	internal class TemporaryParagraph : IDisposable {
		private readonly int originalSelectionStart;
		private readonly int originalSelectionEnd;

		private readonly Application app;
		private bool movedToTemporaryParagraph;
		private bool isDisposed;

		public Paragraph Paragraph { get; private set; }

		/// <summary>
		/// The offsets are captured before the selection moves, so Dispose can return to them.
		/// </summary>
		public TemporaryParagraph(Selection currentSelection) {
			this.originalSelectionStart = currentSelection.Start;
			this.originalSelectionEnd = currentSelection.End;

			this.app = Globals.ThisAddIn.Application;

			GoToTemporaryParagraph();
		}

		private void GoToTemporaryParagraph() {
			if (movedToTemporaryParagraph) {
				return;
			}

			// This is switched off outside the try, and it is switched back on only in the finally
			// of GoToToOriginalPosition.
			app.ScreenUpdating = false;
			try {
				if (ThisAddIn.Instance.IsFunctionForLogging("ScreenUpdating")) {
					Logger.Log("Disabled Screen Updating (Temporaryparagraph.cs)");
				}

				int pos = app.ActiveDocument.StoryRanges[WdStoryType.wdMainTextStory].End;
				app.Selection.Start = pos;
				app.Selection.End = pos;

				// If anything here throws, the flag stays false and Dispose deletes nothing, but
				// it still re-enables screen updating.
				app.Selection.InsertParagraphAfter();
				Paragraph = app.Selection.Paragraphs.Last;
				object normalStyle = Utils.GetLocalizedStyleNameFromBuiltInStyle(WdBuiltinStyle.wdStyleNormal);
				Paragraph.set_Style(ref normalStyle);
				Paragraph.Range.Select();

				movedToTemporaryParagraph = true;
			} catch (Exception exc) {
				Logger.LogException(exc);
			}
		}

		private void GoToToOriginalPosition() {
			try {
				if (!movedToTemporaryParagraph) {
					return;
				}

				// The temporary paragraph sits after the original selection, so deleting it leaves
				// the stored offsets valid.
				var rg = Paragraph.Range;
				var missing = System.Type.Missing;
				rg.Delete(ref missing, ref missing);

				app.Selection.Start = originalSelectionStart;
				app.Selection.End = originalSelectionEnd;
			}
			catch (Exception exc) {
				Logger.LogException(exc);
			} finally {
				app.ScreenUpdating = true;
				if (ThisAddIn.Instance.IsFunctionForLogging("ScreenUpdating")) {
					Logger.Log("Enabled Screen Updating (Temporaryparagraph.cs)");
				}
			}
		}

		/// <summary>
		/// A second call does nothing.
		/// </summary>
		public void Dispose() {
			if (isDisposed) {
				return;
			}

			GoToToOriginalPosition();
			isDisposed = true;
		}
	}
}
