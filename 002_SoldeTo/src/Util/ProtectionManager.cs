using Microsoft.Office.Interop.Word;
using SoldeTo.Common.General;

namespace SoldeTo.Util
{
    /// <summary>
    /// Lifts a document's protection for an edit and restores it after; says whether the document
    /// can be edited, and asks for a password only when the caller allows it.
    /// </summary>
    public class ProtectionManager : ProtectionManagerCommon
    {
        private readonly Document document;
        private readonly bool askForPassword;

        public ProtectionManager(Document document, bool askForPassword = false) : base(document)
        {
            this.document = document;
            this.askForPassword = askForPassword;
        }

        public new bool UnprotectIfNeeded()
        {
            return UnprotectIfNeeded(askForPassword);
        }

        /// <summary>
        /// True when the document is unprotected afterwards.
        /// </summary>
        public bool UnprotectIfNeeded(bool askForPassword)
        {
            GetPassword handler = GetPasswordHandler;
            if (!askForPassword || handler == null)
            {
                GetPasswordHandler = () => null;
            }
            try
            {
                base.UnprotectIfNeeded();
            }
            finally
            {
                GetPasswordHandler = handler;
            }
            return document.ProtectionType == WdProtectionType.wdNoProtection;
        }
    }
}
