using System;
using Microsoft.Office.Interop.Word;
using SoldeTo.Common;
using System.Collections.Generic;
using System.Linq;

namespace SoldeTo.Util
{
	public static partial class Utils
	{
		/// <summary>
		/// What the finalize window's OK does once it has closed, for the chosen document.
		/// </summary>
		public static void FinalizeDocument(bool currentDocument, bool newDocument)
		{
			if (currentDocument)
			{
				DoCurrentDocument();
			}
			else if (newDocument)
			{
				DoNewDocument();
			}
		}

		private static void DoNewDocument()
		{
			// The saved copy is only the base for the new document and is deleted once that
			// document exists; a file that survives deletion is just logged.
			string filename = DocumentUtil.SaveCopyAs(null);
			Document doc = Utils.AddNewDocument(filename, null, WdNewDocumentType.wdNewBlankDocument, true);
			System.IO.File.Delete(filename);
            if (System.IO.File.Exists(filename)) Logger.Log("Finalize Document DoNewDocument(): Could not delete file " + filename);

            if (doc != null)
            {
                FinalizeDocument(doc);
            }
        }

        private static void RemoveDataSlices(Document doc)
        {
            DocumentPropertyUtil.RemovePropertiesByNamePrefix("LX-SAVEDATA", null);
            DocumentPropertyUtil.RemovePropertiesByNamePrefix("LX-DATAFILL-ANSWERS", null);
        }

        private static void FinalizeDocument(Document doc)
        {
            DeleteContentControls(doc);
            RemoveDataSlices(doc);
        }

		private static void DoCurrentDocument()
		{
			Document doc = DocumentUtil.GetActiveDocument();
			if (doc != null)
            {
                FinalizeDocument(doc);
            }            
        }

		public static void DeleteContentControls(Document doc)
		{
			try
			{
				// All removals form one undo record. Stop runs in finally, so the record is closed
				// even after a failure.
				StaticCustomUndoRecord.Start("Remove Content Controls");
				var controls = Common.General.DocumentUtils.GetAllContentControls(doc);
                var doNotDelete = new List<string> { "LX-DOCUMENTID", "LX-LETTERHEAD" }; // tag names that will not be deleted

				foreach (ContentControl cc in controls)
				{                    
					try
					{
                        // skipping controls that must be kept
                        if (cc.Tag != null && doNotDelete.Contains(cc.Tag))
                            continue;

                        // Paragraphs and range are taken before the control is deleted, since the
                        // deleted control cannot supply them afterwards.
                        Paragraphs paragraphs = cc.Range.Paragraphs;
						Range rangeLine = cc.Range;
						Range lineOfControl;

						try
						{
							cc.Delete();
						}
						catch (Exception ex)
						{
							Logger.LogException(ex);
						}
						
						// When every paragraph under the control is hidden they are removed whole;
						// otherwise only a fully hidden line holding it is removed.
						if(AllParagraphsFontHidden(paragraphs))
						{
							DeleteAllParagraphs(paragraphs);
						}
						else
						{
							lineOfControl = rangeLine.GetLineOfRange();
							if (lineOfControl != null && lineOfControl.Font.Hidden == -1)
							{
								//the line with the content control is deleted entirely
								lineOfControl.Delete();
							}
						}
					}
					catch (System.Runtime.InteropServices.COMException ex)
					{
						if (ex.HResult != -2146822463) // Range does not belong to the document (this error can happen if we delete the same control twice)
						{
							Logger.LogException(ex);
							continue;
						}
					}
					catch(Exception ex)
					{
						Logger.LogException(ex);
						continue;
					}
				}
			}
			catch(Exception ex)
			{
				Logger.LogException(ex);
			}
			finally
			{
				StaticCustomUndoRecord.Stop();
			}
		}

		private static void DeleteAllParagraphs(Paragraphs paragraphs)
		{
			if (paragraphs == null) return;
			//delete control paragraphs and text
			//it will loop reversely through selected text lines (paragraphs) then 
			//delete them from last to first
			for (int i = paragraphs.Count; i >= 1; i--)
			{
				// Working back from the last paragraph keeps the lower indexes valid while later
				// paragraphs are deleted.
				Range paraRange = paragraphs[i].Range;
				// A paragraph closing a table cell ends in "\r\a"; pulling the end back one
				// character leaves the end-of-cell mark out of the deletion.
				if (paraRange.Text.EndsWith("\r\a"))
				{
					paraRange.MoveEnd(WdUnits.wdCharacter, -1);

					//This will check if paragraph is FIRST OF SELECTED PARAGRAPHS and NOT FIRST PARAGRAPH IN A CELL
					if (i == 1 && !IsFirstParagraphInTableCell(paragraphs[i]))
                    {
                        //This will move the first character of FIRST PARAGRAPH by one character to left
                        //so that hidden text and control will be deleted in their corresponding line
                        //basically first paragraph is line above the line of the control
		                paraRange.MoveStart(WdUnits.wdCharacter,-1);
                    }
                }
    	        paraRange.Delete();
			}
		}

		private static bool AllParagraphsFontHidden(Paragraphs paragraphs)
		{
			if (paragraphs == null) return false; 
			//check if all paragraphs is Hidden.
			for (int i = 1; i <= paragraphs.Count; i++)
			{
				// Hidden is -1 (Word's true) only for fully hidden text, so mixed text fails this
				// test. An empty collection counts as all hidden.
				if (paragraphs[i].Range.Font.Hidden != -1)
				{
					return false;
				}
			}

			return true;
		}

		private static bool IsFirstParagraphInTableCell(Paragraph paragraph)
		{
			if (paragraph == null) return false;
			Range paraRange = paragraph.Range;
			if (paraRange.Cells.Count < 1) return false;
			return paraRange.Cells[1].Range.Paragraphs[1].Range.Start == paraRange.Start;
		}
	}
}
