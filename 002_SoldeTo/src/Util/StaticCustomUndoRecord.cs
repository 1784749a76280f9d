namespace SoldeTo.Util
{
    /// <summary>
    /// Word's custom undo record held open across calls, so a series of edits undoes as one step.
    /// </summary>
    public static class StaticCustomUndoRecord
    {
        public static void Start(string label = "")
        {
            Globals.ThisAddIn.Application.UndoRecord.StartCustomRecord(label);
        }

        /// <summary>
        /// Ends the open record; with endAll, every record still open inside it as well.
        /// </summary>
        public static void Stop(bool endAll = true)
        {
            var undoRecord = Globals.ThisAddIn.Application.UndoRecord;
            do
            {
                undoRecord.EndCustomRecord();
            }
            while (endAll && undoRecord.IsRecordingCustomRecord);
        }
    }
}
