/*
 * Handles the ribbon's style buttons on the current Word selection. Each click handler first asks
 * Login.AssureLogin to approve an OperationType tied to the button and stops on a null result. It
 * then passes the control to an internal method that does the work. Those methods choose the
 * action from control.Id, either by matching fixed IDs or by matching the ButtonID of entries in
 * customParagraphStylesList, customIndentStylesList or customCharacterStylesList, and apply styles
 * through RangeUtil.SetSelectionStyle. Each wraps its changes in a custom undo record, so the edit
 * undoes in one step, and logs exceptions raised inside that record through Logger.
 */
using SoldeTo.Common;
using SoldeTo.ToolsForStyles;
using SoldeTo.Util;
using SoldeTo.Windows.ParagraphNumbering;
using Microsoft.Office.Interop.Word;
using System;

namespace SoldeTo
{
    public partial class Ribbon : Microsoft.Office.Core.IRibbonExtensibility
    {
        /// <summary>
        /// Unlike the other handlers here, this one ignores clicks that arrive before
        /// ThisAddIn.Instance exists and its startupCompleted flag is set.
        /// </summary>
        private void BtnNormal_Click(Microsoft.Office.Core.IRibbonControl control)
        {
            if (ThisAddIn.Instance == null || !ThisAddIn.Instance.startupCompleted)
            {
                return;
            }
            // A null result stops the handler before anything in the document changes.
            int? result = Login.AssureLogin(OperationType.RemovePersonalFormatting);
            if (result == null)
            {
                return;
            }

            ApplyParagraphStyleOf(control);
        }

