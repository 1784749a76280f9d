using Microsoft.Office.Interop.Word;
using SoldeTo.Common.General;

namespace SoldeTo.Util
{
    /// <summary> 
    /// A helper that temporarily disables (and later restores) track changes,
    /// handling protections as needed. 
    /// </summary>
    public class TrackChangesDisablerCommon
    {
        private Document document;
        /// <summary>
        /// Captured once in the constructor; every restore returns to this value, not to anything
        /// set in between.
        /// </summary>
        private bool originalTrackChanges;
        private int restoreCount;

        /// <summary>
        /// Store doc reference, protect if needed, record the original track-changes state,
        /// then re-protect.
        /// </summary>
        public TrackChangesDisablerCommon(Microsoft.Office.Interop.Word.Document doc)
        {
            // The constructor reads TrackRevisions only between unprotect and re-protect, since
            // the value may be unreadable while the document is protected.
            document = doc;

            // 1) Create a ProtectionManager for the doc
            ProtectionManagerCommon pm = new ProtectionManagerCommon(document);

            // 2) If doc is protected, unprotect so we can read/modify doc.TrackRevisions
            pm.UnprotectIfNeeded();

            // 3) Record the doc's current track-changes setting
            originalTrackChanges = doc.TrackRevisions;

            // 4) Re-protect if previously protected
            pm.ReProtectIfNeeded();
        }

        /// <summary>
        /// Turn off track changes, protecting/unprotecting as needed.
        /// </summary>
        public void DisableTrackChanges()
        {
            if (document != null)
            {
                ProtectionManagerCommon pm = new ProtectionManagerCommon(document);

                // Unprotect so we can set document.TrackRevisions = false
                pm.UnprotectIfNeeded();

                document.TrackRevisions = false;

                // Re-protect if it was originally protected
                pm.ReProtectIfNeeded();
            }
        }

        /// <summary>
        /// Increase restore count so the last "RestoreTrackChanges()" is ignored,
        /// good for cancellation scenarios.
        /// </summary>
        public void IncreaseRestoreCount()
        {
            restoreCount++;
        }

        /// <summary>
        /// Restore the doc's track-changes setting to the original state, 
        /// but only if restoreCount is zero (i.e. not cancelled).
        /// </summary>
        public void RestoreTrackChanges()
        {
            // Each IncreaseRestoreCount call swallows exactly one later restore. For example,
            // after two increases the next two restores do nothing and the third one applies.
            if (restoreCount > 0)
            {
                restoreCount--;
                return;
            }

            // With a null document, restoring does nothing, though a pending count is still used
            // up first.
            if (document != null)
            {
                ProtectionManagerCommon pm = new ProtectionManagerCommon(document);

                // Unprotect so we can set doc.TrackRevisions = originalTrackChanges
                pm.UnprotectIfNeeded();

                // Set only while unprotected, then protection goes back to how it was before this
                // call.
                document.TrackRevisions = originalTrackChanges;

                // Re-protect if needed
                pm.ReProtectIfNeeded();
            }
        }
    }
}
