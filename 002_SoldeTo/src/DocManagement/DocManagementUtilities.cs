/*
 * Stamps and refreshes a document ID in the active Word document for files held in a document
 * management system, and answers questions about such files through a remote connector. Public
 * entry points can take a JSON string, which is parsed into DMSVariables. After a successful parse
 * they delete the document's cached "IManageDocInfoCache(...)" variables. They then unprotect the
 * document, let DocIdStamp refresh the ID and protect it again. GetDocumentID builds the ID text
 * from either the JSON values or those cached variables, using configurable prefixes, suffix flags
 * and a placeholder template. Most settings are read from the "DocumentManagement" section, with a
 * second section supplying the default. IManageTools forwards DMS queries to a connector plugin
 * and parses its string replies.
 */
using SoldeTo;
using SoldeTo.Common;
using SoldeTo.MultiLanguage;
using SoldeTo.Util;
using SoldeTo.Windows;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using Word = Microsoft.Office.Interop.Word;

namespace SoldeTo.DocManagement
{
    /// <summary>
    /// Instance members always act on ThisAddIn's ActiveDocument. The static helpers take the
    /// document or settings they need, or also read the active document.
    /// </summary>
    public class DocManagementUtilities : IDocManagementUtilities
    {
        /// <summary>
        /// Refreshes the ID without injected values, so DocIdStamp works from whatever the document
        /// already holds. Returns 0 when the document is read-only or the refresh succeeds, and the
        /// exception's HResult when it fails.
        /// </summary>
        public int AddDocumentID(bool skipSave, bool showDocumentIdDialog = false)
        {
            return AddDocumentID_Inner("DMS AddDocumentId()", skipSave, showDocumentIdDialog);
        }
        /// <summary>
        /// Adds -1 for blank JSON and -2 for JSON that fails to parse to the return codes of the
        /// inner method. In both cases the document is left untouched, because the cached variables
        /// are cleared only after a successful parse.
        /// </summary>
        public int AddDocumentID(string json, bool skipSave, bool showDocumentIdDialog = false)
        {
            if (string.IsNullOrWhiteSpace(json))
            {
                return -1;
            }

            DMSVariables variables = null;
            try
            {
                // A JSON literal "null" deserializes to null, and this reaches the inner method as
                // "no injected values".
                variables = JsonConvert.DeserializeObject<DMSVariables>(json);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                return -2;
            }

            ClearDocumentManagementVariables();
            return AddDocumentID_Inner("DMS AddDocumentId() with JSON parameter", skipSave, showDocumentIdDialog, variables);
        }

        /// <summary>
        /// A read-only document returns 0, the same as success, with no changes. If
        /// UnprotectIfNeeded reports false, nothing is refreshed and 0 is still returned.
        /// Exceptions are shown in a modal error dialog, and their HResult becomes the result.
        /// </summary>
        private int AddDocumentID_Inner(string methodName, bool skipSave, bool showDocumentIdDialog = false, DMSVariables variables = null)
        {
            Word.Document doc = ThisAddIn.Instance.Application.ActiveDocument;
            if (doc.ReadOnly)
            {
                return 0;
            }

            ProtectionManager pm = new ProtectionManager(doc, false);
            try
            {
                // The setting decides whether the user may be prompted for a password. The ID
                // refresh and the draft date stamp update both edit the document, so they run
                // between unprotecting and re-protecting.
                if (pm.UnprotectIfNeeded(SettingsManager.GetSettingAsBool("ShowPasswordPromptOnSave", "Tools", false)))
                {
                    this.RefreshDocumentId(skipSave, showDocumentIdDialog, variables);
                    DraftDateStamp.UpdateDraftDateStampFields(doc);

                    pm.ReProtectIfNeeded();
                }

                return 0;
            }
            catch (Exception ex)
            {
                ShowError(ex, methodName);
                return ex.HResult;
            }
        }

        /// <summary>
        /// Shows the message followed by the full stack trace in a modal window that blocks until
        /// the user closes it.
        /// </summary>
        private static void ShowError(Exception ex, string title)
        {
            new VelvirenInformationWindow(ex.Message + "\n\n" + ex.StackTrace, title, WordDefaultIconType.Error).ShowDialog();
        }

