/*
 * Keeps a process-wide list of open documents keyed by full path, with Ids handed out by
 * DocumentInfo. GetId registers an unknown path on its first lookup, and CloseDocument drops the
 * entry, so a path looked up again after closing gets a fresh Id.
 */
using System.Collections.Generic;
using System.Linq;

namespace SoldeTo.Util
{
    public class DocumentManager
    {
        public static List<DocumentInfo> OpenedDocuments { get; set; } = new List<DocumentInfo>();

        public static int AddDocument(string fullpath)
        {
            DocumentInfo docInfo = new DocumentInfo(fullpath);
            OpenedDocuments.Add(docInfo);
            return docInfo.Id;
        }

        public static int GetId(string fullPath)
        {
            // Paths match by case-sensitive ordinal equality, so two spellings of one file that
            // differ in case get separate Ids.
            DocumentInfo item = OpenedDocuments.FirstOrDefault(x => x.FullName == fullPath);
            if (item is null)
                return AddDocument(fullPath);
            return item.Id;
        }

        public static void CloseDocument(string fullName)
        {
            DocumentInfo item = OpenedDocuments.FirstOrDefault(x => x.FullName == fullName);
            if (item != null)
                OpenedDocuments.Remove(item);
        }
    }
}
