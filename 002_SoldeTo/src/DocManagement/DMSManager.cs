/*
 * Maps the add-in's configured document management system to a tools object and answers two
 * questions through it: whether a file comes from that system, and what its metadata is. The tools
 * object is chosen on first access and then reused for the rest of the process.
 * IsThisDocumentFromDMS remembers definite answers per file name, while GetDMSVariables asks the
 * tools object on every call. DocManagementSettings holds per-field on/off choices that default to
 * number, version and description.
 */
using SoldeTo.Common;
using SoldeTo.Windows;
using System.Collections.Generic;

namespace SoldeTo.DocManagement
{
    public class DMSManager
    {
        /// <summary>
        /// Created lazily once for the firm's system (IManage through the remote connector,
        /// NetDocuments through its COM add-in, OpenText eDocs through its macros); for any other
        /// system it stays null, and callers get null from the methods below.
        /// </summary>
        public static IDMSTools DMSTools
        {
            get
            {
                // A separate flag is needed because null is a valid result for unsupported
                // systems; checking dmsTools for null would repeat the choice on every access. A
                // UsedDMS change after the first access is not picked up.
                if (!dmsToolsInitialised)
                {
                    if (ThisAddIn.UsedDMS == DocumentManagementSystem.iManage)
                    {
                        dmsTools = new IManageTools();
                    }
                    else if (ThisAddIn.UsedDMS == DocumentManagementSystem.NetDocuments)
                    {
                        dmsTools = new NetDocumentsTools();
                    }
                    else if (ThisAddIn.UsedDMS == DocumentManagementSystem.OpenText)
                    {
                        dmsTools = new OpenTextEDocsTools();
                    }

                    dmsToolsInitialised = true;
                }

                return dmsTools;
            }
        }

        private static IDMSTools dmsTools;
        private static bool dmsToolsInitialised = false;

        /// <summary>
        /// Keyed by the full file name with the default case-sensitive comparer, so the same path
        /// with different casing is looked up again. Entries are never removed.
        /// </summary>
        private static Dictionary<string, bool> dmsDocumentsCache = new Dictionary<string, bool>();

        public static bool? IsThisDocumentFromDMS(string fullName)
        {
            if (dmsDocumentsCache.TryGetValue(fullName, out var isDms)){
                return isDms;
            }
            bool? value = DMSTools?.IsThisDocumentFromDMS(fullName);

            // Only definite true/false answers are stored; a null result (no tools object, or the
            // tools returned null) is not cached, so the next call asks again.
            if (value.HasValue) dmsDocumentsCache[fullName] = value.Value;
            return value;
        }

        /// <summary>
        /// Not cached, so each call goes back to the tools object.
        /// </summary>
        public static DMSVariables GetDMSVariables(string fullName)
        {
            return DMSTools?.GetDMSVariables(fullName);
        }
    }

    public class DMSVariables
    {
        public string DocumentNumber { get; set; }
        public string DocumentVersion { get; set; }
        public string DatabaseName { get; set; }
        public string AuthorId { get; set; }
        public string ClientId { get; set; }
        public string Matter { get; set; }
        public string DocumentDescription { get; set; }
    }

    public class DocManagementSettings
    {
        public bool DocumentNumber { get; set; } = true;
        public bool DocumentVersion { get; set; }
        public bool DatabaseName { get; set; }
        public bool AuthorId { get; set; }
        public bool ClientId { get; set; }
        public bool Matter { get; set; }
        public bool DocumentDescription { get; set; }
        public bool LastSavedDate { get; set; }
        public DocIdSettings Position { get; set; }

        /// <summary>
        /// After construction DocumentNumber, DocumentVersion and DocumentDescription are true, the
        /// other flags are false, and Position is null.
        /// </summary>
        public DocManagementSettings()
        {
            DocumentNumber = true;
            DocumentVersion = true;
            DocumentDescription = true;
        }
    }
}
