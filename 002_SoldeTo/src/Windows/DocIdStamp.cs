/*
 * Builds, inserts, refreshes and removes a doc ID, which is a rich-text content control tagged
 * DOCUMENT_ID_CONTROL_TAG placed in section footers or after the end of the body. The constructor
 * sets the Option choices from company settings, the stored position property and, in
 * document-management mode, the saved DMS settings. OnOkButtonClick computes the text with
 * GetDocumentId, strips existing IDs through RemoveDocumentId and calls the insert method for the
 * chosen position. RefreshDocumentId rewrites tagged controls in place and falls back to the
 * window or OnOkButtonClick when none exist. Optional Word macros run before and after insertion,
 * update and removal.
 */
using Microsoft.Office.Interop.Word;
using SoldeTo.Common;
using SoldeTo.Common.Language;
using SoldeTo.DocManagement;
using SoldeTo.MultiLanguage;
using SoldeTo.Util;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Word = Microsoft.Office.Interop.Word;
using Microsoft.Office.Core;
using Newtonsoft.Json;
using SoldeTo.Common.General;
using RestSharp;
using SoldeTo.Common.OfflineMode;
using System.Threading;

namespace SoldeTo.Windows
{
    /// <summary>
    /// The doc ID of the document (a tagged control in the footers): the choices of the doc ID window,
    /// read from the company and document settings, and their insertion, update and removal, which
    /// the window's OK and the document-management calls run.
    /// </summary>
    public partial class DocIdStamp
    {
        /// <summary>
        /// One of the window's choices (its radio buttons and check boxes, by their names): checking
        /// one of a group unchecks the others; hidden when a company setting hides it.
        /// </summary>
        public class Option
        {
            /// <summary>
            /// Nullable so a three-state value can be held; starts false, so a choice stays
            /// unchecked until the constructor or a setting checks it.
            /// </summary>
            private bool? isChecked = false;

            /// <summary>
            /// The members of this option's radio group, this option included, set once in the
            /// constructor; null for check boxes, which then toggle independently of each other.
            /// </summary>
            internal Option[] Group { get; set; }

            /// <summary>
            /// Only ever set to true by the code here, from company or document-management
            /// settings; nothing sets it back to false.
            /// </summary>
            public bool Hidden { get; set; }

            /// <summary>
            /// Checked state read by OnOkButtonClick, GetDocumentId and SaveDocManagementSettings,
            /// each treating null as unchecked.
            /// </summary>
            public bool? IsChecked
            {
                get => isChecked;
                set
                {
                    // Checking clears the backing field of every group member, this one too,
                    // before storing the value, so at most one option of a group is checked.
                    // Writing false or null leaves the other members alone. The fields are written
                    // directly, so clearing never recurses into the members' setters.
                    if (value == true && Group != null)
                    {
                        foreach (Option option in Group)
                        {
                            option.isChecked = false;
                        }
                    }
                    isChecked = value;
                }
            }
        }

        /// <summary>
        /// Fifteen choices: the first five form the position group, with RbRemove as its fifth
        /// member, RbWholeDocument and RbCurrentSection form the removal scope group, and the eight
        /// Cb options are independent check boxes.
        /// </summary>
        public readonly Option RbEveryPage = new Option(), RbFirstPage = new Option(), RbSkipFirstPage = new Option(), RbLastPage = new Option(), RbRemove = new Option(),
            RbWholeDocument = new Option(), RbCurrentSection = new Option(),
            CbIncludeDocumentNumber = new Option(), CbIncludeVersion = new Option(), CbIncludeDatabaseName = new Option(), CbIncludeClientId = new Option(),
            CbIncludeMatter = new Option(), CbIncludeDocumentDescription = new Option(), CbIncludeAuthorId = new Option(), CbIncludeLastSavedDate = new Option();

        #region Public Constants

        /// <summary>
        /// Tag of the Document ID content controls.
        /// </summary>
        public const string DOCUMENT_ID_CONTROL_TAG = "LX-DOCUMENTID";

        /// <summary>
        /// Document property for DocumentID settings.
        /// </summary>
        public const string DOCUMENT_ID_SETTING_PROP = "DOCUMENTID-SETTINGS";

        #endregion Public Constants

        #region Private Constants

        /// <summary>
        /// Prefix for the Document ID content control names.
        /// </summary>
        private const string DOCUMENT_ID_CONTROL_NAME_TEMPLATE = "LX-DOCUMENTID_{0}";

        /// <summary>
        /// Name of the bookmark for the Enterprise DocID.
        /// </summary>
        private const string ENTERPRISE_DOCID_BOOKMARK = "DocsID";

        /// <summary>
        /// Name of bookmark to update for the enterprise docid bookmark
        /// </summary>
        private const string ENTERPRISE_DOCID_AUTOUPDATE = "DocIDAutoUpdate";

        /// <summary>
        /// original bookmark name - used in function and controls to access the bookmark
        /// </summary>
        private const string ENTERPRISE_DOCID_BOOKMARK_LAST = "docsstamplast"; // name used in the controls

        /// <summary>
        /// constant used to determine if the api has no author set
        /// </summary>
        private const string AUTHOR_NOT_SET_API_MESSAGE = "Current author was not yet set!";

        #endregion Private Constants

        #region Public Constants

        /// <summary>
        /// Status code from Windows that indicates that the server call should be made in a few seconds.
        /// </summary>
        private static readonly int RPC_E_SERVERCALL_RETRYLATER = unchecked((int)0x8001010A);

        /// <summary>
        /// Substring searched for in document variable names by
        /// ActiveDocumentHasDocManagementVariables; a match anywhere in the name counts, not only
        /// at its start.
        /// </summary>
        public const string DOC_MANAGEMENT_VAR_PREFIX = "IManageDocInfoCache";

        /// <summary>
        /// List of prefix bookmark names that will disable DocID auto updates.
        /// </summary>
        public const string NO_AUTO_UPDATE = "WordLXNoDocIdAutoUpdate";

        /// <summary>
        /// Placeholder for the file name in the DocID format.
        /// </summary>
        public const string FILENAME_REPLACEMENT = "[FILENAME]";

        /// <summary>
        /// Placeholder for the author in the DocID format.
        /// </summary>
        public const string AUTHORID_REPLACEMENT = "[AUTHORID]";

        /// <summary>
        /// Placeholder for the last saved date in the DocID format.
        /// </summary>
        public const string LASTSAVEDDATE_REPLACEMENT = "[LASTSAVEDDATE]";

        /// <summary>
        /// Name of the document variable holding the NetDocuments stamp.
        /// </summary>
        public const string NETDOCUMENTS_VARIABLE = "ndGeneratedStamp";

        #endregion

        #region Public Properties

        /// <summary>
        /// Use DateTime.Now instead of the document's LastSavedDateTime value.
        /// </summary>
        public bool UseDateTimeNow { get; set; }

        /// <summary>
        /// whether or not the DocID settings are loaded
        /// </summary>
        public bool HasSettingsDocumentProp { get; set; }

        /// <summary>
        /// Passed unchanged to DocManagementUtilities.GetDocumentID when the ID text comes from
        /// document-management settings.
        /// </summary>
        public bool DMSOnSave { get; set; }

        /// <summary>
        /// Either set by a caller or loaded once from the file in GetDocumentId when
        /// tryToObtainDMSVariables is set; null is passed on as is when neither happens.
        /// </summary>
        public DMSVariables DMSVariables { get; set; }

        #endregion Public Properties

        #region Private Fields

        /// <summary>
        /// Shape of the data returned by the GetCurrentAuthor web call in TryGetAuthorInfo; its
        /// ToString gives the author text put into the doc ID.
        /// </summary>
        private class AuthorInfo
        {
            public string FirstName { get; set; }
            public string MiddleName { get; set; }
            public string LastName { get; set; }
            public string Prefix { get; set; }
            public string Suffix { get; set; }

            /// <summary>
            /// Joins the name parts with single spaces, skipping a blank prefix, middle name or
            /// suffix, while first and last name are always written. Example: Prefix "Dr",
            /// FirstName "Ana", MiddleName null, LastName "Lee", Suffix "Jr" gives "Dr Ana Lee Jr".
            /// </summary>
            public override string ToString()
            {
                StringBuilder fullName = new StringBuilder();

                if (!string.IsNullOrWhiteSpace(Prefix))
                {
                    fullName.Append(Prefix).Append(' ');
                }

                fullName.Append(FirstName);

                if (!string.IsNullOrWhiteSpace(MiddleName))
                {
                    fullName.Append(' ').Append(MiddleName);
                }

                fullName.Append(' ').Append(LastName);

                if (!string.IsNullOrWhiteSpace(Suffix))
                {
                    fullName.Append(' ').Append(Suffix);
                }

                return fullName.ToString();
            }
        }

        /// <summary>
        /// The native Word document from the active window.
        /// </summary>
        private Word.Document nativeDocument;

        /// <summary>
        /// For documents from Doc Management systems, whather the doc id window is set to use doc management settings
        /// </summary>
        internal bool usesDocManagement;

        /// <summary>
        /// Only for DMS documents. True if DMS variables have not been loaded but they might exist.
        /// </summary>
        private bool tryToObtainDMSVariables;

        #endregion

        #region Constructor

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="fromDMS">Whether the document comes from a document management system; null to detect it.</param>
        public DocIdStamp(bool? fromDMS = null)
        {
            // Each radio group shares one array instance, which the IsChecked setter walks to
            // clear the other members when one is checked.
            RbEveryPage.Group = RbFirstPage.Group = RbSkipFirstPage.Group = RbLastPage.Group = RbRemove.Group = new[] { RbEveryPage, RbFirstPage, RbSkipFirstPage, RbLastPage, RbRemove };
            RbWholeDocument.Group = RbCurrentSection.Group = new[] { RbWholeDocument, RbCurrentSection };
            // The whole document is the default removal scope; RbCurrentSection only matters when
            // RbRemove is checked.
            RbWholeDocument.IsChecked = true;
            // Every later method of this instance reads and changes the document captured here.
            nativeDocument = Globals.ThisAddIn.Application.ActiveDocument;
            #region Logging
            if (Globals.ThisAddIn.IsFunctionForLogging("DocID"))
            {
                Logger.Log("Enter VelvirenDocIdWindow(): " + nativeDocument?.Name + "/" + nativeDocument?.DocID);
            }
            #endregion

            // disable the use of this ID method - support has been discontinued
            if (SettingsManager.GetSettingAsBool("NoDocIDSupport", "Tools", false))
            {
                // Stops here when doc ID support is switched off: the position options keep their
                // field defaults, no position setting is read and HasSettingsDocumentProp stays
                // false.
                return;
            }

            // Order matters. The two enable settings each check their radio button in turn, each
            // clearing the position group, and ApplyPositionSetting then overrides the position.
            // ApplySettings always checks one of the four positions, even one whose radio button
            // was hidden here.
            UpdateFirstPageRadioButton();
            UpdateLastPageRadioButton();
            UpdateIncludeAuthorIdCheckBox();
            UpdateIncludeLastSavedDateCheckBox();

            ApplyPositionSetting();

            // A false fromDMS skips document-management mode entirely, true forces it, and null
            // asks UsesDocManagement to detect it.
            if (fromDMS != false)
            {
                if (fromDMS == true || (fromDMS == null && UsesDocManagement()))
                {
                    #region Logging
                    if (Globals.ThisAddIn.IsFunctionForLogging("DocID"))
                    {
                        Logger.Log("This is a DMS document, load DMS options: " + nativeDocument?.Name + "/" + nativeDocument?.DocID);
                    }
                    #endregion

                    // Saved DMS check box values are applied first and HideDocManagementCheckboxes
                    // second, so the company's hidden and mandatory fields override them.
                    LoadDocManagementSettings(DocManagementUtilities.LoadSettings());

                    HideDocManagementCheckboxes();

                    usesDocManagement = true;
                    // Only in detection mode does GetDocumentId later load DMSVariables from the
                    // file; with an explicit true it uses whatever DMSVariables holds.
                    if (fromDMS == null)
                    {
                        tryToObtainDMSVariables = true;
                    }

                    #region Logging
                    if (Globals.ThisAddIn.IsFunctionForLogging("DocID"))
                    {
                        Logger.Log("Done loading DMS options: " + nativeDocument?.Name + "/" + nativeDocument?.DocID);
                    }
                    #endregion
                }
            }
            // Only an explicit true records the document's full name in the add-in's DMS list, and
            // a detected DMS document is not recorded here. The Contains check prevents adding the
            // same name twice.
            if (fromDMS == true && !ThisAddIn.DMSDocumentsFullNames.Contains(nativeDocument.FullName))
            {
                ThisAddIn.DMSDocumentsFullNames.Add(nativeDocument.FullName);
            }

            #region Logging
            if (Globals.ThisAddIn.IsFunctionForLogging("DocID"))
            {
                Logger.Log("Exit VelvirenDocIdWindow(): " + nativeDocument?.Name + "/" + nativeDocument?.DocID);
            }
            #endregion
        }