        /// <summary>
        /// The paragraph style of the button (Normal for BtnNormalParagraph) on the selection: what the
        /// button runs once the licence check has passed.
        /// </summary>
        internal void ApplyParagraphStyleOf(Microsoft.Office.Core.IRibbonControl control)
        {
            _ = Globals.ThisAddIn.Application.Selection.Range;
            Microsoft.Office.Interop.Word.UndoRecord undo = Globals.ThisAddIn.Application.UndoRecord;
            // The custom undo record groups the style change into one undo step named "Paragraph
            // formatting". EndCustomRecord comes after the catch, so the record is closed even
            // when applying the style throws.
            undo.StartCustomRecord("Paragraph formatting");
            try
            {
                if (control.Id == "BtnNormalParagraph")
                {
                    RangeUtil.SetSelectionStyle(Utils.GetStandardStyleName(), false);
                }
                else
                {
                    // There is no break, so every CustomStyle whose ButtonID equals the control Id
                    // is applied in list order, and with duplicate IDs the last one applied wins.
                    // ICustomStyle entries of other types are skipped, and if none match the
                    // selection is left as it is.
                    foreach (ICustomStyle style in customParagraphStylesList)
                    {
                        if (style is CustomStyle && (style as CustomStyle).ButtonID == control.Id)
                        {
                            RangeUtil.SetSelectionStyle((style as CustomStyle).StyleName, false);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
            undo.EndCustomRecord();
        }

        private void Btn_Click(Microsoft.Office.Core.IRibbonControl control)
        {
            OperationType operationType;

            // Any ID not listed becomes OperationType.Invalid, which is still handed to
            // AssureLogin. If that check passes, RunStyleTool's switch falls to its default and
            // does nothing.
            switch (control.Id)
            {
                case "BtnToggleBlockIndent":
                    operationType = OperationType.RemoveIndentFormatting;
                    break;
                case "BtnKeepTogether":
                    operationType = OperationType.KeepTogether;
                    break;
                case "BtnToggleAlignment":
                    operationType = OperationType.ToggleAlignment;
                    break;
                case "BtnMakeSelectionParagraph":
                    operationType = OperationType.MakeSelectionParagraph;
                    break;
                case "BtnQuotationMarks":
                    operationType = OperationType.CitationMarks;
                    break;
                default:
                    operationType = OperationType.Invalid;
                    break;
            }

            int? result = Login.AssureLogin(operationType);
            if (result == null)
            {
                return;
            }

            RunStyleTool(control);
        }

        /// <summary>
        /// The style tool of the button on the selection: what the button runs once the licence check
        /// has passed.
        /// </summary>
        internal void RunStyleTool(Microsoft.Office.Core.IRibbonControl control)
        {
            // The range is taken before the undo record opens and is shared by every branch,
            // including the two that run after the record closes.
            Microsoft.Office.Interop.Word.Range activeSelection = Globals.ThisAddIn.Application.Selection.Range;
            Microsoft.Office.Interop.Word.UndoRecord undo = Globals.ThisAddIn.Application.UndoRecord;
            // Every tool shares the undo label "Indent", whatever the button.
            undo.StartCustomRecord("Indent");
            try
            {
                switch (control.Id)
                {
                    case "BtnToggleBlockIndent":
                        ToggleBlockIndent(activeSelection);
                        break;
                    case "BtnKeepTogether":
                        ShowKeepTogether();
                        break;
                    case "BtnToggleAlignment":
                        // Only left alignment flips to right. Any other alignment, for example
                        // centred or justified, becomes left, so repeated clicks alternate between
                        // left and right.
                        if (activeSelection.ParagraphFormat.Alignment == WdParagraphAlignment.wdAlignParagraphLeft)
                            activeSelection.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphRight;
                        else
                            activeSelection.ParagraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphLeft;
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
            undo.EndCustomRecord();
            // These two actions run after EndCustomRecord and outside the try. They are therefore
            // not part of the "Indent" undo step, and their exceptions are not logged here.
            if (control.Id == "BtnMakeSelectionParagraph")
            {
                MakeSelectionParagraph(activeSelection);
            }

            if (control.Id == "BtnQuotationMarks")
            {
                ShowQuotationMarks();
            }
        }

        private void AddIndentButton_Click(Microsoft.Office.Core.IRibbonControl control)
        {
            int? result = Login.AssureLogin(OperationType.RemoveBlockIndentFormatting);
            if (result == null)
            {
                return;
            }

            ApplyIndentStyleOf(control);
        }

        /// <summary>
        /// The indent style of the button (the standard style for BtnNoIndent) on the selection: what the
        /// button runs once the licence check has passed.
        /// </summary>
        internal void ApplyIndentStyleOf(Microsoft.Office.Core.IRibbonControl control)
        {
            Microsoft.Office.Interop.Word.Range activeSelection = Globals.ThisAddIn.Application.Selection.Range;
            Microsoft.Office.Interop.Word.UndoRecord undo = Globals.ThisAddIn.Application.UndoRecord;
            undo.StartCustomRecord("Indent");
            try
            {
                DocumentStyleManager styleManager = DocumentStyleManager.Instance;
                // BtnNoIndent resets the selection to the standard style, the same as
                // BtnNormalParagraph. Other IDs are looked up in customIndentStylesList, where
                // every match is applied just as in the paragraph list.
                if (control.Id == "BtnNoIndent")
                {
                    RangeUtil.SetSelectionStyle(Utils.GetStandardStyleName(), false);
                }
                else
                {
                    foreach (ICustomStyle style in customIndentStylesList)
                    {
                        if (style is CustomStyle && (style as CustomStyle).ButtonID == control.Id)
                        {
                            RangeUtil.SetSelectionStyle((style as CustomStyle).StyleName, false);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
            undo.EndCustomRecord();
        }

        private void AddCharacterButton_Click(Microsoft.Office.Core.IRibbonControl control)
        {
            int? result = Login.AssureLogin(OperationType.RemoveCharacterFormatting);
            if (result == null)
            {
                return;
            }

            ApplyCharacterStyleOf(control);
        }

        /// <summary>
        /// The character style of the button on the selection: what the button runs once the licence
        /// check has passed.
        /// </summary>
        internal void ApplyCharacterStyleOf(Microsoft.Office.Core.IRibbonControl control)
        {
            // The outer empty catch swallows failures outside the inner block, such as reading the
            // selection, opening the undo record or ending it. Only errors raised while applying
            // styles reach the logger.
            try
            {
                _ = Globals.ThisAddIn.Application.Selection.Range;
                Microsoft.Office.Interop.Word.UndoRecord undo = Globals.ThisAddIn.Application.UndoRecord;
                undo.StartCustomRecord("Character");
                try
                {
                    DocumentStyleManager manager = DocumentStyleManager.Instance;
                    foreach (ICustomStyle style in customCharacterStylesList)
                    {
                        if (style is CustomStyle && (style as CustomStyle).ButtonID == control.Id)
                        {
                            // Character styles pass true as the second argument, where the
                            // paragraph and indent paths pass false.
                            RangeUtil.SetSelectionStyle((style as CustomStyle).StyleName, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex);
                }
                undo.EndCustomRecord();
            }
            catch
            {
            }

        }
    }
}