        public void AddDocumentIdOnOpen()
        {
            AddDocumentIdOnOpen_Inner("DMS AddDocumentIdOnOpen()");
        }
        /// <summary>
        /// Blank or unparseable JSON returns silently, with parse errors only logged. The
        /// document's cached variables are then kept.
        /// </summary>
        public void AddDocumentIdOnOpen(string json)
        {
            if (string.IsNullOrWhiteSpace(json))
            {
                return;       
            }

            DMSVariables variables = null;
            try
            {
                variables = JsonConvert.DeserializeObject<DMSVariables>(json);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                return;
            }

            ClearDocumentManagementVariables();
            AddDocumentIdOnOpen_Inner("DMS AddDocumentIdOnOpen() with JSON parameter", variables);
        }

        /// <summary>
        /// Differs from the save path in several ways. It uses the on-open password prompt setting
        /// and refreshes only when UpdateDocumentIdOnOpen is enabled. It always passes
        /// skipSave=true with no dialog, and it logs errors instead of showing them.
        /// </summary>
        private void AddDocumentIdOnOpen_Inner(string methodName, DMSVariables variables = null)
        {
            Word.Document doc = ThisAddIn.Instance.Application.ActiveDocument;
            if (doc.ReadOnly)
            {
                return;
            }

            try
            {
                ProtectionManager pm = new ProtectionManager(doc, false);
                if (pm.UnprotectIfNeeded(SettingsManager.GetSettingAsBool("ShowPasswordPromptOnOpen", "Tools", false)))
                {
                    // Reads UpdateDocumentIdOnOpen from the "DocumentManagement" section. When
                    // that is absent, it uses the same key from the second section as the default.
                    if (SettingsManager.GetSettingAsBool("UpdateDocumentIdOnOpen", "DocumentManagement", SettingsManager.GetSettingAsBool("UpdateDocumentIdOnOpen", "IManage")))
                    {
                        this.RefreshDocumentId(true, false, variables);
                    }

                    pm.ReProtectIfNeeded();
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }

        /// <summary>
        /// DMSOnSave is the inverse of skipSave. A positive auto-add value both enables automatic
        /// adding and is handed to DocIdStamp unchanged. Errors are shown in a dialog, not
        /// rethrown, so AddDocumentID_Inner still returns 0 after a failed refresh.
        /// </summary>
        private void RefreshDocumentId(bool skipSave = true, bool showDocumentIdDialog = false, DMSVariables variables = null)
        {
            try
            {
                DocIdStamp docIdWin = new DocIdStamp(true);
                docIdWin.DMSVariables = variables;
                docIdWin.DMSOnSave = !skipSave;
                int autoAddOnSave = SettingsManager.GetAutoAddDocIdOnSaveAsInt();
                docIdWin.RefreshDocumentId(autoAddOnSave > 0, false, false, autoAddOnSave, showDocumentIdDialog);
            }
            catch (Exception ex)
            {
                ShowError(ex, "DMS RefreshDocumentId()");
            }
        }

        /// <summary>
        /// Stores the whole settings object as one JSON string under the "IManageSettings" registry
        /// value. LoadSettings reads it back from there.
        /// </summary>
        public static void SaveSettings(DocManagementSettings settings)
        {
            string sz = JObject.FromObject(settings).ToString();
            Registry.SetValue(ConfigSettings.VelvirenKeyFolder, "IManageSettings", sz);
        }

        /// <summary>
        /// Returns null when the registry value is missing, is not a string, or fails to parse.
        /// GetDocumentID replaces a null settings object with a default DocManagementSettings.
        /// </summary>
        public static DocManagementSettings LoadSettings()
        {
            if(Registry.GetValue(ConfigSettings.VelvirenKeyFolder, "IManageSettings", null) is string sz)
            {
                try
                {
                    return JObject.Parse(sz).ToObject<DocManagementSettings>();
                }
                catch { }
            }
            return null;
        }

        /// <summary>
        /// Works in two stages. The first reads the prefix text, suffix flags and last-saved date.
        /// Errors there are only logged, and whatever has loaded so far is used. The second reads
        /// the field values and fills the template. It returns null when there are no JSON values
        /// and the document has no Variables, or when the second stage throws.
        /// </summary>
        public static string GetDocumentID(Word.Document doc, DocManagementSettings settings, bool onSave = false, DMSVariables jsonVariables = null)
        {
            if (settings == null) settings = new DocManagementSettings();

            string DocumentNumber = null;
            string DocumentVersion = null;
            string DatabaseName = null;
            string AuthorId = null;
            string ClientId = null;
            string Matter = null;
            string DocumentDescription = null;
            string LastSavedDate = null;

            string DocumentNumberPrefix = null;
            string DocumentVersionPrefix = null;
            string DatabaseNamePrefix = null;
            string AuthorIdPrefix = null;
            string ClientIdPrefix = null;
            string MatterPrefix = null;
            string DocumentDescriptionPrefix = null;
            string LastSavedDatePrefix = null;

            bool DocumentNumberSuffic = false;
            bool DocumentVersionSuffic = false;
            bool DatabaseNameSuffic = false;
            bool AuthorIdSuffic = false;
            bool ClientIdSuffic = false;
            bool MatterSuffic = false;
            bool DocumentDescriptionSuffic = false;
            bool LastSavedDateSuffic = false;

            try
            {
                //prefix
                DocumentNumberPrefix = SettingsManager.GetSetting("DocumentNumberPrefix", "DocumentManagement", SettingsManager.GetSetting("DocumentNumberPrefix", "IManage", ""));
                DocumentVersionPrefix = SettingsManager.GetSetting("DocumentVersionPrefix", "DocumentManagement", SettingsManager.GetSetting("DocumentVersionPrefix", "IManage", ""));
                DatabaseNamePrefix = SettingsManager.GetSetting("DatabaseNamePrefix", "DocumentManagement", SettingsManager.GetSetting("DatabaseNamePrefix", "IManage", ""));
                AuthorIdPrefix = SettingsManager.GetSetting("AuthorIdPrefix", "DocumentManagement", SettingsManager.GetSetting("AuthorIdPrefix", "IManage", ""));
                ClientIdPrefix = SettingsManager.GetSetting("ClientIdPrefix", "DocumentManagement", SettingsManager.GetSetting("ClientIdPrefix", "IManage", ""));
                MatterPrefix = SettingsManager.GetSetting("MatterPrefix", "DocumentManagement", SettingsManager.GetSetting("MatterPrefix", "IManage", ""));
                DocumentDescriptionPrefix = SettingsManager.GetSetting("DocumentDescriptionPrefix", "DocumentManagement", SettingsManager.GetSetting("DocumentDescriptionPrefix", "IManage", ""));
                LastSavedDatePrefix = SettingsManager.GetSetting("LastSavedDatePrefix", "DocumentManagement", SettingsManager.GetSetting("LastSavedDatePrefix", "IManage", ""));

                // Turns escape text typed into the settings into real characters: a doubled
                // backslash becomes one backslash, \r, \v and \t become control characters, and
                // \nbsp becomes a non-breaking space. For example, a prefix stored as "No.\t"
                // yields "No." followed by a tab.
                DocumentNumberPrefix = DocumentNumberPrefix.Replace("\\\\", "\\").Replace("\\r", "\r").Replace("\\v", "\v").Replace("\\t", "\t").Replace("\\nbsp", "\xA0");//non-breaking space
                DocumentVersionPrefix = DocumentVersionPrefix.Replace("\\\\", "\\").Replace("\\r", "\r").Replace("\\v", "\v").Replace("\\t", "\t").Replace("\\nbsp", "\xA0");//non-breaking space
                DatabaseNamePrefix = DatabaseNamePrefix.Replace("\\\\", "\\").Replace("\\r", "\r").Replace("\\v", "\v").Replace("\\t", "\t").Replace("\\nbsp", "\xA0");//non-breaking space
                AuthorIdPrefix = AuthorIdPrefix.Replace("\\\\", "\\").Replace("\\r", "\r").Replace("\\v", "\v").Replace("\\t", "\t").Replace("\\nbsp", "\xA0");//non-breaking space
                ClientIdPrefix = ClientIdPrefix.Replace("\\\\", "\\").Replace("\\r", "\r").Replace("\\v", "\v").Replace("\\t", "\t").Replace("\\nbsp", "\xA0");//non-breaking space
                MatterPrefix = MatterPrefix.Replace("\\\\", "\\").Replace("\\r", "\r").Replace("\\v", "\v").Replace("\\t", "\t").Replace("\\nbsp", "\xA0");//non-breaking space
                DocumentDescriptionPrefix = DocumentDescriptionPrefix.Replace("\\\\", "\\").Replace("\\r", "\r").Replace("\\v", "\v").Replace("\\t", "\t").Replace("\\nbsp", "\xA0");//non-breaking space
                LastSavedDatePrefix = LastSavedDatePrefix.Replace("\\\\", "\\").Replace("\\r", "\r").Replace("\\v", "\v").Replace("\\t", "\t").Replace("\\nbsp", "\xA0");//non-breaking space

                //suffix
                DocumentNumberSuffic = SettingsManager.GetSettingAsBool("DocumentNumberUseAsSuffix", "DocumentManagement", SettingsManager.GetSettingAsBool("DocumentNumberUseAsSuffix", "IManage"));
                DocumentVersionSuffic = SettingsManager.GetSettingAsBool("DocumentVersionUseAsSuffix", "DocumentManagement", SettingsManager.GetSettingAsBool("DocumentVersionUseAsSuffix", "IManage"));
                DatabaseNameSuffic = SettingsManager.GetSettingAsBool("DatabaseNameUseAsSuffix", "DocumentManagement", SettingsManager.GetSettingAsBool("DatabaseNameUseAsSuffix", "IManage"));
                AuthorIdSuffic = SettingsManager.GetSettingAsBool("AuthorIdUseAsSuffix", "DocumentManagement", SettingsManager.GetSettingAsBool("AuthorIdUseAsSuffix", "IManage"));
                ClientIdSuffic = SettingsManager.GetSettingAsBool("ClientIdUseAsSuffix", "DocumentManagement", SettingsManager.GetSettingAsBool("ClientIdUseAsSuffix", "IManage"));
                MatterSuffic = SettingsManager.GetSettingAsBool("MatterUseAsSuffix", "DocumentManagement", SettingsManager.GetSettingAsBool("MatterUseAsSuffix", "IManage"));
                DocumentDescriptionSuffic = SettingsManager.GetSettingAsBool("DocumentDescriptionUseAsSuffix", "DocumentManagement", SettingsManager.GetSettingAsBool("DocumentDescriptionUseAsSuffix", "IManage"));
                LastSavedDateSuffic = SettingsManager.GetSettingAsBool("LastSavedDateUseAsSuffix", "DocumentManagement", SettingsManager.GetSettingAsBool("LastSavedDateUseAsSuffix", "IManage"));

                // On save the current time is used. Otherwise the document's last-saved date is
                // used if it can be read. If neither applies, LastSavedDate stays null and
                // contributes nothing but its prefix.
                DateTime dtLastSaved = DateTime.MinValue;
                if (onSave || DocumentUtil.TryGetDateLastSaved(out dtLastSaved))
                {
                    if (onSave) dtLastSaved = DateTime.Now;
                    string sLastSavedDateFormat = SettingsManager.GetSetting("DocIDLastSavedDateFormat", "Tools", null, MLanguageUtil.ActiveDocumentLanguage);
                    try
                    {
                        // A missing format is forced into the catch below. That catch also handles
                        // a bad format string or culture name, and falls back to the long date
                        // pattern of the current culture.
                        if (sLastSavedDateFormat == null) throw new FormatException();
                        string locale = MLanguageUtil.GetResource(MLanguageResourceEnum.DateCultureID);
                        LastSavedDate = dtLastSaved.ToString(sLastSavedDateFormat, CultureInfo.CreateSpecificCulture(locale));
                    }
                    catch
                    {
                        LastSavedDate = dtLastSaved.ToLongDateString();
                    }
                };

            }
            catch (Exception e)
            {
                Logger.Log("[DocManagementUtilities.GetDocumentId] Error loading DocID settings");
                Logger.LogException(e);
            }

            try
            {
                // JSON values replace the cached document variables entirely, so none are read.
                // The last-saved date still comes from the first stage.
                if (jsonVariables != null)
                {
                    DocumentNumber = jsonVariables.DocumentNumber;
                    DocumentVersion = jsonVariables.DocumentVersion;
                    DatabaseName = jsonVariables.DatabaseName;
                    AuthorId = jsonVariables.AuthorId;
                    ClientId = jsonVariables.ClientId;
                    Matter = jsonVariables.Matter;
                    DocumentDescription = jsonVariables.DocumentDescription;
                }
                else
                {
                    if (doc?.Variables != null)
                    {
                        List<Word.Variable> DocVars = doc?.Variables?.Cast<Word.Variable>().ToList();
                        foreach (Word.Variable var in DocVars)
                        {
                            if (var.Name.StartsWith("IManageDocInfoCache"))
                            {
                                // Strips the prefix and one bracket character on each side. For
                                // "IManageDocInfoCache(Matter)" (27 characters), Substring(20,
                                // 27-19-2=6) gives "Matter". A name shorter than the prefix plus
                                // two characters makes Substring throw, and the catch below turns
                                // that into a null result.
                                string varID = var.Name.Substring("IManageDocInfoCache".Length + 1, var.Name.Length - "IManageDocInfoCache".Length - 2);
                                // Unknown IDs are ignored. If the same ID appears twice, the later
                                // variable in the collection wins.
                                switch (varID)
                                {
                                    case "DocumentNumber": DocumentNumber = var.Value; break;
                                    case "DocumentVersion": DocumentVersion = var.Value; break;
                                    case "DatabaseName": DatabaseName = var.Value; break;
                                    case "AuthorId": AuthorId = var.Value; break;
                                    case "ClientId": ClientId = var.Value; break;
                                    case "Matter": Matter = var.Value; break;
                                    case "DocumentDescription": DocumentDescription = var.Value; break;
                                }
                            }
                        };
                    }
                    else return null;
                }

                // Removes a leading "ClientId." from the matter. With ClientId "1234" and Matter
                // "1234.0001", the length 9 is greater than 5 and Matter[4] is '.', so Matter
                // becomes "0001". "1234." is kept as is, because its length 5 is not greater than
                // 5.
                if (ClientId != null && Matter != null && Matter.StartsWith(ClientId) && Matter.Length > ClientId.Length + 1 && Matter[ClientId.Length] == '.')
                    Matter = Matter.Substring(ClientId.Length + 1);

                // String.Replace is ordinal and case-sensitive, so a configured template must use
                // these upper-case placeholder spellings to be filled in.
                string defaultDocFormat = "[DOCUMENTNUMBER][DOCUMENTVERSION][DATABASENAME][AUTHORID][CLIENTID][MATTER][DOCUMENTDESCRIPTION][LASTSAVEDDATE]";
                // A null value concatenates as empty text. With prefix "No. " and value "42" this
                // gives "No. 42", or "42No. " when the suffix flag is set.
                var str_DocumentNumber = DocumentNumberSuffic ? DocumentNumber + DocumentNumberPrefix : DocumentNumberPrefix + DocumentNumber;
                var str_DocumentVersion = DocumentVersionSuffic ? DocumentVersion + DocumentVersionPrefix : DocumentVersionPrefix + DocumentVersion;
                var str_DatabaseName = DatabaseNameSuffic ? DatabaseName + DatabaseNamePrefix : DatabaseNamePrefix + DatabaseName;
                var str_AuthorId = AuthorIdSuffic ? AuthorId + AuthorIdPrefix : AuthorIdPrefix + AuthorId;
                var str_ClientId = ClientIdSuffic ? ClientId + ClientIdPrefix : ClientIdPrefix + ClientId;
                var str_Matter = MatterSuffic ? Matter + MatterPrefix : MatterPrefix + Matter;
                var str_DocumentDescription = DocumentDescriptionSuffic ? DocumentDescription + DocumentDescriptionPrefix : DocumentDescriptionPrefix + DocumentDescription;
                var str_LastSavedDate = LastSavedDateSuffic ? LastSavedDate + LastSavedDatePrefix : LastSavedDatePrefix + LastSavedDate;

                // Placeholders for fields disabled in the settings are replaced with empty text.
                // Every occurrence of a placeholder is replaced. Text in the template that is not
                // a placeholder is kept literally.
                return SettingsManager.GetSetting("DocIdFieldPositions", "DocumentManagement", SettingsManager.GetSetting("DocIdFieldPositions", "IManage", defaultDocFormat))
                    .Replace("[DOCUMENTNUMBER]".ToUpper(), settings.DocumentNumber ? str_DocumentNumber : string.Empty)
                    .Replace("[DOCUMENTVERSION]".ToUpper(), settings.DocumentVersion ? str_DocumentVersion : string.Empty)
                    .Replace("[DATABASENAME]".ToUpper(), settings.DatabaseName ? str_DatabaseName : string.Empty)
                    .Replace("[AUTHORID]".ToUpper(), settings.AuthorId ? str_AuthorId : string.Empty)
                    .Replace("[CLIENTID]".ToUpper(), settings.ClientId ? str_ClientId : string.Empty)
                    .Replace("[MATTER]".ToUpper(), settings.Matter ? str_Matter : string.Empty)
                    .Replace("[DOCUMENTDESCRIPTION]".ToUpper(), settings.DocumentDescription ? str_DocumentDescription : string.Empty)
                    .Replace("[LASTSAVEDDATE]".ToUpper(), settings.LastSavedDate ? str_LastSavedDate : string.Empty);
            }
            catch (Exception e)
            {
                Logger.Log("[DocManagementUtilities.GetDocumentId] Error forming DocID");
                Logger.LogException(e);
            }

            return null;
        }

        /// <summary>
        /// Deletes every variable whose name starts with the cache prefix. The collection is copied
        /// into a list first, so deleting does not change the sequence being enumerated.
        /// </summary>
        public static void ClearDocumentManagementVariables()
        {
            if (ThisAddIn.Instance?.Application?.ActiveDocument?.Variables != null)
            {
                foreach (Word.Variable variable in ThisAddIn.Instance?.Application?.ActiveDocument?.Variables?.Cast<Word.Variable>().ToList())
                {
                    if (variable.Name?.StartsWith("IManageDocInfoCache") == true)
                        variable.Delete();
                }
            }
        }

        /// <summary>
        /// Creates the seven cache variables in the "IManageDocInfoCache(ID)" form that
        /// GetDocumentID parses, each holding "test " plus its ID.
        /// </summary>
        public static void AddTestVariables()
        {
            List<string> docVarIDs = new List<string>()
            {
                "DocumentNumber",
                "DocumentVersion",
                "DatabaseName",
                "AuthorId",
                "ClientId",
                "Matter",
                "DocumentDescription",
            };

            if (Globals.ThisAddIn.Application.ActiveDocument?.Variables != null)
            {
                foreach (string varID in docVarIDs)
                {
                    Globals.ThisAddIn.Application.ActiveDocument?.Variables.Add($"IManageDocInfoCache({varID})", $"test {varID}");
                }
            }
        }

        /// <summary>
        /// Registers the active document's full name in ThisAddIn.DMSDocumentsFullNames, without
        /// duplicates, as a side effect. An update is needed unless auto-update is skipped for the
        /// document, and only when auto-add on save is configured or the document already has an
        /// ID.
        /// </summary>
        public bool NeedsDocIdUpdate(bool onOpen, string docNumber, string version)
        {
            Microsoft.Office.Interop.Word.Document document = DocumentUtil.GetActiveDocument();
            string fullName = document?.FullName;
            if (fullName != null && !ThisAddIn.DMSDocumentsFullNames.Contains(fullName))
            {
                ThisAddIn.DMSDocumentsFullNames.Add(fullName);
            }

            bool HasDocIDFound = DocIdStamp.HasDocIDFound(document);
            bool NeedsUpdate = !DocIdStamp.SkipDocIdAutoUpdateForThisDoc(document) && (SettingsManager.GetAutoAddDocIdOnSaveAsInt() > 0 || HasDocIDFound);
            // On open, the UpdateDocumentIdOnOpen setting must also be on. When the caller passes
            // a number and version, the document has an ID and both cached values are present, an
            // update is needed only if they differ. With cached "42"/"3", the caller's "42"/"3"
            // gives false and "42"/"4" gives true. If either cached value is missing, the earlier
            // result stands.
            if (onOpen)
            {
                NeedsUpdate = NeedsUpdate && SettingsManager.GetSettingAsBool("UpdateDocumentIdOnOpen", "DocumentManagement", SettingsManager.GetSettingAsBool("UpdateDocumentIdOnOpen", "IManage"));

                if (NeedsUpdate && docNumber != null && version != null && HasDocIDFound)
                {
                    var v = GetDocumentNumberAndVersion(document);
                    if (!string.IsNullOrWhiteSpace(v.Key) && !string.IsNullOrWhiteSpace(v.Value))
                    {
                        NeedsUpdate = NeedsUpdate && (v.Key != docNumber || v.Value != version);
                    }
                }
            }
            return NeedsUpdate;
        }

        /// <summary>
        /// Key is the cached document number and Value is the cached version. Either may be null
        /// when its variable is absent. Both are null when the document or its Variables are null
        /// or reading fails.
        /// </summary>
        public KeyValuePair<string, string> GetDocumentNumberAndVersion(Microsoft.Office.Interop.Word.Document document)
        {
            try
            {
                if (document?.Variables != null)
                {
                    string DocumentNumber = null;
                    string DocumentVersion = null;

                    List<Word.Variable> DocVars = document?.Variables?.Cast<Word.Variable>().ToList();
                    foreach (Word.Variable var in DocVars)
                    {
                        if (var.Name.StartsWith("IManageDocInfoCache"))
                        {
                            // Uses the same bracket-stripping as GetDocumentID. A name shorter
                            // than the prefix plus two characters throws here, is logged, and ends
                            // as the (null, null) result.
                            string varID = var.Name.Substring("IManageDocInfoCache".Length + 1, var.Name.Length - "IManageDocInfoCache".Length - 2);
                            switch (varID)
                            {
                                case "DocumentNumber": DocumentNumber = var.Value; break;
                                case "DocumentVersion": DocumentVersion = var.Value; break;
                            }
                        }
                    };
                    return new KeyValuePair<string, string>(DocumentNumber, DocumentVersion);
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
            return new KeyValuePair<string, string>(null, null);
        }

    }

    /// <summary>
    /// Each query is forwarded to the connector plugin as a method name string taken from the
    /// IDMSTools interface, plus the file's full name. The plugin answers with a string that is
    /// parsed here.
    /// </summary>
    public class IManageTools : IDMSTools
    {
        /// <summary>
        /// Returns null, with a log message, while the connector or its plugin wrapper is not
        /// available. Callers use the null-conditional call, so an unavailable plugin simply
        /// produces null results.
        /// </summary>
        private LordeTro.RemoteConnectorV2.ILordeTroPlugInWrapperV2 Plugin
        {
            get
            {
                var connector = Globals.ThisAddIn.ConnectorV2;
                if (connector == null)
                {
                    Logger.Log("V2: Remote connector is not ready, try again later.");
                    return null;
                }
                var p = connector.PlugInWrapper;
                if (p == null)
                {
                    Logger.Log("V2: PlugIn is not ready, try again later.");
                    return null;
                }
                return p;
            }
        }

        /// <summary>
        /// Returns null when the plugin is unavailable, the reply is blank, or the call or parse
        /// throws (the exception is logged).
        /// </summary>
        public DMSVariables GetDMSVariables(string fullName)
        {
            try
            {
                string onGoingJson = Plugin?.CallConnectorMethod(nameof(IDMSTools.GetDMSVariables), fullName);
                if (!string.IsNullOrWhiteSpace(onGoingJson))
                {
                    return JsonConvert.DeserializeObject<DMSVariables>(onGoingJson);
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
            return null;
        }

        /// <summary>
        /// Gives three outcomes: true or false when the reply parses as a boolean (bool.TryParse
        /// ignores case, so "True" and "false" both work), and null when the plugin is unavailable,
        /// the reply is not a boolean, or the call throws.
        /// </summary>
        public bool? IsThisDocumentFromDMS(string fullName)
        {
            try
            {
                if (bool.TryParse(Plugin?.CallConnectorMethod(nameof(IDMSTools.IsThisDocumentFromDMS), fullName), out bool result))
                {
                    return result;
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
            return null;
        }
    }
}