        /// <summary>
        /// Reads comma-separated field numbers 0 to 7 from HiddenFields, then from MandatoryFields.
        /// Hidden fields become hidden and unchecked, and mandatory ones hidden and checked.
        /// Mandatory runs second, so a field in both lists ends checked. Unparseable entries and
        /// numbers outside 0 to 7 are skipped. Example: HiddenFields "1,7" with MandatoryFields at
        /// its default "0" hides version and last saved date unchecked and document number checked.
        /// </summary>
        private void HideDocManagementCheckboxes()
        {
            // The inner GetSetting supplies the fallback section's value as the default. The
            // result is split on commas with empty pieces dropped, so "1,,3" gives two entries,
            // and the pieces then pass through UnescapeCommaCharacter.
            foreach (string hiddenFieldStr in SettingsManager.UnescapeCommaCharacter(SettingsManager.GetSetting("HiddenFields", "DocumentManagement",
                            SettingsManager.GetSetting("HiddenFields", "IManage", string.Empty)).Split(new string[] { ",", }, StringSplitOptions.RemoveEmptyEntries)))
            {
                // int.TryParse accepts leading and trailing spaces, so " 3" counts as 3.
                if (int.TryParse(hiddenFieldStr, out int hiddenField))
                {
                    switch (hiddenField)
                    {
                        case 0:
                            CbIncludeDocumentNumber.Hidden = true;
                            CbIncludeDocumentNumber.IsChecked = false;
                            break;
                        case 1:
                            CbIncludeVersion.Hidden = true;
                            CbIncludeVersion.IsChecked = false;
                            break;
                        case 2:
                            CbIncludeDatabaseName.Hidden = true;
                            CbIncludeDatabaseName.IsChecked = false;
                            break;
                        case 3:
                            CbIncludeAuthorId.Hidden = true;
                            CbIncludeAuthorId.IsChecked = false;
                            break;
                        case 4:
                            CbIncludeClientId.Hidden = true;
                            CbIncludeClientId.IsChecked = false;
                            break;
                        case 5:
                            CbIncludeMatter.Hidden = true;
                            CbIncludeMatter.IsChecked = false;
                            break;
                        case 6:
                            CbIncludeDocumentDescription.Hidden = true;
                            CbIncludeDocumentDescription.IsChecked = false;
                            break;
                        case 7:
                            CbIncludeLastSavedDate.Hidden = true;
                            CbIncludeLastSavedDate.IsChecked = false;
                            break;
                    }
                }
            }
            // The default "0" makes the document number mandatory when neither section sets
            // MandatoryFields.
            foreach (string mandatoryFieldStr in SettingsManager.UnescapeCommaCharacter(SettingsManager.GetSetting("MandatoryFields", "DocumentManagement",
                            SettingsManager.GetSetting("MandatoryFields", "IManage", "0")).Split(new string[] { ",", }, StringSplitOptions.RemoveEmptyEntries)))
            {
                if (int.TryParse(mandatoryFieldStr, out int mandatoryField))
                {
                    switch (mandatoryField)
                    {
                        case 0:
                            CbIncludeDocumentNumber.Hidden = true;
                            CbIncludeDocumentNumber.IsChecked = true;
                            break;
                        case 1:
                            CbIncludeVersion.Hidden = true;
                            CbIncludeVersion.IsChecked = true;
                            break;
                        case 2:
                            CbIncludeDatabaseName.Hidden = true;
                            CbIncludeDatabaseName.IsChecked = true;
                            break;
                        case 3:
                            CbIncludeAuthorId.Hidden = true;
                            CbIncludeAuthorId.IsChecked = true;
                            break;
                        case 4:
                            CbIncludeClientId.Hidden = true;
                            CbIncludeClientId.IsChecked = true;
                            break;
                        case 5:
                            CbIncludeMatter.Hidden = true;
                            CbIncludeMatter.IsChecked = true;
                            break;
                        case 6:
                            CbIncludeDocumentDescription.Hidden = true;
                            CbIncludeDocumentDescription.IsChecked = true;
                            break;
                        case 7:
                            CbIncludeLastSavedDate.Hidden = true;
                            CbIncludeLastSavedDate.IsChecked = true;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// A null document falls back to the active one. Returns true on the first variable whose
        /// name contains DOC_MANAGEMENT_VAR_PREFIX, and false when there is no document, no
        /// variables or no match.
        /// </summary>
        private static bool ActiveDocumentHasDocManagementVariables(Document document = null)
        {
            if (document == null)
            {
                document = Globals.ThisAddIn.Application.ActiveDocument;
            }

            if (document?.Variables != null)
            {
                foreach (var variable in document.Variables)
                {
                    if (((Variable)variable).Name.Contains(DOC_MANAGEMENT_VAR_PREFIX))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// DMSManager's answer decides when it gives one; only a null, meaning unknown, falls back
        /// to looking for the variables in the document.
        /// </summary>
        public static bool UsesDocManagement(Document doc = null)
        {
            if (doc == null)
            {
                doc = Globals.ThisAddIn.Application.ActiveDocument;
            }
            bool? isFromDMS = DMSManager.IsThisDocumentFromDMS(doc?.FullName);
            if (isFromDMS == null)
            {
                return ActiveDocumentHasDocManagementVariables(doc);
            }
            return isFromDMS.GetValueOrDefault();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Opens the doc ID window on these choices.
        /// </summary>
        private void ShowDialog() => new VelvirenDocIdWindow(this).ShowDialog();

        /// <summary>
        /// Get the void position of the DocID field and select the option in the dialog accordingly.
        /// </summary>
        public void ApplyPositionSetting()
        {
            // A stored DOCUMENT_ID_SETTING_PROP that parses as an int wins; a missing or
            // non-numeric value falls back to the company default, which itself defaults to
            // EveryPage.
            string docIdSettingProp = DocumentPropertyUtil.ReadProperty(DOCUMENT_ID_SETTING_PROP, nativeDocument);
            int noOfField = 0;
            if (docIdSettingProp != null && int.TryParse(docIdSettingProp, out noOfField))
            {
                this.ApplySettings(noOfField);
            }
            else
            {
                int defaultLocation = SettingsManager.GetSettingAsInt("DocIDDefaultLocation", "Tools", (int)DocIdSettings.EveryPage);
                this.ApplySettings(defaultLocation);
            }
            // Set even when only the default was applied, so RefreshDocumentId inserts a missing
            // ID through OnOkButtonClick rather than opening the window.
            this.HasSettingsDocumentProp = true;
        }

        /// <summary>
        /// Update the DocID of the document on open.
        /// </summary>
        /// <param name="save">Save the document after the DocID update.</param>
        public void UpdateDocIdOnOpen(bool save = false)
        {
            #region Logging
            if (Globals.ThisAddIn.IsFunctionForLogging("DocID"))
            {
                Logger.Log("Enter UpdateDocIdOnOpen(): " + nativeDocument?.Name + "/" + nativeDocument?.DocID);
            }
            #endregion

            // With this setting on, a document marked not to auto-update is still refreshed, and a
            // missing ID may still be inserted.
            bool updateEvenIfNoAutoUpdate = SettingsManager.GetSettingAsBool(
                    "DocIDAutoUpdateAfterRemove", "Tools", false);
            // alwaysUpdateIfFound is true here, so a document marked not to auto-update still has
            // its existing controls rewritten, but gets no new ones unless the setting above is
            // on.
            this.RefreshDocumentId(insertIfNotPresent: true, updateEvenIfHasNoAutoUpdate: updateEvenIfNoAutoUpdate, alwaysUpdateIfFound: true);

            // Saving needs both the caller's save flag and the company setting.
            if (save
                && SettingsManager.GetSettingAsBool("SaveDocIDUpdateOnOpen",
                                                    "Tools", false))
            {
                nativeDocument.Save();
            }

            #region Logging
            if (Globals.ThisAddIn.IsFunctionForLogging("DocID"))
            {
                Logger.Log("Exit UpdateDocIdOnOpen(): " + nativeDocument?.Name + "/" + nativeDocument?.DocID);
            }
            #endregion
        }

        /// <summary>
        /// Update the docid value for all document IDs within this document.
        /// </summary>
        /// <param name="insertIfNotPresent">Insert the DocID if it is not present in the document.</param>
        public void RefreshDocumentId(bool insertIfNotPresent,
            bool updateEvenIfHasNoAutoUpdate = false, bool alwaysUpdateIfFound = false,
            int docIDFooterPathAutoAddOnSaveValue = 0, bool showDocumentIdDialog = false)
        {
            #region Logging
            if (Globals.ThisAddIn.IsFunctionForLogging("DocID"))
            {
                Logger.Log("Enter RefreshDocumentId(): " + nativeDocument?.Name + "/" + nativeDocument?.DocID);
            }
            #endregion
            try
            {
                // The disabler turns off tracking of changes for the edits below, and the using
                // block disposes it on every exit path.
                using (var trackChangesDisabler = new TrackChangesDisabler(nativeDocument))
                {
                    trackChangesDisabler.DisableTrackChanges();

                    // Only the value 2 has an effect, by opening the window. When a doc ID already
                    // exists and the caller did not ask for the window, the value is forced to 1,
                    // so existing controls are updated in place.
                    if (HasDocIDFound(nativeDocument) && !showDocumentIdDialog)
                        docIDFooterPathAutoAddOnSaveValue = 1;
                    
                    // Auto-update is off and there is no override, but alwaysUpdateIfFound is set.
                    // Existing controls are still refreshed, while new ones must not be added.
                    // Example from UpdateDocIdOnOpen with the remove setting off:
                    // insertIfNotPresent true, updateEvenIfHasNoAutoUpdate false,
                    // alwaysUpdateIfFound true become false, true, true.
                    if (SkipDocIdAutoUpdateForThisDoc(nativeDocument) && !updateEvenIfHasNoAutoUpdate && alwaysUpdateIfFound)
                    {
                        updateEvenIfHasNoAutoUpdate = true;
                        insertIfNotPresent = false;
                    }
                    // After the override above this condition holds whenever auto-update is
                    // allowed or an override is set.
                    if (!SkipDocIdAutoUpdateForThisDoc(nativeDocument) || updateEvenIfHasNoAutoUpdate)
                    {
                        if (docIDFooterPathAutoAddOnSaveValue == 2)
                        {
                            this.ShowDialog();
                        }
                        else
                        {
                            // Get the new value for the DocumentID based on the latest properties.
                            string docId = GetDocumentId(isDocIDAutoUpdate: false);

                            // Also decides below whether anything is inserted: a true value means
                            // the ID was present and only rewritten.
                            bool atLeastOneControlWasUpdated = false;

                            // With onlyOnUpdate true, the before-update macro runs only when an ID
                            // already exists, and the before-insert macro never runs here.
                            // Detection goes through RemoveDocumentId in detect-only mode.
                            CallBeforeDocIDInsertionMethods(onlyOnUpdate: true);

                            #region Logging
                            if (Globals.ThisAddIn.IsFunctionForLogging("DocID"))
                            {
                                Logger.Log("DocID already exists in document, update DocID: " + nativeDocument?.Name + "/" + nativeDocument?.DocID);
                            }
                            #endregion

                            // Every control from DocumentUtil.GetAllContentControls with the doc
                            // ID tag gets the same new text, whatever its control type, and
                            // sections bearing the no-doc-ID bookmark are not checked here.
                            foreach (var cc in DocumentUtil.GetAllContentControls())
                            {
                                if (cc.Tag == DOCUMENT_ID_CONTROL_TAG)
                                {
                                    BaseUtils.UpdateContentControl(cc, docId);
                                    atLeastOneControlWasUpdated = true;
                                }
                            }

                            // The after-update macro runs only when at least one control was
                            // rewritten.
                            if (atLeastOneControlWasUpdated)
                            {
                                CallAfterDocIdInsertionMethods(update: true);
                            }

                            // If DocID is not already on the document (among content controls or bookmarks)...
                            if (!atLeastOneControlWasUpdated)
                            {
                                // Nothing was found. The window opens when no position setting was
                                // applied; otherwise OnOkButtonClick inserts straight away with
                                // the current options.
                                if (insertIfNotPresent)
                                {
                                    #region Logging
                                    if (Globals.ThisAddIn.IsFunctionForLogging("DocID"))
                                    {
                                        Logger.Log("DocID not found, and autoinsert enabled: " + nativeDocument?.Name + "/" + nativeDocument?.DocID);
                                    }
                                    #endregion

                                    if (!this.HasSettingsDocumentProp)  //If the user doesn't have the settings saved yet, just open the Document ID window
                                    {
                                        this.ShowDialog();
                                    }
                                    else
                                    {
                                        this.OnOkButtonClick();
                                    }
                                }
                            }
                        }
                    }
                }
                #region Logging
                if (Globals.ThisAddIn.IsFunctionForLogging("DocID"))
                {
                    Logger.Log("Exit RefreshDocumentId(): " + nativeDocument?.Name + "/" + nativeDocument?.DocID);
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Any failure, including one from the window or the insertion, is logged and not
                // rethrown, and the exit log above is then skipped.
                Logger.LogException(ex);
            }
        }

        #endregion

        #region Private Utility Methods

        /// <summary>
        /// Select the option in the dialog according to the setting passed in the parameter.
        /// </summary>
        /// <param name="settings">The setting value according to which the dialog should be updated.</param>
        private void ApplySettings(int settings)
        {
            // Bits 0 and 1 pick the position: 0 every page, 1 first page, 2 last page, 3 skip
            // first page. Bit value 4 checks author ID and 8 checks last saved date, and a clear
            // bit never unchecks those boxes. Example: 13 = 8 + 4 + 1 checks RbFirstPage, author
            // ID and last saved date.
            if ((settings & 3) == 0)
            {
                RbEveryPage.IsChecked = true;
            }
            if ((settings & 3) == 2)
            {
                RbLastPage.IsChecked = true;
            }
            if ((settings & 3) == 1)
            {
                RbFirstPage.IsChecked = true;
            }
            if ((settings & 3) == 3)
            {
                RbSkipFirstPage.IsChecked = true;
            }
            if ((settings & 4) > 0)
            {
                CbIncludeAuthorId.IsChecked = true;
            }
            if ((settings & 8) > 0)
            {
                CbIncludeLastSavedDate.IsChecked = true;
            }
        }

        /// <summary>
        /// Update first page radio button if disabled by company setting.
        /// </summary>
        private void UpdateFirstPageRadioButton()
        {
            // Default true. The radio button is checked here and later overridden by
            // ApplyPositionSetting; when disabled it is set unchecked and hidden, which leaves the
            // rest of its group untouched.
            bool enableDocIdFirstPage = SettingsManager.GetSettingAsBool("EnableDocsIDFirstPage", "Tools", true);
            RbFirstPage.IsChecked = enableDocIdFirstPage;
            if (!enableDocIdFirstPage)
            {
                RbFirstPage.Hidden = true;
            }
        }

        /// <summary>
        /// Update last page radio button if disabled by company setting.
        /// </summary>
        private void UpdateLastPageRadioButton()
        {
            bool enableDocIdLastPage = SettingsManager.GetSettingAsBool("EnableDocsIDLastPage", "Tools", true);
            RbLastPage.IsChecked = enableDocIdLastPage;
            if (!enableDocIdLastPage)
            {
                RbLastPage.Hidden = true;
            }
        }

        /// <summary>
        /// Update include author ID check box if disabled by company setting.
        /// </summary>
        private void UpdateIncludeAuthorIdCheckBox()
        {
            // Only hides the check box; its checked state is kept, so a stored setting with bit
            // value 4 can still check it afterwards.
            if (!SettingsManager.GetSettingAsBool("EnableDocsIDIncludeAuthorID", "Tools", true))
            {
                CbIncludeAuthorId.Hidden = true;
            }
        }

        /// <summary>
        /// Update include last saved date check box if disabled by company setting.
        /// </summary>
        private void UpdateIncludeLastSavedDateCheckBox()
        {
            // Also unchecks, but ApplyPositionSetting runs after this and checks the box again
            // when the stored value has bit value 8.
            if (!SettingsManager.GetSettingAsBool("EnableDocsIDIncludeLSaveDate", "Tools", true))
            {
                CbIncludeLastSavedDate.Hidden = true;
                CbIncludeLastSavedDate.IsChecked = false;
            }
        }

        /// <summary>
        /// perform the insertion of DocID content controls on the document when the ok button is clicked
        /// </summary>
        public void OnOkButtonClick()
        {
            try
            {
                using (var trackChangesDisabler = new TrackChangesDisabler(nativeDocument))
                {

                    #region Logging
                    if (Globals.ThisAddIn.IsFunctionForLogging("DocID"))
                    {
                        Logger.Log("Enter OnOkButtonClick(): " + nativeDocument?.Name + "/" + nativeDocument?.DocID);
                    }
                    #endregion

                    // Determine chosen insertion settings
                    bool removeId = this.RbRemove.IsChecked.GetValueOrDefault();
                    // The position group keeps at most one option checked, so at most one branch
                    // below applies. With none of the four checked, for example when RbRemove is
                    // checked, the position stays EveryPage.
                    DocIdSettings settings = DocIdSettings.EveryPage;
                    if (this.RbFirstPage.IsChecked.GetValueOrDefault())
                    {
                        settings = DocIdSettings.FirstPage;
                    }
                    if (this.RbLastPage.IsChecked.GetValueOrDefault())
                    {
                        settings = DocIdSettings.LastPage;
                    }
                    if (this.RbSkipFirstPage.IsChecked.GetValueOrDefault())
                    {
                        settings = DocIdSettings.SkipFirstPage;
                    }
                    // Adds the check box bits used by ApplySettings. Example: SkipFirstPage with
                    // both boxes checked gives (int)SkipFirstPage | 4 | 8.
                    int intSettings = (int)settings;
                    if (this.CbIncludeAuthorId.IsChecked.GetValueOrDefault())
                    {
                        intSettings |= 4;
                    }
                    if (this.CbIncludeLastSavedDate.IsChecked.GetValueOrDefault())
                    {
                        intSettings |= 8;
                    }

                    // Computed before anything is removed. With isDocIDAutoUpdate at its default
                    // true, this also clears the no-auto-update property; a removal sets it back
                    // to true afterwards.
                    string docId = GetDocumentId();

                    trackChangesDisabler.DisableTrackChanges();

                    //If compatibility mode, no DocId insertion or removal allowed
                    if (DocumentUtil.ShowCompatibilityModeErrorPreventive())
                    {
                        // Everything below runs only when ShowCompatibilityModeErrorPreventive
                        // returns true; otherwise nothing is removed or inserted.
                        bool externalUpdateParameter = false;

                        if (!removeId)
                        {
                            // Returns whether a doc ID already existed, which later picks the
                            // after-update macro instead of the after-insert one.
                            externalUpdateParameter = CallBeforeDocIDInsertionMethods(false);
                        }
                        else
                        {
                            CallBeforeDocIdRemove();
                        }

                        // Existing IDs are removed before every insertion as well as for a
                        // removal, so inserting replaces controls instead of adding more. This
                        // call also runs the configured provider removals and, for RbRemove, sets
                        // or clears the no-doc-ID section bookmarks.
                        RemoveDocumentId();

                        if (removeId)
                        {
                            CallAfterDocIdRemove();
                            // Marks the document so later refreshes skip it unless an override is
                            // passed.
                            this.SetSkipDocIdAutoUpdateForThisDoc(true);
                        }
                        else
                        {
                            // The value stored in DOCUMENT_ID_SETTING_PROP: the position in bits 0
                            // and 1 plus 4 and 8 as chosen, which ApplySettings reads back on the
                            // next construction.
                            int newIntSettings = (int)settings;

                            if ((intSettings & 4) != 0)
                            {
                                newIntSettings |= 4;
                            }
                            if ((intSettings & 8) != 0)
                            {
                                newIntSettings |= 8;
                            }

                            //Start a new undo transaction
                            using (new DocumentUndoTransaction("DocumentId insertion"))
                            {
                                // Each insert method returns 0 or the HResult of its failure. Only
                                // RPC_E_SERVERCALL_RETRYLATER is retried, every 500 ms with no
                                // limit on attempts, and any other code ends the loop.
                                try
                                {
                                    // Depending on the insertion settings chosen, call the appropriate method.
                                    if ((int)settings == 0)
                                    {
                                        while (InsertDocumentIdOnEveryPage(docId) == RPC_E_SERVERCALL_RETRYLATER)
                                        {
                                            Thread.Sleep(500);
                                        }
                                    }
                                    else if (settings == DocIdSettings.FirstPage)
                                    {
                                        while (InsertDocumentIdOnFirstPage(docId) == RPC_E_SERVERCALL_RETRYLATER)
                                        {
                                            Thread.Sleep(500);
                                        }
                                    }
                                    else if (settings == DocIdSettings.SkipFirstPage)
                                    {
                                        while (InsertDocumentIdOnSkipFirstPage(docId) == RPC_E_SERVERCALL_RETRYLATER)
                                        {
                                            Thread.Sleep(500);
                                        }
                                    }
                                    else if (settings == DocIdSettings.LastPage)
                                    {
                                        while (InsertDocumentIdOnLastPage(docId) == RPC_E_SERVERCALL_RETRYLATER)
                                        {
                                            Thread.Sleep(500);
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Logger.LogException(ex);
                                }
                            }


                            // Saved only on insertion; a removal leaves the stored position
                            // untouched.
                            DocumentPropertyUtil.SaveShortProperty(DOCUMENT_ID_SETTING_PROP, newIntSettings.ToString(), true, nativeDocument);
                            if (SettingsManager.GetSettingAsBool("UpdateFieldsOnUpdateDocID", "Tools", false))
                            {
                                //Update fields
                                nativeDocument.Fields.Update();
                            }
                            // True, meaning an ID existed before, runs the after-update macro;
                            // false runs the after-insert macro.
                            CallAfterDocIdInsertionMethods(externalUpdateParameter);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and not rethrown; the finally block only logs the exit.
                Logger.LogException(ex);
            }
            finally
            {
                #region Logging
                if (Globals.ThisAddIn.IsFunctionForLogging("DocID"))
                {
                    Logger.Log("Exit OnOkButtonClick(): " + nativeDocument?.Name + "/" + nativeDocument?.DocID);
                }
                #endregion
            }
        }

        /// <summary>
        /// Runs one of two optional Word macros by name, each behind its own DocumentManagement
        /// setting. Run receives Type.Missing for its arguments, and any failure of the call, for
        /// example a macro that does not exist, is ignored.
        /// </summary>
        private void CallAfterDocIdInsertionMethods(bool update)
        {
            if (update)
            {
                if (SettingsManager.GetSettingAsBool("AfterDocIDUpdate",
                    "DocumentManagement", false))
                {
                    try
                    {
                        Word.Application wordApp = ThisAddIn.Instance.Application;
                        string macro_name = "WordLXAfterDocIDUpdate";

                        wordApp.Run(macro_name, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    }
                    catch (Exception e)
                    {

                    }
                }
            }
            else
            {
                if (SettingsManager.GetSettingAsBool("AfterDocIDInsert",
                   "DocumentManagement", false))
                {
                    try
                    {
                        Word.Application wordApp = ThisAddIn.Instance.Application;
                        string macro_name = "WordLXAfterDocIDInsert";

                        wordApp.Run(macro_name, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    }
                    catch (Exception e)
                    {

                    }
                }
            }
        }

        /// <summary>
        /// Runs the after-removal macro only when its DocumentManagement setting is on; failures of
        /// the call are ignored.
        /// </summary>
        private void CallAfterDocIdRemove()
        {
            if (SettingsManager.GetSettingAsBool("AfterDocIDRemove",
                 "DocumentManagement", false))
            {
                try
                {
                    Word.Application wordApp = ThisAddIn.Instance.Application;
                    string macro_name = "WordLXAfterDocIDRemove";

                    wordApp.Run(macro_name, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                }
                catch (Exception e)
                {

                }
            }
        }

        /// <summary>
        /// Runs the before-removal macro only when its DocumentManagement setting is on; failures
        /// of the call are ignored.
        /// </summary>
        private void CallBeforeDocIdRemove()
        {
            if (SettingsManager.GetSettingAsBool("BeforeDocIDRemove",
             "DocumentManagement", false))
            {
                try
                {
                    Word.Application wordApp = ThisAddIn.Instance.Application;
                    string macro_name = "WordLXBeforeDocIDRemove";

                    wordApp.Run(macro_name, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                }
                catch (Exception e)
                {

                }
            }
        }

        /// <summary>
        /// Detects an existing ID through RemoveDocumentId in detect-only mode, which deletes no
        /// controls. When RbRemove is checked, though, it still sets or clears the section
        /// bookmarks and unlinks footers. An existing ID runs the before-update macro; otherwise
        /// the before-insert macro runs unless onlyOnUpdate is set. Returns whether an ID exists.
        /// </summary>
        private bool CallBeforeDocIDInsertionMethods(bool onlyOnUpdate)
        {
            bool isUpdate = RemoveDocumentId(true);
            if (isUpdate)
            {
                if (SettingsManager.GetSettingAsBool("BeforeDocIDUpdate",
                   "DocumentManagement", false))
                {
                    try
                    {
                        Word.Application wordApp = ThisAddIn.Instance.Application;
                        string macro_name = "WordLXBeforeDocIDUpdate";

                        wordApp.Run(macro_name, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    }
                    catch (Exception e)
                    {

                    }
                }
            }
            else
            {
                if (!onlyOnUpdate)
                {
                    if (SettingsManager.GetSettingAsBool("BeforeDocIDInsert",
                            "DocumentManagement", false))
                    {
                        try
                        {
                            Word.Application wordApp = ThisAddIn.Instance.Application;
                            string macro_name = "WordLXBeforeDocIDInsert";

                            wordApp.Run(macro_name, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                        }
                        catch (Exception e)
                        {

                        }
                    }
                }
            }

            return isUpdate;
        }

        /// <summary>
        /// Check if the document should skip the auto update of DocID.
        /// </summary>
        /// <returns>True if auto update should be skipped; otherwise, false.</returns>
        public static bool SkipDocIdAutoUpdateForThisDoc(Document doc = null)
        {
            // A present NO_AUTO_UPDATE property decides alone: only the exact text "True", as
            // written by bool.ToString, skips, while "true" or "False" do not. Only when the
            // property is absent does the enterprise property count.
            bool noDocIdAutoUpdate = false;

            string noAutoUpdateProp = DocumentPropertyUtil.ReadProperty(NO_AUTO_UPDATE, doc);
            if (noAutoUpdateProp != null)
            {
                if (noAutoUpdateProp == true.ToString())
                {
                    noDocIdAutoUpdate = true;
                }
            }
            else
            {
                noDocIdAutoUpdate = SkipEnterpriseDocIDAutoUpdateForThisDoc(doc);
            }

            return noDocIdAutoUpdate;
        }

        public static bool SkipEnterpriseDocIDAutoUpdateForThisDoc(Document doc = null)
        {
            string docIDAutoUpdate = DocumentPropertyUtil.ReadProperty(ENTERPRISE_DOCID_AUTOUPDATE, doc);
            // A case-insensitive "no" skips; a missing property or any other value does not.
            if (docIDAutoUpdate != null && docIDAutoUpdate.ToLower() == "no")
                return true;

            return false;
        }

        /// <summary>
        /// Disable automatic update of DocID for this document.
        /// </summary>
        private void SetSkipDocIdAutoUpdateForThisDoc(bool noAutoUpdate)
        {
            // Stored as "True" or "False", the exact text SkipDocIdAutoUpdateForThisDoc compares
            // against.
            DocumentPropertyUtil.SaveShortProperty(NO_AUTO_UPDATE, noAutoUpdate.ToString(), true, nativeDocument);
        }

        #endregion Private Utility Methods

        #region Doc Management

        /// <summary>
        /// Builds a DocManagementSettings from the options without storing it; GetDocumentId passes
        /// the result to DocManagementUtilities.SaveSettings. A null check state counts as
        /// unchecked, Position is left unset when no position is checked, and any exception yields
        /// null.
        /// </summary>
        public DocManagementSettings SaveDocManagementSettings()
        {
            try
            {
                DocManagementSettings settings = new DocManagementSettings();
                settings.DocumentNumber = this.CbIncludeDocumentNumber.IsChecked ?? false;
                settings.AuthorId = this.CbIncludeAuthorId.IsChecked ?? false;
                settings.ClientId = this.CbIncludeClientId.IsChecked ?? false;
                settings.DatabaseName = this.CbIncludeDatabaseName.IsChecked ?? false;
                settings.DocumentDescription = this.CbIncludeDocumentDescription.IsChecked ?? false;
                settings.DocumentVersion = this.CbIncludeVersion.IsChecked ?? false;
                settings.LastSavedDate = this.CbIncludeLastSavedDate.IsChecked ?? false;
                settings.Matter = this.CbIncludeMatter.IsChecked ?? false;

                if (this.RbEveryPage.IsChecked ?? false)
                {
                    settings.Position = DocIdSettings.EveryPage;
                }
                if (this.RbFirstPage.IsChecked ?? false)
                {
                    settings.Position = DocIdSettings.FirstPage;
                }
                if (this.RbLastPage.IsChecked ?? false)
                {
                    settings.Position = DocIdSettings.LastPage;
                }
                if (this.RbSkipFirstPage.IsChecked ?? false)
                {
                    settings.Position = DocIdSettings.SkipFirstPage;
                }

                return settings;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// A null argument leaves every option as it is. Position is not read back here, so the
        /// page choice comes only from ApplyPositionSetting.
        /// </summary>
        private void LoadDocManagementSettings(DocManagementSettings settings)
        {
            if (settings != null)
            {
                this.CbIncludeDocumentNumber.IsChecked = settings.DocumentNumber;
                this.CbIncludeAuthorId.IsChecked = settings.AuthorId;
                this.CbIncludeClientId.IsChecked = settings.ClientId;
                this.CbIncludeDatabaseName.IsChecked = settings.DatabaseName;
                this.CbIncludeDocumentDescription.IsChecked = settings.DocumentDescription;
                this.CbIncludeVersion.IsChecked = settings.DocumentVersion;
                this.CbIncludeLastSavedDate.IsChecked = settings.LastSavedDate;
                this.CbIncludeMatter.IsChecked = settings.Matter;
            }
        }

        #endregion Doc Management

        #region DocID Insertions

        /// <summary>
        /// Gives the range the paragraph style named by ENTERPRISE_DOCID_BOOKMARK. The style comes
        /// from GetOrCreateDefaultStyle when that returns one; otherwise it is created in the
        /// document on top of Normal, with the DocIDFont settings and a default size of 8.
        /// </summary>
        private void ApplyDocsIDStyle(Word.Range range)
        {
            Word.Style docIDStyle = null;
            // Saved so the user's selection can be restored after the temporary paragraph below is
            // selected.
            Word.Range selectionRange = ThisAddIn.Instance.Application.Selection.Range;

            docIDStyle = SettingsManager.GetOrCreateDefaultStyle(ENTERPRISE_DOCID_BOOKMARK,
                                                                 Word.WdStyleType.wdStyleTypeParagraph, true);
            if (docIDStyle == null)
            {
                // A temporary paragraph is added at the end with the standard style and selected
                // while the style is created; it is deleted afterwards, and a failed deletion is
                // ignored.
                Word.Paragraph par = null;
                nativeDocument.Paragraphs.Add();
                par = nativeDocument.Paragraphs.Last;
                par.Range.SetParagraphStyle(Utils.GetStandardStyle());
                Word.Range parRange = par.Range;
                parRange.Collapse(Word.WdCollapseDirection.wdCollapseStart);
                parRange.Select();

                // New document id style, make it.
                string fontName = SettingsManager.GetSetting("DocIDFontName", "Tools", null);
                float fontSize = SettingsManager.GetSettingAsFloat("DocIDFontSize", "Tools", 8f);
                int fontColor = SettingsManager.GetSettingAsInt("DocIDFontColour", "Tools", 8388608);

                docIDStyle = nativeDocument.Styles.Add(ENTERPRISE_DOCID_BOOKMARK, Word.WdStyleType.wdStyleTypeParagraph);
                object baseStyle = Word.WdBuiltinStyle.wdStyleNormal;
                docIDStyle.set_BaseStyle(ref baseStyle);
                // A blank font name keeps the font inherited from Normal.
                if (!string.IsNullOrWhiteSpace(fontName))
                {
                    docIDStyle.Font.Name = fontName;
                }
                docIDStyle.Font.Size = fontSize;
                docIDStyle.Font.Color = (Word.WdColor)fontColor;

                // Restores the selection saved on entry before the temporary paragraph is removed.
                selectionRange.Select();

                try
                {
                    par?.Range?.Delete();
                }
                catch (Exception e)
                {

                }
            }

            // Applied to the control's range, so the footer paragraph holding the control takes
            // the style.
            range.SetParagraphStyle(docIDStyle);
        }

        /// <summary>
        /// Insert the documentId on every page of the active document as content control.
        /// </summary>
        private int InsertDocumentIdOnEveryPage(string documentId)
        {
            // Screen updating is off during the footer work and restored in the finally. Failures
            // inside the inner try are logged and the method still returns 0, so the caller's
            // retry loop only sees an HResult from outside it.
            try
            {
                ThisAddIn.Instance.Application.ScreenUpdating = false;
                if (ThisAddIn.Instance.IsFunctionForLogging("ScreenUpdating"))
                {
                    Logger.Log("Disabled Screen Updating (VelvirenDocIdWindow.xaml.cs > InsertDocumentIdOnEveryPage)");
                }
                try
                {
                    // Focus on the Document variable.
                    Word.Document doc = nativeDocument;

                    // Sections whose range holds a no-doc-ID bookmark, left by a current-section
                    // removal, get no control.
                    foreach (Word.Section section in FilterWhereBookmarkIsNotFound(doc.Sections))
                    {
                        // In this particular case, the footers of the next Section object may also be the footers
                        // of the current Section object. DO NOT DO ANYTHING!
                        // This happens for an unspecified reason (unknown, does not depend on the Word version)
                        // and all other solutions have been failure (including Range objects that have a method
                        // of comparison, assessing that the footers are the same, and not that they have the same range).
                        if (!Utils.IsSectionContinous(section, doc))
                        {
                            // Each footer kind gets its own control only when it exists and is not
                            // linked to the previous section, so a footer shared through the link
                            // is filled once.
                            Word.HeaderFooter headerFooterFirst = section.Footers[Microsoft.Office.Interop.Word.WdHeaderFooterIndex.wdHeaderFooterFirstPage];
                            if (headerFooterFirst.Exists && !headerFooterFirst.LinkToPrevious)
                            {
                                // Insert the document id and give the style of footer if not already present
                                string controlName = GetNewDocumentIdControlName();
                                Word.Range range = headerFooterFirst.Range;
                                // The insertion point is the footer's end. A footer holding only
                                // paragraph marks takes the control in place; otherwise a
                                // paragraph is added and the control goes into the paragraph
                                // following the footer's last one.
                                range.Collapse(WdCollapseDirection.wdCollapseEnd);

                                if (!RangeIsEmpty(headerFooterFirst.Range))
                                {
                                    range.InsertParagraphAfter();
                                    Word.Paragraph par = range.Paragraphs.Last;
                                    range = par.Next().Range;
                                }

                                // Title is a new GUID-based name for each control, while the tag
                                // is what every later search and update looks for.
                                Word.ContentControl control = doc.ContentControls.Add(Word.WdContentControlType.wdContentControlRichText,
                                                                                    range);
                                control.Tag = DOCUMENT_ID_CONTROL_TAG;
                                control.Title = controlName;
                                // The text goes into the empty control first, and the style is
                                // applied afterwards.
                                control.Range.InsertAfter(documentId);
                                ApplyDocsIDStyle(control.Range);
                            }

                            // The primary footer is tested only for linking, not for Exists.
                            Word.HeaderFooter headerFooterPrimary = section.Footers[Microsoft.Office.Interop.Word.WdHeaderFooterIndex.wdHeaderFooterPrimary];
                            if (!headerFooterPrimary.LinkToPrevious)
                            {
                                // Insert the document id and give the style of footer if not already present
                                string controlName = GetNewDocumentIdControlName();
                                Word.Range range = headerFooterPrimary.Range;
                                range.Collapse(WdCollapseDirection.wdCollapseEnd);

                                if (!RangeIsEmpty(headerFooterPrimary.Range))
                                {
                                    range.InsertParagraphAfter();
                                    Word.Paragraph par = range.Paragraphs.Last;
                                    range = par.Next().Range;
                                }

                                Word.ContentControl control = doc.ContentControls.Add(Word.WdContentControlType.wdContentControlRichText,
                                                                                    range);
                                control.Tag = DOCUMENT_ID_CONTROL_TAG;
                                control.Title = controlName;
                                control.Range.InsertAfter(documentId);
                                ApplyDocsIDStyle(control.Range);
                            }

                            // Even-page footers are handled like the first-page ones: only when
                            // they exist and are not linked.
                            Word.HeaderFooter headerFooterEven = section.Footers[Microsoft.Office.Interop.Word.WdHeaderFooterIndex.wdHeaderFooterEvenPages];
                            if (headerFooterEven.Exists && !headerFooterEven.LinkToPrevious)
                            {
                                // Insert the document id and give the style of footer if not already present
                                string controlName = GetNewDocumentIdControlName();
                                Word.Range range = headerFooterEven.Range;
                                range.Collapse(WdCollapseDirection.wdCollapseEnd);

                                if (!RangeIsEmpty(headerFooterEven.Range))
                                {
                                    range.InsertParagraphAfter();
                                    Word.Paragraph par = range.Paragraphs.Last;
                                    range = par.Next().Range;
                                }

                                Word.ContentControl control = doc.ContentControls.Add(Word.WdContentControlType.wdContentControlRichText,
                                                                                    range);
                                control.Tag = DOCUMENT_ID_CONTROL_TAG;
                                control.Title = controlName;
                                control.Range.InsertAfter(documentId);
                                ApplyDocsIDStyle(control.Range);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex);
                }
                finally
                {
                    ThisAddIn.Instance.Application.ScreenUpdating = true;
                    if (ThisAddIn.Instance.IsFunctionForLogging("ScreenUpdating"))
                    {
                        Logger.Log("Enabled Screen Updating (VelvirenDocIdWindow.xaml.cs > InsertDocumentIdOnEveryPage)");
                    }
                }

                // 0 ends the caller's retry loop.
                return 0;
            }
            catch (Exception ex)
            {
                // Reached only when a call outside the inner try fails, such as setting
                // ScreenUpdating; the HResult is returned so a busy Word is retried.
                Logger.Log("VelvirenDocIdWindow.xaml.cs > InsertDocumentIdOnEveryPage: " + ex.HResult);
                return ex.HResult;
            }
        }

        /// <summary>
        /// Insert the documentId on the first page of the active document as content control.
        /// </summary>
        private int InsertDocumentIdOnFirstPage(string documentId)
        {
            try
            {
                // Set on the document's PageSetup before the loop; -1 is Word's true, giving the
                // first page its own footer to carry the control.
                this.nativeDocument.PageSetup.DifferentFirstPageHeaderFooter = -1;

                ThisAddIn.Instance.Application.ScreenUpdating = false;
                if (ThisAddIn.Instance.IsFunctionForLogging("ScreenUpdating"))
                {
                    Logger.Log("Disabled Screen Updating (VelvirenDocIdWindow.xaml.cs > InsertDocumentIdOnFirstPage)");
                }
                // PRV is not used here, since it is only to insert the document id on the first page.
                try
                {
                    // Only the first section that passes both the bookmark filter and
                    // IsSectionContinous gets a control; the break after the insertion ends the
                    // loop.
                    foreach (Word.Section section in FilterWhereBookmarkIsNotFound(nativeDocument.Sections))
                    {
                        // In this particular case, the footers of the next Section object may also be the footers
                        // of the current Section object. DO NOT DO ANYTHING!
                        // This happens for an unspecified reason (unknown, does not depend on the Word version)
                        // and all other solutions have been failure (including Range objects that have a method
                        // of comparison, assessing that the footers are the same, and not that they have the same range).
                        if (!Utils.IsSectionContinous(section, nativeDocument))
                        {
                            Word.HeaderFooter headerFooterFirst = section.Footers[Microsoft.Office.Interop.Word.WdHeaderFooterIndex.wdHeaderFooterFirstPage];

                            // Insert the document id and give the style of footer if not already present
                            string controlName = GetNewDocumentIdControlName();
                            Word.Range range = headerFooterFirst.Range;
                            range.Collapse(WdCollapseDirection.wdCollapseEnd);

                            if (!RangeIsEmpty(headerFooterFirst.Range))
                            {
                                range.InsertParagraphAfter();
                                Word.Paragraph par = range.Paragraphs.Last;
                                range = par.Next().Range;
                            }

                            Word.ContentControl control = nativeDocument.ContentControls.Add(Word.WdContentControlType.wdContentControlRichText,
                                                                                range);
                            control.Tag = DOCUMENT_ID_CONTROL_TAG;
                            control.Title = controlName;
                            control.Range.InsertAfter(documentId);
                            ApplyDocsIDStyle(control.Range);

                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex);
                }
                finally
                {
                    ThisAddIn.Instance.Application.ScreenUpdating = true;
                    if (ThisAddIn.Instance.IsFunctionForLogging("ScreenUpdating"))
                    {
                        Logger.Log("Enabled Screen  Updating (VelvirenDocIdWindow.xaml.cs > InsertDocumentIdOnFirstPage)");
                    }
                }

                return 0;
            }
            catch (Exception ex)
            {
                Logger.Log("VelvirenDocIdWindow.xaml.cs > InsertDocumentIdOnFirstPage: " + ex.HResult);
                return ex.HResult;
            }
        }

        /// <summary>
        /// Insert the documentId on the second page of the active document as content control.
        /// </summary>
        private int InsertDocumentIdOnSkipFirstPage(string documentId)
        {
            try
            {
                // Marks the first section reached in the loop that passes both checks.
                bool first = true;
                ThisAddIn.Instance.Application.ScreenUpdating = false;
                if (ThisAddIn.Instance.IsFunctionForLogging("ScreenUpdating"))
                {
                    Logger.Log("Disabled Screen Updating (VelvirenDocIdWindow.xaml.cs > InsertDocumentIdOnSkipFirstPage)");
                }
                try
                {
                    foreach (Word.Section section in FilterWhereBookmarkIsNotFound(nativeDocument.Sections))
                    {
                        // In this particular case, the footers of the next Section object may also be the footers
                        // of the current Section object. DO NOT DO ANYTHING!
                        // This happens for an unspecified reason (unknown, does not depend on the Word version)
                        // and all other solutions have been failure (including Range objects that have a method
                        // of comparison, assessing that the footers are the same, and not that they have the same range).
                        if (!Utils.IsSectionContinous(section, nativeDocument))
                        {
                            // The primary footer of every qualifying section that is not linked to
                            // the previous section carries the ID.
                            Word.HeaderFooter headerFooterPrimary = section.Footers[Microsoft.Office.Interop.Word.WdHeaderFooterIndex.wdHeaderFooterPrimary];
                            if (!headerFooterPrimary.LinkToPrevious)
                            {
                                // Insert the document id and give the style of footer if not already present
                                string controlName = GetNewDocumentIdControlName();
                                Word.Range range = headerFooterPrimary.Range;
                                range.Collapse(WdCollapseDirection.wdCollapseEnd);

                                if (!RangeIsEmpty(headerFooterPrimary.Range))
                                {
                                    range.InsertParagraphAfter();
                                    Word.Paragraph par = range.Paragraphs.Last;
                                    range = par.Next().Range;
                                }

                                Word.ContentControl control = nativeDocument.ContentControls.Add(Word.WdContentControlType.wdContentControlRichText,
                                                                                    range);
                                control.Tag = DOCUMENT_ID_CONTROL_TAG;
                                control.Title = controlName;
                                control.Range.InsertAfter(documentId);
                                ApplyDocsIDStyle(control.Range);
                            }

                            if (first)
                            {
                                // For the first qualifying section only the different-first-page
                                // flag is set, so its first page shows a separate first-page
                                // footer that gets no control. In later sections the first-page
                                // footer gets a control when it exists and is not linked.
                                section.PageSetup.DifferentFirstPageHeaderFooter = -1;
                            }
                            else
                            {
                                Word.HeaderFooter headerFooterFirst = section.Footers[Microsoft.Office.Interop.Word.WdHeaderFooterIndex.wdHeaderFooterFirstPage];
                                if (headerFooterFirst.Exists && !headerFooterFirst.LinkToPrevious)
                                {
                                    // Insert the document id and give the style of footer if not already present
                                    string controlName = GetNewDocumentIdControlName();
                                    Word.Range range = headerFooterFirst.Range;
                                    range.Collapse(WdCollapseDirection.wdCollapseEnd);

                                    if (!RangeIsEmpty(headerFooterFirst.Range))
                                    {
                                        range.InsertParagraphAfter();
                                        Word.Paragraph par = range.Paragraphs.Last;
                                        range = par.Next().Range;
                                    }

                                    Word.ContentControl control = nativeDocument.ContentControls.Add(Word.WdContentControlType.wdContentControlRichText,
                                                                                        range);
                                    control.Tag = DOCUMENT_ID_CONTROL_TAG;
                                    control.Title = controlName;
                                    control.Range.InsertAfter(documentId);
                                    ApplyDocsIDStyle(control.Range);
                                }
                            }

                            first = false;

                            // Even-page footers get a control when they exist and are not linked,
                            // as in InsertDocumentIdOnEveryPage.
                            Word.HeaderFooter headerFooterEven = section.Footers[Microsoft.Office.Interop.Word.WdHeaderFooterIndex.wdHeaderFooterEvenPages];
                            if (headerFooterEven.Exists && !headerFooterEven.LinkToPrevious)
                            {
                                // Insert the document id and give the style of footer if not already present
                                string controlName = GetNewDocumentIdControlName();
                                Word.Range range = headerFooterEven.Range;
                                range.Collapse(WdCollapseDirection.wdCollapseEnd);

                                if (!RangeIsEmpty(headerFooterEven.Range))
                                {
                                    range.InsertParagraphAfter();
                                    Word.Paragraph par = range.Paragraphs.Last;
                                    range = par.Next().Range;
                                }

                                Word.ContentControl control = nativeDocument.ContentControls.Add(Word.WdContentControlType.wdContentControlRichText,
                                                                                    range);
                                control.Tag = DOCUMENT_ID_CONTROL_TAG;
                                control.Title = controlName;
                                control.Range.InsertAfter(documentId);
                                ApplyDocsIDStyle(control.Range);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex);
                }
                finally
                {
                    ThisAddIn.Instance.Application.ScreenUpdating = true;
                    if (ThisAddIn.Instance.IsFunctionForLogging("ScreenUpdating"))
                    {
                        Logger.Log("Enabled Screen Updating (VelvirenDocIdWindow.xaml.cs > InsertDocumentIdOnSkipFirstPage)");
                    }
                }

                return 0;
            }
            catch (Exception ex)
            {
                Logger.Log("VelvirenDocIdWindow.xaml.cs > InsertDocumentIdOnSkipFirstPage: " + ex.HResult);
                return ex.HResult;
            }
        }

        /// <summary>
        /// Insert the documentId on the last page of the active document as content control.
        /// </summary>
        private int InsertDocumentIdOnLastPage(string documentId)
        {
            try
            {
                // Hidden text display is switched on around the insertion and then set back to its
                // earlier value.
                bool showHidden = ThisAddIn.Instance.Application.ActiveWindow.View.ShowHiddenText;
                ThisAddIn.Instance.Application.ActiveWindow.View.ShowHiddenText = true;

                //Focus on the Document variable
                Word.Document doc = nativeDocument;

                string controlName = GetNewDocumentIdControlName();
                // The ID goes into a new paragraph after the end of the body rather than into a
                // footer, so it appears wherever the text ends; section bookmarks are not
                // considered.
                Word.Range Range = doc.Content;
                Range.Collapse(WdCollapseDirection.wdCollapseEnd);
                Range.InsertParagraphAfter();
                Word.Paragraph par = Range.Paragraphs.Last;
                Range = par.Next().Range;

                Word.ContentControl control = doc.ContentControls.Add(Word.WdContentControlType.wdContentControlRichText,
                                                                      Range);
                control.Tag = DOCUMENT_ID_CONTROL_TAG;
                control.Title = controlName;
                control.Range.InsertAfter(documentId);
                ApplyDocsIDStyle(control.Range);

                ThisAddIn.Instance.Application.ActiveWindow.View.ShowHiddenText = showHidden;
                return 0;
            }
            catch (Exception ex)
            {
                Logger.Log("VelvirenDocIdWindow.xaml.cs > InsertDocumentIdOnLastPage: " + ex.HResult);
                return ex.HResult;
            }
        }

        #endregion

        #region DocID Remove

        /// <summary>
        /// Empty when the text is null or consists only of carriage returns and line feeds; spaces
        /// and other characters count as content. Example: "\r" is empty, " \r" is not.
        /// </summary>
        private bool RangeIsEmpty(Word.Range range)
        {
            if (range.Text == null)
                return true;

            string rangeText = range.Text.Trim('\r', '\n');

            return rangeText.Length == 0;
        }

        /// <summary>
        /// Remove all DocID content controls from the document.
        /// <param name="detectOnly">Only determines if there are DocID's that exist and does not update the document.</param>
        /// </summary>
        private bool RemoveDocumentId(bool detectOnly = false)
        {
            #region Logging
            if (Globals.ThisAddIn.IsFunctionForLogging("DocID"))
            {
                Logger.Log("Enter RemoveDocumentId(): " + nativeDocument?.Name + "/" + nativeDocument?.DocID);
            }
            #endregion

            bool docIDExists = false;

            Globals.ThisAddIn.Application.ScreenUpdating = false;
            if (ThisAddIn.Instance.IsFunctionForLogging("ScreenUpdating"))
            {
                Logger.Log("Disabled Screen Updating (VelvirenDocIdWindow.xaml.cs > RemoveDocId)");
            }

            // Section scope applies only when RbRemove is checked; a removal before re-insertion
            // always covers the whole document.
            bool removeOption = RbRemove.IsChecked ?? false;
            bool removeFromCurrentSectionOnly = removeOption && (RbCurrentSection.IsChecked ?? false);

            try
            {
                using (new DocumentUndoTransaction("DocumentId removal"))
                {
                    try
                    {
                        // Other providers' IDs are removed only on a real removal, never in
                        // detect-only mode.
                        if (!detectOnly)
                        {
                            RemoveOtherDocIds();
                        }

                        List<Word.ContentControl> htmlControlsToRemove = new List<Word.ContentControl>();

                        // Range(Missing, Missing) covers the whole main text; for a section
                        // removal it is narrowed to the section holding the selection's start.
                        var content = nativeDocument.Range(Type.Missing, Type.Missing);
                        Word.Section fromSection = null;
                        Word.Section nextSection = null;
                        if (removeFromCurrentSectionOnly)
                        {
                            fromSection = nativeDocument.Application.Selection.Range.Sections.First;
                            content = fromSection.Range;

                            // The section is marked with a no-doc-ID bookmark so later insertions
                            // skip it; this also happens in detect-only mode.
                            AddBookmarkToSection(fromSection);

                            // Section indexes are 1-based, so a next section exists when the count
                            // exceeds this index. Its footers are unlinked too, so deletions here
                            // stay out of it.
                            if (nativeDocument.Sections.Count > fromSection.Index)
                            {
                                nextSection = nativeDocument.Sections[fromSection.Index + 1];
                            }
                        }
                        else if (removeOption)
                        {
                            // A whole-document removal clears every section bookmark, so all
                            // sections take the ID again on the next insertion.
                            RemoveBookmarkForWholeDocument(nativeDocument);
                        }
                        // Collects tagged rich-text controls from the content range and the three
                        // footer kinds, limited to fromSection's footers when that is set.
                        GetDocIdContentControls(nativeDocument, removeFromCurrentSectionOnly, htmlControlsToRemove, content, fromSection, nextSection);

                        if (detectOnly)
                        {
                            #region Logging
                            if (Globals.ThisAddIn.IsFunctionForLogging("DocID"))
                            {
                                Logger.Log("Exit RemoveDocumentId() - detect only: " + nativeDocument?.Name + "/" + nativeDocument?.DocID);
                            }
                            #endregion

                            // Detect-only ends here, inside the undo transaction, without deleting
                            // anything.
                            return htmlControlsToRemove.Count > 0;
                        }
                        if (htmlControlsToRemove.Count > 0)
                        {
                            // Runs at most count + 1 passes. Each pass deletes the first remaining
                            // tagged control and drops it from the list, and stops once none is
                            // left. A failed pass leaves its control in the list, so the next pass
                            // tries it again.
                            int max = htmlControlsToRemove.Count + 1;
                            int i = 0;
                            do
                            {
                                Word.ContentControl control = htmlControlsToRemove.FirstOrDefault(cc => cc.Tag == DOCUMENT_ID_CONTROL_TAG);
                                if (control == null)
                                {
                                    break;
                                }

                                try
                                {
                                    // The paragraph style of the control itself is kept when the
                                    // control is deleted, so the paragraph is restyled.
                                    Word.Style controlParagraphStyle = control.Range.Paragraphs.First.get_Style() as Word.Style;
                                    // Duplicate keeps a copy of the paragraph's range that can
                                    // still be used after the control is deleted.
                                    Word.Range controlParagraphRange = control.Range.Paragraphs.First.Range.Duplicate;
                                    // Delete(true) removes the control together with its contents.
                                    control.Delete(true);
                                    htmlControlsToRemove.Remove(control);

                                    Word.Range paragraphRange = controlParagraphRange.Duplicate;

                                    // An emptied paragraph loses its mark. The range collapses to
                                    // the paragraph start and reaches one character back over the
                                    // previous mark; at the very start of the story, where it
                                    // cannot move back, it reaches one character forward instead.
                                    if (RangeIsEmpty(paragraphRange))
                                    {
                                        paragraphRange.Collapse(Word.WdCollapseDirection.wdCollapseStart);
                                        int tmpStart = paragraphRange.Start;
                                        paragraphRange.MoveStart(Word.WdUnits.wdCharacter, -1);

                                        if (paragraphRange.Start == tmpStart)
                                        {
                                            paragraphRange.MoveEnd(Word.WdUnits.wdCharacter, 1);
                                        }

                                        if (paragraphRange.Text?.Length > 0)
                                        {
                                            paragraphRange.Delete();

                                            Word.Style paragraphRangeStyle = paragraphRange.Paragraphs.First.get_Style() as Word.Style;

                                            // Deleting the mark merges the paragraph with its
                                            // neighbour, which can change the style. When the
                                            // style names differ, ignoring case, the remaining
                                            // paragraph gets back the style the control's
                                            // paragraph had.
                                            if (controlParagraphStyle != null && paragraphRangeStyle?.NameLocal.ToLower() != controlParagraphStyle?.NameLocal.ToLower())
                                            {
                                                paragraphRange.Paragraphs.First.set_Style(controlParagraphStyle);
                                            }
                                        }
                                    }

                                    // Set on each successful pass and cleared on a failed one, so
                                    // outside detect-only mode the result follows the last
                                    // deletion attempt and stays false when nothing was found.
                                    docIDExists = true;
                                }
                                catch (Exception e)
                                {
                                    Logger.LogException(e);
                                    docIDExists = false;
                                }
                            }
                            while (++i < max);
                        }
                    }

                    catch (Exception e)
                    {
                        Logger.LogException(e);
                    }
                }
                // Repaints once after all deletions made with screen updating off.
                Globals.ThisAddIn.Application.ScreenRefresh();
            }
            catch (Exception e)
            {
                Logger.LogException(e);
            }
            finally
            {
                Globals.ThisAddIn.Application.ScreenUpdating = true;
                if (ThisAddIn.Instance.IsFunctionForLogging("ScreenUpdating"))
                {
                    Logger.Log("Enabled Screen Updating (VelvirenDocIdWindow.xaml.cs > RemoveDocId)");
                }
            }

            #region Logging
            if (Globals.ThisAddIn.IsFunctionForLogging("DocID"))
            {
                Logger.Log("Exit RemoveDocumentId(): " + nativeDocument?.Name + "/" + nativeDocument?.DocID);
            }
            #endregion

            return docIDExists;
        }

        /// <summary>
        /// Appends to the caller's list instead of replacing it. Only rich-text controls with the
        /// doc ID tag count, unlike RefreshDocumentId, which updates tagged controls of any type.
        /// </summary>
        private static void GetDocIdContentControls(Word.Document doc, bool currentSectionOnly, List<Word.ContentControl> controlsToRemove, Word.Range content, Word.Section fromSection, Word.Section nextSection)
        {
            foreach (Word.ContentControl cc in content.ContentControls)
            {
                if (cc.Type == Word.WdContentControlType.wdContentControlRichText && cc.Tag == DOCUMENT_ID_CONTROL_TAG)
                {
                    controlsToRemove.Add(cc);
                }
            }

            controlsToRemove.AddRange(GetContentControlsFromFooteAndDisableLinkToPreviousIfNeeded(doc, Word.WdHeaderFooterIndex.wdHeaderFooterFirstPage, currentSectionOnly, fromSection, nextSection));
            controlsToRemove.AddRange(GetContentControlsFromFooteAndDisableLinkToPreviousIfNeeded(doc, Word.WdHeaderFooterIndex.wdHeaderFooterPrimary, currentSectionOnly, fromSection, nextSection));
            controlsToRemove.AddRange(GetContentControlsFromFooteAndDisableLinkToPreviousIfNeeded(doc, Word.WdHeaderFooterIndex.wdHeaderFooterEvenPages, currentSectionOnly, fromSection, nextSection));
        }

        /// <summary>
        /// In section mode the footer is unlinked from the previous section, and the next section's
        /// footer of the same kind from this one, before the controls are read. Word keeps the
        /// linked content in the unlinked footer, so later deletions stay in this section. This
        /// also happens in detect-only mode.
        /// </summary>
        private static List<Word.ContentControl> GetContentControlsFromFooteAndDisableLinkToPreviousIfNeeded(Word.Document doc, Word.WdHeaderFooterIndex headerFooterIndex, bool currentSectionOnly, Word.Section fromSection, Word.Section nextSection)
        {
            List<Word.ContentControl> additionalControlsToRemove = new List<Word.ContentControl>();
            foreach (var headerFooter in GetFootersOfType(doc, headerFooterIndex, fromSection))
            {
                if (currentSectionOnly)
                {
                    if (headerFooter.LinkToPrevious)
                    {
                        headerFooter.LinkToPrevious = false;
                    }
                    if (nextSection != null)
                    {
                        Word.HeaderFooter nextHeaderFooter = nextSection.Footers[headerFooterIndex];
                        if (nextHeaderFooter.LinkToPrevious)
                        {
                            nextHeaderFooter.LinkToPrevious = false;
                        }
                    }
                }
                foreach (Word.ContentControl cc in headerFooter.Range.ContentControls)
                {
                    if (cc.Type == Word.WdContentControlType.wdContentControlRichText && cc.Tag == DOCUMENT_ID_CONTROL_TAG)
                    {
                        additionalControlsToRemove.Add(cc);
                    }
                }
            }

            return additionalControlsToRemove;
        }

        /// <summary>
        /// Replaces any no-doc-ID bookmark inside the section with one collapsed at the section's
        /// start, whose name comes from GetBookmarkName; FilterWhereBookmarkIsNotFound then finds
        /// it in the section's range.
        /// </summary>
        public void AddBookmarkToSection(Word.Section section)
        {
            // remove previous bookmarks
            RemoveBookmarkForSection(section);

            // get bookmark range
            var range = section.Range;
            range.Collapse(WdCollapseDirection.wdCollapseStart);

            // add bookmarks
            var bookmarkName = GetBookmarkName();

            range.Document.Bookmarks.Add(bookmarkName, range);
        }

        private void RemoveBookmarkForSection(Word.Section section)
        {
            // A prefix match, so every numbered variant of the bookmark inside the section is
            // removed.
            foreach (var bookmark in section.Range.Bookmarks.Cast<Word.Bookmark>().Where(x => x.Name.StartsWith("WORDLX_NO_DOCID_SECTION")).ToList()) // take everything in a list to avoid collection modification error
            {
                bookmark.Delete();
            }
        }

        private void RemoveBookmarkForWholeDocument(Word.Document document)
        {
            // A prefix match across the whole document, so every section loses its mark.
            foreach (var bookmark in document.Bookmarks.Cast<Word.Bookmark>().Where(x => x.Name.StartsWith("WORDLX_NO_DOCID_SECTION")).ToList()) // take everything in a list to avoid collection modification error
            {
                bookmark.Delete();
            }
        }

        /// <summary>
        /// Returns name of the section bookmark with control number appended.
        /// </summary>
        /// <returns></returns>
        private string GetBookmarkName()
        {
            // Numbers the base name, since bookmark names must be unique in a document and several
            // sections can each carry one.
            return SpecialSectionHandling.AddControlNumber("WORDLX_NO_DOCID_SECTION");
        }

        private void RemoveOtherDocIds()
        {
            // DocIDRemoveProviders is a comma list of numbers. Each known number runs its remover
            // once per occurrence, in list order, while blank, unparseable or unknown entries do
            // nothing. Example: "0, 5" runs case 0 and then case 5, because int.TryParse accepts
            // the surrounding spaces.
            string docIdRemoveProviders = SettingsManager.GetSetting("DocIDRemoveProviders", "Tools", string.Empty);
            if (string.IsNullOrWhiteSpace(docIdRemoveProviders))
            {
                return;
            }

            const int WORDLX_ENTERPRISE_DOCID = 0;
            const int LITERAWARE_FORTE = 5;
            const int LITERAWARE_INNOVA = 4;
            const int DORVOLIA_DOCID = 2;
            const int BRAMEZA_DOCID = 1;
            const int NETDOCUMENTS_DOCID = 3;
            const int BIG_HAND_DOCID = 6;

            foreach (var providerStr in docIdRemoveProviders.Split(','))
            {
                if (int.TryParse(providerStr, out int provider))
                {
                    switch (provider)
                    {
                        case WORDLX_ENTERPRISE_DOCID:
                            RemoveWordLXEnterpriseDocId();
                            break;
                        case LITERAWARE_FORTE:
                            RemoveLiteraForteDocId();
                            break;
                        case LITERAWARE_INNOVA:
                            RemoveLiteraInnovaDocId();
                            break;
                        case DORVOLIA_DOCID:
                            RemoveDorvoliaDocId();
                            break;
                        case BRAMEZA_DOCID:
                            RemoveBramezaDocId();
                            break;
                        case NETDOCUMENTS_DOCID:
                            RemoveNetDocumentsDocId();
                            break;
                        case BIG_HAND_DOCID:
                            RemoveBigHandDocId();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// In every existing footer, deletes the paragraph holding each DOCPROPERTY field whose
        /// code contains CUS_DocIDChunk. It then deletes the listed custom properties and every
        /// property whose name starts with that prefix.
        /// </summary>
        private void RemoveBigHandDocId()
        {
            Word.Document doc = nativeDocument;

            #region remove shapes and text inside doc id

            string customPropertyInductorName = "CUS_DocIDChunk";

            foreach (Word.Section section in doc.Sections)
            {
                foreach (Word.HeaderFooter headerFooter in section.Footers)
                {
                    if (headerFooter.Exists)
                    {
                        // Fields are gathered first and deleted afterwards, so the Fields
                        // collection is not changed while it is being walked.
                        List<Word.Field> fieldsToRemove = new List<Word.Field>();

                        foreach (Word.Field field in headerFooter.Range.Fields)
                        {
                            if (field.Type == WdFieldType.wdFieldDocProperty)
                            {
                                if (field.Code.Text.Contains(customPropertyInductorName))
                                {
                                    fieldsToRemove.Add(field);
                                }
                            }
                        }

                        foreach (Word.Field fieldToRemove in fieldsToRemove)
                        {
                            try
                            {
                                // The field's whole first paragraph is deleted, not only the
                                // field; a failure is logged and the next field is tried.
                                Word.Range rangeToRemove = fieldToRemove.Code.Paragraphs.First.Range;
                                rangeToRemove.Delete();
                            }
                            catch (Exception e)
                            {
                                Logger.LogException(e);
                            }
                        }
                    }
                }
            }

            #endregion

            #region remove custom properies related to doc id

            List<string> customPropertiesToRemove = new List<string>()
            {
                "CUS_DocIDActiveBits",
                "CUS_DocIDLocation",
                "CUS_DocIDReference",
                "CUS_DocIDString",
                "icVersion",
            };

            var customProperties = doc.CustomDocumentProperties as Microsoft.Office.Core.DocumentProperties;
            // Copied into a list first, so deleting properties does not change the collection
            // being walked; a document without custom properties leaves the list null and nothing
            // is deleted.
            List<DocumentProperty> list = customProperties?.Cast<Microsoft.Office.Core.DocumentProperty>().ToList();

            if (list != null)
            {
                foreach (DocumentProperty customProperty in list)
                {
                    if (customPropertiesToRemove.Contains(customProperty.Name) || customProperty.Name.StartsWith(customPropertyInductorName))
                    {
                        customProperty.Delete();
                    }
                }
            }

            #endregion
        }

        /// <summary>
        /// Deletes shapes in existing footers that hold text, which Word reports as HasText -1
        /// (true), when the text's first paragraph has one particular style name. Shapes are
        /// collected first and deleted after the scan.
        /// </summary>
        private void RemoveLiteraForteDocId()
        {
            Word.Document doc = nativeDocument;

            List<Word.Shape> findings = new List<Word.Shape>();
            foreach (Word.Section section in doc.Sections)
            {
                foreach (Word.HeaderFooter headerFooter in section.Footers)
                {
                    if (headerFooter.Exists)
                    {
                        foreach (Word.Shape shape in headerFooter.Range.ShapeRange)
                        {
                            if (shape.TextFrame?.HasText == -1)
                            {
                                if ((shape.TextFrame?.TextRange?.Paragraphs.First.get_Style() as Word.Style)?.NameLocal == "MacPac Trailer")
                                {
                                    findings.Add(shape);
                                }
                            }
                        }
                    }
                }
            }

            foreach(var shape in findings)
            {
                shape.Delete();
            }
        }

        /// <summary>
        /// In each existing footer, deletes IF fields whose nested fields include both a
        /// DOCVARIABLE naming SWDocIDLocation and a DOCPROPERTY naming SWDocID. It then removes
        /// three document variables and the SWDocID property.
        /// </summary>
        private void RemoveLiteraInnovaDocId()
        {
            Word.Document doc = nativeDocument;


            foreach (Word.Section section in doc.Sections)
            {
                foreach (Word.HeaderFooter headerFooter in section.Footers)
                {
                    if (headerFooter.Exists)
                    {
                        List<Word.Field> fields = headerFooter.Range.Fields.Cast<Word.Field>().Where(x => x.Type == WdFieldType.wdFieldIf).ToList();
                        // The fields are first copied into a list, which is then walked from its
                        // last entry to its first.
                        for (var i = fields.Count - 1; i >= 0; i--)
                        {
                            Word.Field field = fields[i];

                            List<Word.Field> variables = field.Code.Fields.Cast<Word.Field>().ToList();

                            // Both tests are substring matches on the field code, so a DOCPROPERTY
                            // naming SWDocIDLocation would also satisfy the second one.
                            if (variables.Any(x => x.Type == WdFieldType.wdFieldDocVariable && x.Code.Text?.Contains("SWDocIDLocation") == true))
                            {
                                if (variables.Any(x => x.Type == WdFieldType.wdFieldDocProperty && x.Code.Text?.Contains("SWDocID") == true))
                                {
                                    field.Delete();
                                }
                            }
                        }
                    }
                }
            }

            List<string> variablesNameToRemove = new List<string>()
            {
                "liInnovaVariables",
                "SWDocIDLocation",
                "SWOtherInfo",
            };

            foreach (Variable variable in doc.Variables)
            {
                if (variablesNameToRemove.Contains(variable.Name))
                {
                    variable.Delete();
                }
            }

            DocumentPropertyUtil.RemovePropertyByExactName("SWDocID", doc);
        }

        /// <summary>
        /// In each existing footer, deletes the first paragraph holding a DOCVARIABLE field that
        /// names NETDOCUMENTS_VARIABLE, then deletes that document variable.
        /// </summary>
        private void RemoveNetDocumentsDocId()
        {
            Word.Document doc = nativeDocument;


            foreach (Word.Section section in doc.Sections)
            {
                foreach (Word.HeaderFooter headerFooter in section.Footers)
                {
                    if (headerFooter.Exists)
                    {
                        foreach (Word.Paragraph paragraph in headerFooter.Range.Paragraphs)
                        {
                            if (paragraph.Range.Fields.Cast<Word.Field>().Where(x => x.Type == WdFieldType.wdFieldDocVariable && x.Code.Text?.Contains(NETDOCUMENTS_VARIABLE) == true).Any())
                            {
                                paragraph.Range.Delete();
                                // Only the first such paragraph of each footer is deleted, and the
                                // break stops walking paragraphs once one has been removed.
                                break;
                            }
                        }
                    }
                }
            }

            foreach (Variable variable in doc.Variables)
            {
                if (variable.Name == NETDOCUMENTS_VARIABLE)
                {
                    variable.Delete();
                    // Document variable names are unique, so the loop ends at the match.
                    return;
                }
            }
        }

        /// <summary>
        /// Collects fields whose trimmed code is exactly "DOCPROPERTY DMDocID" in every footer,
        /// existing or not, deletes them and then removes a fixed list of short properties. The
        /// comparison is exact, so a code with a switch or different inner spacing is not matched.
        /// </summary>
        private void RemoveBramezaDocId()
        {
            Word.Document doc = nativeDocument;

            List<Word.Field> fieldsToRemove = new List<Word.Field>();
            foreach (Word.Section section in doc.Sections)
            {
                foreach (Word.HeaderFooter headerFooter in section.Footers)
                {
                    foreach (Word.Field field in headerFooter.Range.Fields)
                    {
                        if (field.Code.Text.Trim() == "DOCPROPERTY DMDocID")
                        {
                            fieldsToRemove.Add(field);
                        }
                    }
                }
            }

            foreach (Word.Field fieldToRemove in fieldsToRemove)
            {
                fieldToRemove.Delete();
            }

            DocumentPropertyUtil.RemoveShortProperty("DmAuthor", doc);
            DocumentPropertyUtil.RemoveShortProperty("DmClientNum", doc);
            DocumentPropertyUtil.RemoveShortProperty("DmDatabase", doc);
            DocumentPropertyUtil.RemoveShortProperty("DmDocDescription", doc);
            DocumentPropertyUtil.RemoveShortProperty("DmDocID", doc);
            DocumentPropertyUtil.RemoveShortProperty("DmDocNum", doc);
            DocumentPropertyUtil.RemoveShortProperty("DmDocType", doc);
            DocumentPropertyUtil.RemoveShortProperty("DmMatterNum", doc);
            DocumentPropertyUtil.RemoveShortProperty("DMSFooterStatus50", doc);
            DocumentPropertyUtil.RemoveShortProperty("DmTypist", doc);
            DocumentPropertyUtil.RemoveShortProperty("DmVersionNum", doc);
            DocumentPropertyUtil.RemoveShortProperty("FrTStylesDone", doc);
            DocumentPropertyUtil.RemoveShortProperty("TemplateCode50", doc);
            DocumentPropertyUtil.RemoveShortProperty("TemplateVersion50", doc);
        }

        /// <summary>
        /// The Subject property holds the stamp text. Every exact occurrence of it in existing
        /// footers is cleared, or its whole table deleted when it sits alone in a one-row, one-cell
        /// table, and Subject is emptied once any match was found. Any failure of the property
        /// access is swallowed.
        /// </summary>
        private void RemoveDorvoliaDocId()
        {
            Word.Document doc = nativeDocument;

            if (doc.BuiltInDocumentProperties is Microsoft.Office.Core.DocumentProperties properties)
            {
                try
                {
                    // only check if the "subject" property is not empty. it's assumed that the subject already contains the other metadata
                    Microsoft.Office.Core.DocumentProperty property = properties["Subject"];
                    // A missing Subject or a non-string value gives null, and then nothing is
                    // searched.
                    string docIdStatements = property?.Value as string;

                    if (docIdStatements != null)
                    {
                        bool removed = false;

                        Globals.ThisAddIn.Application.ScreenUpdating = false;
                        if (ThisAddIn.Instance.IsFunctionForLogging("ScreenUpdating"))
                        {
                            Logger.Log("Disabled Screen Updating (VelvirenDocIdWindow.xaml.cs > RemoveDorvoliaDocId)");
                        }
                        try
                        {
                            foreach (Word.Section section in doc.Sections)
                            {
                                foreach (Word.HeaderFooter hf in section.Footers)
                                {
                                    if (hf.Exists)
                                    {
                                        Word.Range range = hf.Range;
                                        // Each Execute moves range onto the next match, so a
                                        // duplicate is saved per match, and the loop ends once
                                        // Find reports nothing more.
                                        Word.Find find = range.Find;
                                        find.Forward = true;
                                        find.Format = false;

                                        List<Word.Range> rangesToRemove = new List<Word.Range>();
                                        bool found = true;

                                        while (found)
                                        {
                                            find.Execute(docIdStatements);
                                            found = find.Found;

                                            if (find.Found)
                                            {
                                                removed = true;
                                                rangesToRemove.Add(range.Duplicate);
                                            }
                                        }

                                        foreach (var rangeToRemove in rangesToRemove)
                                        {
                                            // Matches are rechecked with an exact, case-sensitive
                                            // comparison before anything is cleared.
                                            if (rangeToRemove.Text == docIdStatements)
                                            {
                                                try
                                                {
                                                    // A stamp alone in a single-cell table loses its
                                                    // table as well; otherwise only the text is cleared,
                                                    // and a failure is ignored.
                                                    if (rangeToRemove.Tables.Count > 0 && rangeToRemove.Tables[1].Rows.Count == 1 && rangeToRemove.Tables[1].Rows[1].Cells.Count == 1)
                                                    {
                                                        rangeToRemove.Tables[1].Delete();
                                                    }
                                                    else
                                                    {
                                                        rangeToRemove.Text = "";
                                                    }
                                                }
                                                catch
                                                {

                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            Logger.LogException(e);
                        }
                        finally
                        {
                            Globals.ThisAddIn.Application.ScreenUpdating = true;
                            if (ThisAddIn.Instance.IsFunctionForLogging("ScreenUpdating"))
                            {
                                Logger.Log("Enabled Screen Updating (VelvirenDocIdWindow.xaml.cs > RemoveDorvoliaDocId)");
                            }
                        }
                        if (removed)
                        {
                            properties["Subject"].Value = string.Empty;
                        }
                    }
                }
                catch { }
            }
        }



        /// <summary>
        /// Copies, in document order, the sections whose range holds no bookmark starting with the
        /// no-doc-ID prefix; the insert methods walk this list, and its order gives SkipFirstPage
        /// its first section.
        /// </summary>
        private List<Word.Section> FilterWhereBookmarkIsNotFound(Word.Sections input)
        {
            List<Word.Section> newInput = new List<Word.Section>();
            foreach (Word.Section section in input)
            {
                if (!section.Range.Bookmarks.Cast<Word.Bookmark>().Any(x => x.Name.StartsWith("WORDLX_NO_DOCID_SECTION")))
                {
                    newInput.Add(section);
                }
            }
            return newInput;
        }

        #endregion

        #region Additional Utilities

        /// <summary>
        /// Get the DocID with which the document should be updated with the current property values.
        /// </summary>
        /// <returns>New DocID value.</returns>
        private string GetDocumentId(bool isDocIDAutoUpdate = true)
        {
            try
            {
                if (isDocIDAutoUpdate)
                {
                    // This procedure is used when the docid is not caught in the api call (DMS removes it in the api)
                    // and saved from the "Update Document ID" button in the app
                    // Needed to add this function here because the VelvirenDocIDWindow gets to end the process
                    // before sending the update again, and it gets caught by the file open event first, thus still having the new set bookmark
                    SetSkipDocIdAutoUpdateForThisDoc(false);
                }

                // Without document-management mode the ID comes from the DocIdFieldPositions
                // pattern by replacing its three placeholders. Each present value carries its
                // prefix before it, or after it when the matching UseAsSuffix setting is on; an
                // absent value leaves its placeholder empty.
                if (!usesDocManagement)
                {
                    //Retrieve Document path
                    string docNameOrFullPath = null;

                    string author = null;
                    string dateFormatted = null;
                    // The saved date also decides the name. A document with a saved date uses its
                    // name only, unless EnableDocIDFilePath asks for the full path, and one
                    // without a saved date always uses FullName.
                    bool existingSavedDate = DocumentUtil.TryGetDateLastSaved(out DateTime dateLastSaved);

                    bool enableDocIDFilePath = SettingsManager.GetSettingAsBool("EnableDocIDFilePath", "Tools", false);
                    if (existingSavedDate && !enableDocIDFilePath)
                    {
                        //Use only the document name (ex: Document1)
                        docNameOrFullPath = nativeDocument.Name;
                    }
                    else
                    {
                        //Use the whole path (ex: c:\Users...\Document1)
                        docNameOrFullPath = nativeDocument.FullName;
                    }

                    if (this.CbIncludeAuthorId.IsChecked.Value)
                    {
                        // The author from the web call wins, and the Word author is the fallback;
                        // a blank Word author leaves author null, so the placeholder becomes
                        // empty.
                        if (TryGetAuthorInfo(out AuthorInfo authorInfo))
                        {
                            //Get Doc Author via Author API (web)
                            author = authorInfo.ToString();
                        }
                        else
                        {
                            //Get Doc Author (Word)
                            DocumentUtil.TryGetWordAuthor(out string docAuthor);
                            if (!string.IsNullOrWhiteSpace(docAuthor))
                            {
                                author = docAuthor;
                            }
                        }



                    }

                    if (this.CbIncludeLastSavedDate.IsChecked.Value)
                    {
                        // Without a saved date the date is left out unless UseDateTimeNow is set,
                        // which also replaces an existing saved date with the current time.
                        if (existingSavedDate || UseDateTimeNow)
                        {
                            if (UseDateTimeNow)
                            {
                                dateLastSaved = DateTime.Now;
                            }

                            //Get Date
                            string dateFormat = SettingsManager.GetSetting("DocIDLastSavedDateFormat", "Tools", null, MLanguageUtil.GetDocumentLanguage(nativeDocument));

                            try
                            {
                                // A missing format is sent into the catch by throwing. A missing
                                // format, an invalid format and an unknown culture therefore all
                                // end as long date plus long time in the current culture.
                                if (dateFormat == null)
                                {
                                    throw new FormatException();
                                }

                                // The culture used for formatting comes from a language resource
                                // rather than from the document language read above.
                                var cultureId = MLanguageUtil.GetResource(MLanguageResourceEnum.DateCultureID);
                                dateFormatted = dateLastSaved.ToString(dateFormat, CultureInfo.CreateSpecificCulture(cultureId));
                            }
                            catch
                            {
                                dateFormatted = dateLastSaved.ToLongDateString() + " " + dateLastSaved.ToLongTimeString();
                            }
                        }
                    }

                    // fields
                    MsoLanguageID docLang = MLanguageUtil.GetDocumentLanguage(nativeDocument);
                    // Example with the default pattern and prefixes and no suffix settings: name
                    // "Memo.docx", author "Ana Lee" and formatted date text T give "Memo.docx -
                    // Ana Lee - T"; with the author unchecked the result is "Memo.docx - T".
                    string docIdStatementFormat = SettingsManager.GetSetting("DocIdFieldPositions", "Tools", "[FILENAME][AUTHORID][LASTSAVEDDATE]", docLang);
                    string authorPrefix = SettingsManager.GetSetting("AuthorIdPrefix", "Tools", " - ", docLang);
                    string lastSavedDatePrefix = SettingsManager.GetSetting("LastSavedDatePrefix", "Tools", " - ", docLang);
                    bool authorIdAsSuffix = SettingsManager.GetSettingAsBool("AuthorIdUseAsSuffix", "Tools", false, docLang);
                    bool lastSavedDateAsSuffix = SettingsManager.GetSettingAsBool("LastSavedDateUseAsSuffix", "Tools", false, docLang);

                    //Create Doc Id
                    string docNameOrFullPathStr = docNameOrFullPath != null ? docNameOrFullPath : string.Empty;
                    // Suffix mode puts the prefix after the value: author "Lee" with " - " gives
                    // "Lee - ".
                    string authorStr = author != null ? (authorIdAsSuffix ? author + authorPrefix : authorPrefix + author) : string.Empty;
                    string dateFormattedStr = dateFormatted != null ? (lastSavedDateAsSuffix ? dateFormatted + lastSavedDatePrefix : lastSavedDatePrefix + dateFormatted) : string.Empty;

                    string docId = docIdStatementFormat
                        .Replace(FILENAME_REPLACEMENT, docNameOrFullPathStr)
                        .Replace(AUTHORID_REPLACEMENT, authorStr)
                        .Replace(LASTSAVEDDATE_REPLACEMENT, dateFormattedStr);

                    return docId;
                }
                else
                {
                    // Variables are read from the file at most once per instance, and only when
                    // the constructor detected document-management mode itself.
                    if (DMSVariables == null && tryToObtainDMSVariables) // retrieve variables from file if possible
                    {
                        DMSVariables = DMSManager.GetDMSVariables(nativeDocument?.FullName);
                        tryToObtainDMSVariables = false;
                    }

                    // The current check boxes are passed to DocManagementUtilities.SaveSettings on
                    // every computation, and the same settings object drives the ID text.
                    DocManagementSettings settings = SaveDocManagementSettings();
                    DocManagementUtilities.SaveSettings(settings);

                    return DocManagementUtilities.GetDocumentID(nativeDocument, settings, DMSOnSave, DMSVariables);
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);

                // Any failure is logged and yields null, which the callers use as the ID text.
                return null;
            }
        }

        private static string GetNewDocumentIdControlName()
        {
            // A new GUID for each call keeps control titles distinct.
            return string.Format(DOCUMENT_ID_CONTROL_NAME_TEMPLATE, Guid.NewGuid().ToString());
        }

        private static bool TryGetAuthorInfo(out AuthorInfo authorInfo)
        {
            // No call is made without a non-blank session key. Status 200 returns the author; 300,
            // any other status, a missing response or a missing key return false with a null
            // author.
            var sessionKey = AdminPanelWebApi.GetAuthKey();
            if (sessionKey != null && !string.IsNullOrWhiteSpace(sessionKey.ToString()))
            {
                var client = RestClientFactory.Create(ConfigSettings.WebApiUrl);
                var apiCall = new WebserviceCall(
                    "GetCurrentAuthor",
                    new List<WSParameter>
                    {
                        new WSParameter("authKey", sessionKey.ToString())
                    });
                apiCall.Execute(false, true, true, "", false);

                var response = apiCall.Response.GetContentAsApiResponseDTO<AuthorInfo>();
                if (response != null)
                {
                    switch(response.StatusCode)
                    {
                        case 200:
                            authorInfo = response.Data;
                            return true;
                        case 300:
                            authorInfo = null;
                            return false;
                    }
                }
            }

            authorInfo = null;
            return false;
        }

        /// <summary>
        /// With fromSection set, returns only that section's footer of the given kind; otherwise
        /// one footer per section in document order, including footers that do not exist.
        /// </summary>
        private static List<Word.HeaderFooter> GetFootersOfType(Word.Document doc, Word.WdHeaderFooterIndex footerId, Word.Section fromSection = null)
        {
            List<Word.HeaderFooter> footers = new List<Word.HeaderFooter>();
            if (fromSection != null)
            {
                footers.Add(fromSection.Footers[footerId]);
            }
            else
            {
                foreach (Word.Section section in doc.Sections)
                {
                    footers.Add(section.Footers[footerId]);
                }
            }
            return footers;
        }

        /// <summary>
        /// Determines if any DocID's are present in the document.
        /// </summary>
        /// <param name="doc">Document to check for DocID's</param>
        /// <returns>Boolean value indicating whether or not DocID's exist. True indicates that one or more DocID's are found, False if otherwise.</returns>
        public static bool HasDocIDFound(Word.Document doc)
        {
            // Searches the main text and all three footer kinds of every section with no section
            // scope, so no footer link is changed.
            List<Word.ContentControl> finding = new List<Word.ContentControl>();

            GetDocIdContentControls(doc, false, finding, doc.Content, null, null);

            return finding.Count > 0;
        }

        #endregion Additional Utilities
    }
}
