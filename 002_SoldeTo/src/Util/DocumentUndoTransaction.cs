/*
 * Wraps Word's custom undo record so all edits made between construction and Dispose appear as one
 * undo entry with the given label; a using block gives the needed start-then-end order.
 */
namespace SoldeTo.Util
{
    using System;

    internal class DocumentUndoTransaction : IDisposable
    {
        private readonly string undoTransactionLabel;
        private bool transactionIsStopped;

        public DocumentUndoTransaction(string undoTransactionLabel)
        {
            this.undoTransactionLabel = undoTransactionLabel;
            this.StartTransaction();
        }

        private void StartTransaction()
        {
            Globals.ThisAddIn.Application.UndoRecord.StartCustomRecord(this.undoTransactionLabel);
        }

        private void StopTransaction()
        {
            Globals.ThisAddIn.Application.UndoRecord.EndCustomRecord();
            this.transactionIsStopped = true;
        }

        public void Dispose()
        {
            // Ending the record only once keeps repeated Dispose calls harmless.
            if (this.transactionIsStopped)
            {
                return;
            }

            this.StopTransaction();
        }
    }
}
