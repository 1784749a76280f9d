using SoldeTo.Util;
using System;

namespace SoldeTo.Windows.ParagraphNumbering.Util
{
    /// <summary>
    /// For a using block of many document changes: one undo step named by the description, and
    /// the screen not redrawn meanwhile when asked.
    /// </summary>
    internal class IntensiveDocumentInteractionWrapper : IDisposable
    {
        private readonly DocumentUndoTransaction undoTransaction;
        private readonly bool suspendScreenUpdating;
        private bool isDisposed;

        public IntensiveDocumentInteractionWrapper(bool suspendScreenUpdating, string description)
        {
            this.suspendScreenUpdating = suspendScreenUpdating;
            if (suspendScreenUpdating)
                ThisAddIn.Instance.Application.ScreenUpdating = false;
            undoTransaction = new DocumentUndoTransaction(description);
        }

        public void Dispose()
        {
            if (isDisposed)
                return;
            undoTransaction.Dispose();
            if (suspendScreenUpdating)
                ThisAddIn.Instance.Application.ScreenUpdating = true;
            isDisposed = true;
        }
    }
}
