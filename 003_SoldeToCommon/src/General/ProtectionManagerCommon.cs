/*
 * Lifts a Word document's protection and later restores the same protection type. The constructor
 * records the current type. UnprotectIfNeeded tries no password first, then the static
 * lastPassword, then asks GetPasswordHandler. ReProtectIfNeeded reprotects only if this instance
 * removed the protection, using the password that worked. Call both on the same instance, in that
 * order. Unprotect failures after a prompt are ignored, so the document can stay protected.
 */
using System;
using Microsoft.Office.Interop.Word;

namespace SoldeTo.Common.General
{
    public class ProtectionManagerCommon
    {
        private Document document;
        private WdProtectionType originalProtectionType;

        private string password;

        /// <summary>
        /// Shared by all instances. It is set only when a prompted password works, so later
        /// documents try that password before prompting.
        /// </summary>
        private static string lastPassword;

        public delegate string GetPassword();
        /// <summary>
        /// Called only when unprotecting without a password fails and lastPassword is null or
        /// wrong. Returning null gives up and leaves the document protected.
        /// </summary>
        public static GetPassword GetPasswordHandler { get; set; }

        /// <summary>
        /// True only after some Unprotect call succeeds. It stops ReProtectIfNeeded from protecting
        /// a document this instance never changed.
        /// </summary>
        private bool unprotected;

        public ProtectionManagerCommon(Document document)
        {
            this.document = document;
            this.originalProtectionType = document.ProtectionType;
        }

        public void UnprotectIfNeeded()
        {
            if (this.originalProtectionType != WdProtectionType.wdNoProtection)
            {
                // Let's try to unprotect if no password protected or using the last password
                try
                {
                    object missing = Type.Missing;
                    this.document.Unprotect(ref missing);
                    unprotected = true;
                }
                catch (Exception ex)
                {
                    // When the remembered password works it is stored as this instance's password,
                    // and the static value stays as it was.
                    if (lastPassword != null)
                    {
                        try
                        {
                            object missing = lastPassword;
                            this.document.Unprotect(ref missing);
                            unprotected = true;
                            this.password = lastPassword;
                        }
                        catch
                        {
                            // Last password is not correct. Let's ask for one
                            string providedPassword = GetPasswordHandler();

                            if (providedPassword != null)
                            {
                                try
                                {
                                    object missing = providedPassword;
                                    this.document.Unprotect(ref missing);
                                    unprotected = true;
                                    this.password = providedPassword;
                                    lastPassword = this.password;
                                }
                                catch { }
                            }
                        }
                    }
                    else
                    {
                        // No last password. Let's ask for one
                        string providedPassword = GetPasswordHandler();

                        if (providedPassword != null)
                        {
                            try
                            {
                                object missing = providedPassword;
                                this.document.Unprotect(ref missing);
                                unprotected = true;
                                this.password = providedPassword;
                                lastPassword = this.password;
                            }
                            catch { }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing for unprotected documents or if unprotecting failed. Any error from Protect
        /// is swallowed.
        /// </summary>
        public void ReProtectIfNeeded()
        {
            try
            {
                if (this.originalProtectionType != WdProtectionType.wdNoProtection)
                {
                    if (unprotected)
                    {
                        // Null password means the unprotect worked without a password, so
                        // protection is restored without one. NoReset true keeps form field values
                        // as they are.
                        if (password == null)
                        {
                            object noReset = true;
                            object missing = Type.Missing;
                            this.document.Protect(this.originalProtectionType, ref noReset, ref missing, ref missing, ref missing);
                        }
                        else
                        {
                            object missing = Type.Missing;
                            this.document.Protect(this.originalProtectionType, NoReset: true, password, missing, missing);
                        }
                    }
                }
            }
            catch { }
        }
    }
}
