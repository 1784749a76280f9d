using Microsoft.Office.Interop.Word;
using System;

namespace SoldeTo.Util
{
    /// <summary>
    /// Disables tracking changes of the given document while helping to re-enable it only once the DisableTrackChanges
    /// and RestoreTrackChanges are called the same amount of times
    /// </summary>
    public class TrackChangesDisabler : IDisposable
    {
        private Document document;
        private bool originalTrackChanges;
        private int restoreCount = 0;
        private ProtectionManager protectionManager;

        //flags for dispose
        private bool disposed = false;
        private bool disposeRequested = false;

        /// <summary>
        /// On construction, it unprotects the document if it's protected and saves the track change setting of the document
        /// </summary>
        /// <param name="doc">document to work on</param>
        /// <param name="pm">protection manger, if none is provided a new one is created</param>
        public TrackChangesDisabler(Document doc, ProtectionManager pm = null)
        {
            document = doc;

            // With a caller's manager, the document stays unprotected until that manager
            // reprotects it. Without one, a temporary manager reprotects right after the setting
            // is read and is then dropped. Each later call then unprotects and reprotects on its
            // own.
            if (pm != null)
            {
                protectionManager = pm;
                protectionManager.UnprotectIfNeeded(true);
                originalTrackChanges = doc.TrackRevisions;
            }
            else
            {
                protectionManager = new ProtectionManager(document, false);
                protectionManager.UnprotectIfNeeded(true);
                originalTrackChanges = doc.TrackRevisions;
                protectionManager.ReProtectIfNeeded();
                protectionManager = null;
            }
        }

        /// <summary>
        /// Disables the track changes of the current document
        /// </summary>
        public void DisableTrackChanges()
        {
            if (document != null)
            {
                if (protectionManager != null)
                {
                    protectionManager.UnprotectIfNeeded(true);
                    document.TrackRevisions = false;
                }
                else
                {
                    protectionManager = new ProtectionManager(document, false);
                    protectionManager.UnprotectIfNeeded(true);
                    document.TrackRevisions = false;
                    protectionManager.ReProtectIfNeeded();
                    protectionManager = null;
                }
            }
        }

        /// <summary>
        /// Increase the counter, this is used if the user calls DisableTrackChanges more than once
        /// then this class will only resume tracking of changes once the RestoreTrackChanges
        /// is called the same amount of times
        /// </summary>
        public void IncreaseRestoreCount()
        {
            restoreCount++;
        }

        /// <summary>
        /// Restores the track changes of the current document
        /// </summary>
        public void RestoreTrackChanges()
        {
            if (disposed) return; // does nothing if disposed
            // Each IncreaseRestoreCount absorbs one restore. For example, after two extra
            // disables, only the third RestoreTrackChanges writes TrackRevisions back.
            if (restoreCount > 0)
            {
                restoreCount--;
                return;
            }

            if (document != null)
            {
                if (protectionManager != null)
                {
                    protectionManager.UnprotectIfNeeded(true);
                    document.TrackRevisions = originalTrackChanges;
                }
                else
                {
                    protectionManager = new ProtectionManager(document, false);
                    protectionManager.UnprotectIfNeeded(true);
                    document.TrackRevisions = originalTrackChanges;
                    protectionManager.ReProtectIfNeeded();
                    protectionManager = null;
                }
            }

            // Once Dispose has been requested, the restore that reaches the document marks the
            // object disposed, and later restores do nothing.
            if(disposeRequested)
            {
                disposed = true;   
            }
        }

        /// <summary>
        /// Perform a final RestoreTrackChanges
        /// </summary>
        public void Dispose()
        {
            // disposeRequested stops a second Dispose from consuming another pending restore.
            if (disposed || disposeRequested) return; // does nothing if already disposed

            disposeRequested = true;
            bool restorePending = restoreCount > 0;
            // If restores are still pending, this call only decrements the count.
            RestoreTrackChanges();

            if(!restorePending)
            {
                disposed = true;
            }
        }
    }
}
