/*
 * Builds and stamps a document identifier into the active Word document. AddDocumentID and
 * AddDocumentIdOnOpen skip read-only documents, lift protection through ProtectionManager, hand
 * off to RefreshDocumentId and its DocIdStamp window, then re-protect. GetDocumentID reads prefix
 * and suffix settings, looking first in "DocumentManagement" and then in "IManage". It then
 * formats a last-saved date, reads cached values from document variables named
 * "IManageDocInfoCache(Name)" and substitutes them into a template of bracketed tokens.
 * IManageSettings picks which tokens appear and can round-trip through the registry as JSON.
 * Errors are shown in a dialog instead of being rethrown.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using Wd = Microsoft.Office.Interop.Word;

using SoldeTo.Common;
using SoldeTo.MultiLanguage;
using SoldeTo.Util;


namespace SoldeTo.IManage
{
    /// <summary>
    /// Legacy IManage settings class stored in the registry.
    /// </summary>
    public class IManageSettings
    {
        /// <summary>
        /// Defaults: only the number, version and description parts are switched on. The rest stay
        /// false until set.
        /// </summary>
        public bool DocumentNumber { get; set; } = true;
        public bool DocumentVersion { get; set; }
        public bool DatabaseName { get; set; }
        public bool AuthorId { get; set; }
        public bool ClientId { get; set; }
        public bool Matter { get; set; }
        public bool DocumentDescription { get; set; }
        public bool LastSavedDate { get; set; }
        /// <summary>
        /// Serialized with the flags by SaveSettings. GetDocumentID does not read it.
        /// </summary>
        public Windows.DocIdSettings Position { get; set; }

        /// <summary>
        /// A fresh instance, which GetDocumentID builds when passed null, yields only number,
        /// version and description. Newtonsoft's ToObject calls this constructor first, so JSON
        /// that omits a flag keeps these defaults.
        /// </summary>
        public IManageSettings()
        {
            DocumentNumber = true;
            DocumentVersion = true;
            DocumentDescription = true;
        }
    }


    /// <summary>
    /// Entry points for stamping the DocID. Each wraps the refresh in protection handling and
    /// reports failures through a dialog.
    /// </summary>
    public class IManageUtilities : IIManageUtilities
    {
        /// <summary>
        /// Returns 0 when the document is read-only, when unprotecting does not succeed, and after
        /// a normal refresh. It returns the exception's HResult only when an exception reaches this
        /// method.
        /// </summary>
        public int AddDocumentID(bool skipSave, bool showDocumentIdDialog = false)
        {
            var doc = ThisAddIn.Instance.Application.ActiveDocument;
            if (doc.ReadOnly)
                return 0;

            var protectionManager = new Util.ProtectionManager(doc);
            try
            {
                // When UnprotectIfNeeded returns false nothing is changed, and the method still
                // returns 0.
                if (protectionManager.UnprotectIfNeeded())
                {
                    RefreshDocumentId(skipSave, showDocumentIdDialog);
                    // Runs after the ID refresh and before re-protection, so both sets of edits
                    // happen while the document is unprotected.
                    Windows.DraftDateStamp.UpdateDraftDateStampFields(doc);
                    protectionManager.ReProtectIfNeeded();
                }
                return 0;
            }
            catch(Exception ex)
            {
                new Windows.VelvirenInformationWindow($"{ex.Message}\n\n{ex.StackTrace}", "DMS AddDocumentId()", WordDefaultIconType.Critical).ShowDialog();
                return ex.HResult;
            }
        }

        /// <summary>
        /// Catches its own exceptions and shows them. A failure here therefore never reaches the
        /// catch in AddDocumentID, which still returns 0.
        /// </summary>
        private void RefreshDocumentId(bool skipSave = true, bool showDocumentIdDialog = false)
        {
            try
            {
                var docIdWindow = new Windows.DocIdStamp();
                // skipSave is inverted: skipSave false sets DMSOnSave to true.
                docIdWindow.DMSOnSave = !skipSave;
                var autoAddDocumentID = SettingsManager.GetAutoAddDocIdOnSaveAsInt();
                // The auto-add setting is passed twice. It goes in as a flag that is true for any
                // value above 0, and as the raw number.
                docIdWindow.RefreshDocumentId(autoAddDocumentID > 0 , false, false, autoAddDocumentID, showDocumentIdDialog);
            }
            catch (Exception ex)
            {
                new Windows.VelvirenInformationWindow(ex.Message + "\n\n" + ex.StackTrace, "DMS RefreshDocumentId()", WordDefaultIconType.Critical).ShowDialog();
            }
        }

        /// <summary>
        /// The open-time path refreshes only when the setting allows it. It always passes skipSave
        /// true, so DMSOnSave is false here.
        /// </summary>
        public void AddDocumentIdOnOpen()
        {
            var doc = ThisAddIn.Instance.Application.ActiveDocument;
            if (doc.ReadOnly)
                return;
            try
            {
                var protectionManager = new Util.ProtectionManager(doc);
                if (protectionManager.UnprotectIfNeeded())
                {
                    // The "DocumentManagement" value wins. The "IManage" value serves only as the
                    // default when the first is absent.
                    if (SettingsManager.GetSettingAsBool("UpdateDocumentIdOnOpen", "DocumentManagement", SettingsManager.GetSettingAsBool("UpdateDocumentIdOnOpen", "IManage")))
                        RefreshDocumentId(skipSave: true);
                    protectionManager.ReProtectIfNeeded();
                }
            }
            catch (Exception ex)
            {
                new Windows.VelvirenInformationWindow($"{ex.Message}\n\n{ex.StackTrace}", "DMS AddDocumentIdOnOpen()", WordDefaultIconType.Critical).ShowDialog();
            }
        }


        #region Settings
        /// <summary>
        /// Save legacy settings to registry using JSON object.
        /// </summary>
        public static void SaveSettings(IManageSettings settings)
        {
            // Serializes every public property, including Position, into one JSON string under the
            // "IManageSettings" value.
            var jsonString = JObject.FromObject(settings).ToString();
            Registry.SetValue(ConfigSettings.VelvirenKeyFolder, "IManageSettings", jsonString);
        }

        /// <summary>
        /// Load legacy settings saved using JSON object from the registry.
        /// </summary>
        public static IManageSettings LoadSettings()
        {
            // The "as string" cast yields null both when the value is missing and when it holds a
            // non-string type.
            var json = Registry.GetValue(ConfigSettings.VelvirenKeyFolder, "IManageSettings", null) as string;
            if (json != null)
            {
                try
                {
                    // Any parse or conversion error falls through to return null, so callers must
                    // handle a null result as well as defaults.
                    var settings = JObject.Parse(json).ToObject<IManageSettings>();
                    return settings;
                }
                catch
                {
                    // failed to parse.
                }
            }
            return null;
        }
        #endregion


        #region DocId generation
        /// <summary>
        /// Forms a DocId string from the given settings and the document variables.
        /// </summary>
        /// <param name="settings">Settings to use to form the DocID. Uses default settings if null.</param>
        public static string GetDocumentID(IManageSettings settings, bool onSave = false)
        {
            // A null argument means default parts: number, version and description.
            if (settings == null)
                settings = new IManageSettings();
            
            // Parts not found in the cache stay null. C# concatenation turns null into an empty
            // string, so a missing part leaves only its prefix.
            string dmsDocumentNumber = null, dmsDocumentVersion = null, dmsDatabaseName = null,
                   dmsAuthorId = null, dmsClientId = null, dmsMatter = null, dmsDocumentDescription = null;
            string documentNumberPrefix = null, documentVersionPrefix = null, databaseNamePrefix = null,
                   authorIdPrefix = null, clientIdPrefix = null, matterPrefix = null, documentDescriptionPrefix = null, lastSavedDatePrefix = null;
            bool documentNumberSuffix = false, documentVersionSuffix = false, databaseNameSuffix = false,
                    authorIdSuffix = false, clientIdSuffix = false, matterSuffix = false, documentDescriptionSuffix = false, lastSavedDateSuffix = false;

            // saving the results of the date fields to optionally use cached result 
            // when the file is offline or wasn't yet saved to the backend.
            string dmsLastSavedDateResult = null;

            // Load IManage prefixes, suffixes, and placement settings
            try
            {
                // get prefix settings
                documentNumberPrefix        = SettingsManager.GetSetting("DocumentNumberPrefix", "DocumentManagement", SettingsManager.GetSetting("DocumentNumberPrefix", "IManage", ""));
                // Each prefix comes from "DocumentManagement" when set there, otherwise from
                // "IManage", otherwise it is empty.
                documentVersionPrefix       = SettingsManager.GetSetting("DocumentVersionPrefix", "DocumentManagement", SettingsManager.GetSetting("DocumentVersionPrefix", "IManage", ""));
                databaseNamePrefix          = SettingsManager.GetSetting("DatabaseNamePrefix", "DocumentManagement", SettingsManager.GetSetting("DatabaseNamePrefix", "IManage", ""));
                authorIdPrefix              = SettingsManager.GetSetting("AuthorIdPrefix", "DocumentManagement", SettingsManager.GetSetting("AuthorIdPrefix", "IManage", ""));
                clientIdPrefix              = SettingsManager.GetSetting("ClientIdPrefix", "DocumentManagement", SettingsManager.GetSetting("ClientIdPrefix", "IManage", ""));
                matterPrefix                = SettingsManager.GetSetting("MatterPrefix", "DocumentManagement", SettingsManager.GetSetting("MatterPrefix", "IManage", ""));
                documentDescriptionPrefix   = SettingsManager.GetSetting("DocumentDescriptionPrefix", "DocumentManagement", SettingsManager.GetSetting("DocumentDescriptionPrefix", "IManage", ""));
                lastSavedDatePrefix         = SettingsManager.GetSetting("LastSavedDatePrefix", "DocumentManagement", SettingsManager.GetSetting("LastSavedDatePrefix", "IManage", ""));

                // Turns typed escape sequences into real characters. A setting "#\t" becomes "#"
                // followed by a tab, and "\nbsp" becomes a non-breaking space. "\n" alone is never
                // replaced, so "\nbsp" survives until the last Replace.
                documentNumberPrefix        = documentNumberPrefix      .Replace(@"\\", @"\").Replace(@"\r", "\r").Replace(@"\v", "\v").Replace(@"\t", "\t").Replace(@"\nbsp", "\u00A0");
                documentVersionPrefix       = documentVersionPrefix     .Replace(@"\\", @"\").Replace(@"\r", "\r").Replace(@"\v", "\v").Replace(@"\t", "\t").Replace(@"\nbsp", "\u00A0");
                databaseNamePrefix          = databaseNamePrefix        .Replace(@"\\", @"\").Replace(@"\r", "\r").Replace(@"\v", "\v").Replace(@"\t", "\t").Replace(@"\nbsp", "\u00A0");
                authorIdPrefix              = authorIdPrefix            .Replace(@"\\", @"\").Replace(@"\r", "\r").Replace(@"\v", "\v").Replace(@"\t", "\t").Replace(@"\nbsp", "\u00A0");
                clientIdPrefix              = clientIdPrefix            .Replace(@"\\", @"\").Replace(@"\r", "\r").Replace(@"\v", "\v").Replace(@"\t", "\t").Replace(@"\nbsp", "\u00A0");
                matterPrefix                = matterPrefix              .Replace(@"\\", @"\").Replace(@"\r", "\r").Replace(@"\v", "\v").Replace(@"\t", "\t").Replace(@"\nbsp", "\u00A0");
                documentDescriptionPrefix   = documentDescriptionPrefix .Replace(@"\\", @"\").Replace(@"\r", "\r").Replace(@"\v", "\v").Replace(@"\t", "\t").Replace(@"\nbsp", "\u00A0");
                lastSavedDatePrefix         = lastSavedDatePrefix       .Replace(@"\\", @"\").Replace(@"\r", "\r").Replace(@"\v", "\v").Replace(@"\t", "\t").Replace(@"\nbsp", "\u00A0");


                // get suffix settings
                documentNumberSuffix      = SettingsManager.GetSettingAsBool("DocumentNumberUseAsSuffix", "DocumentManagement", SettingsManager.GetSettingAsBool("DocumentNumberUseAsSuffix", "IManage"));
                // A true flag moves the configured text after the value, so "#" with "123" gives
                // "123#" instead of "#123".
                documentVersionSuffix     = SettingsManager.GetSettingAsBool("DocumentVersionUseAsSuffix", "DocumentManagement", SettingsManager.GetSettingAsBool("DocumentVersionUseAsSuffix", "IManage"));
                databaseNameSuffix        = SettingsManager.GetSettingAsBool("DatabaseNameUseAsSuffix", "DocumentManagement", SettingsManager.GetSettingAsBool("DatabaseNameUseAsSuffix", "IManage"));
                authorIdSuffix            = SettingsManager.GetSettingAsBool("AuthorIdUseAsSuffix", "DocumentManagement", SettingsManager.GetSettingAsBool("AuthorIdUseAsSuffix", "IManage"));
                clientIdSuffix            = SettingsManager.GetSettingAsBool("ClientIdUseAsSuffix", "DocumentManagement", SettingsManager.GetSettingAsBool("ClientIdUseAsSuffix", "IManage"));
                matterSuffix              = SettingsManager.GetSettingAsBool("MatterUseAsSuffix", "DocumentManagement", SettingsManager.GetSettingAsBool("MatterUseAsSuffix", "IManage"));
                documentDescriptionSuffix = SettingsManager.GetSettingAsBool("DocumentDescriptionUseAsSuffix", "DocumentManagement", SettingsManager.GetSettingAsBool("DocumentDescriptionUseAsSuffix", "IManage"));
                lastSavedDateSuffix       = SettingsManager.GetSettingAsBool("LastSavedDateUseAsSuffix", "DocumentManagement", SettingsManager.GetSettingAsBool("LastSavedDateUseAsSuffix", "IManage"));
                
                
                // get last saved date as string. 
                DateTime dmsLastSavedDateDateTime = DateTime.MinValue;
                // On save the current time is used without asking the backend. Otherwise the
                // stored last-saved date is used if TryGetDateLastSaved finds one. If neither
                // applies the date result stays null and contributes only its prefix.
                if (onSave || Util.DocumentUtil.TryGetDateLastSaved(out dmsLastSavedDateDateTime)) // backend returns response, use date saved
                {
                    if (onSave)
                    {
                        dmsLastSavedDateDateTime = DateTime.Now;
                    }

                    var lastSavedDateFormat = SettingsManager.GetSetting("DocIDLastSavedDateFormat", "Tools", null, MLanguageUtil.ActiveDocumentLanguage);
                    try
                    {
                        // A missing format is routed into the catch, so it gets the same long-date
                        // fallback as an invalid format.
                        if (lastSavedDateFormat is null)
                            throw new FormatException(); // handle fallback to default below
                        var cultureId = MLanguageUtil.GetResource(MLanguageResourceEnum.DateCultureID);
                        // The culture comes from the language resource of the active document's
                        // language. A bad culture name also ends in the fallback.
                        dmsLastSavedDateResult = dmsLastSavedDateDateTime.ToString(lastSavedDateFormat, CultureInfo.CreateSpecificCulture(cultureId));
                    }
                    catch
                    {
                        // fallback for invalid format strings.
                        dmsLastSavedDateResult = dmsLastSavedDateDateTime.ToLongDateString();
                    }
                }
            }
            catch (Exception ex)
            {
                // After this dialog, formatting continues with whatever settings were loaded
                // before the error.
                new Windows.VelvirenInformationWindow("Error loading DocID settings" + "\n\n" + ex.Message + "\n\n" + ex.StackTrace, "DMS GetDocmentID()", WordDefaultIconType.Critical).ShowDialog();
            }
            try
            {
                // get cached document infos
                if (Globals.ThisAddIn.Application.ActiveDocument?.Variables != null)
                {
                    // Every variable is scanned. If a name appears twice, the later value
                    // overwrites the earlier one.
                    foreach (Wd.Variable variable in Globals.ThisAddIn.Application.ActiveDocument.Variables)
                    {
                        if (variable.Name.StartsWith("IManageDocInfoCache"))
                        {
                            const string prefix = "IManageDocInfoCache";
                            // Takes the text between the parentheses. For
                            // "IManageDocInfoCache(Matter)" (27 characters, prefix 19),
                            // Substring(20, 6) gives "Matter". Names not in the switch are
                            // ignored. A name too short for this arithmetic throws and ends in the
                            // dialog below with a null result.
                            switch (variable.Name.Substring(prefix.Length + 1, variable.Name.Length - prefix.Length - 2))
                            {
                                case "DocumentNumber":
                                    dmsDocumentNumber = variable.Value;
                                    break;
                                case "DocumentVersion":
                                    dmsDocumentVersion = variable.Value;
                                    break;
                                case "DatabaseName":
                                    dmsDatabaseName = variable.Value;
                                    break;
                                case "AuthorId":
                                    dmsAuthorId = variable.Value;
                                    break;
                                case "ClientId":
                                    dmsClientId = variable.Value;
                                    break;
                                case "Matter":
                                    dmsMatter = variable.Value;
                                    break;
                                case "DocumentDescription":
                                    dmsDocumentDescription = variable.Value;
                                    break;
                            }
                        }
                    }

                    // if the Matter starts with the ClientId followed by '.', remove the ClientId part from the Matter; otherwise, keep it.
                    if ((dmsClientId != null) && (dmsMatter != null) && dmsMatter.StartsWith(dmsClientId) && (dmsMatter.Length > dmsClientId.Length + 1) && dmsMatter[dmsClientId.Length] == '.')
                        dmsMatter = dmsMatter.Substring(dmsClientId.Length + 1);
                    
                    // final concatenation
                    string dmsDocumentID = @"[DOCUMENTNUMBER][DOCUMENTVERSION][DATABASENAME][AUTHORID][CLIENTID][MATTER][DOCUMENTDESCRIPTION][LASTSAVEDDATE]";
                    // Each part is either prefix+value or value+prefix. With prefix "#" and number
                    // "123", the result is "#123", or "123#" when the suffix flag is set.
                    string intlDocumentNumber           = !documentNumberSuffix      ? documentNumberPrefix      + dmsDocumentNumber             : dmsDocumentNumber             + documentNumberPrefix;
                    string intlDocumentVersion          = !documentVersionSuffix     ? documentVersionPrefix     + dmsDocumentVersion            : dmsDocumentVersion            + documentVersionPrefix;
                    string intlDatabaseName             = !databaseNameSuffix        ? databaseNamePrefix        + dmsDatabaseName               : dmsDatabaseName               + databaseNamePrefix;
                    string intlAuthorId                 = !authorIdSuffix            ? authorIdPrefix            + dmsAuthorId                   : dmsAuthorId                   + authorIdPrefix;
                    string intlClientId                 = !clientIdSuffix            ? clientIdPrefix            + dmsClientId                   : dmsClientId                   + clientIdPrefix;
                    string intlMatter                   = !matterSuffix              ? matterPrefix              + dmsMatter                     : dmsMatter                     + matterPrefix;
                    string intlDocumentDescription      = !documentDescriptionSuffix ? documentDescriptionPrefix + dmsDocumentDescription        : dmsDocumentDescription        + documentDescriptionPrefix;
                    string intlLastSavedDate            = !lastSavedDateSuffix       ? lastSavedDatePrefix       + dmsLastSavedDateResult        : dmsLastSavedDateResult        + lastSavedDatePrefix;
                    
                    // Tokens are matched case-sensitively, so a template must spell them in upper
                    // case. A part whose flag is off becomes empty, and a token missing from the
                    // template simply does not appear. Text between tokens is kept as written.
                    return SettingsManager.GetSetting("DocIdFieldPositions", "DocumentManagement", SettingsManager.GetSetting("DocIdFieldPositions", "IManage", dmsDocumentID)).Replace("[DOCUMENTNUMBER]"        .ToUpper(), settings.DocumentNumber         ? intlDocumentNumber        : string.Empty)
                                                                                                                              .Replace("[DOCUMENTVERSION]"       .ToUpper(), settings.DocumentVersion        ? intlDocumentVersion       : string.Empty)
                                                                                                                              .Replace("[DATABASENAME]"          .ToUpper(), settings.DatabaseName           ? intlDatabaseName          : string.Empty)
                                                                                                                              .Replace("[AUTHORID]"              .ToUpper(), settings.AuthorId               ? intlAuthorId              : string.Empty)
                                                                                                                              .Replace("[CLIENTID]"              .ToUpper(), settings.ClientId               ? intlClientId              : string.Empty)
                                                                                                                              .Replace("[MATTER]"                .ToUpper(), settings.Matter                 ? intlMatter                : string.Empty)
                                                                                                                              .Replace("[DOCUMENTDESCRIPTION]"   .ToUpper(), settings.DocumentDescription    ? intlDocumentDescription   : string.Empty)
                                                                                                                              .Replace("[LASTSAVEDDATE]"         .ToUpper(), settings.LastSavedDate          ? intlLastSavedDate         : string.Empty);
                }
            }
            catch (Exception ex)
            {
                // Shown when reading variables or building the string throws. The method then
                // falls through to return null.
                new Windows.VelvirenInformationWindow("Error forming DocID" + "\n\n" + ex.Message + "\n\n" + ex.StackTrace, "DMS GetDocumentID()", WordDefaultIconType.Critical).ShowDialog();
            }

            // Also reached when there is no active document or it exposes no Variables collection.
            return null;
        }

        /// <summary>
        /// Writes "test &lt;Name&gt;" values under the same "IManageDocInfoCache(Name)" names that
        /// GetDocumentID parses. Calling it lets GetDocumentID produce a full ID without backend
        /// data.
        /// </summary>
        public static void AddTestVariables()
        {
            var variables = new List<string>
            {
                "DocumentNumber",
                "DocumentVersion",
                "DatabaseName",
                "AuthorId",
                "ClientId",
                "Matter",
                "DocumentDescription"
            };
            
            // get cached document infos
            if (Globals.ThisAddIn.Application.ActiveDocument?.Variables != null)
            {
                foreach (var variable in variables)
                {
                    // The list covers all seven cached parts. The last-saved date is not cached
                    // and is not written.
                    Globals.ThisAddIn.Application.ActiveDocument?.Variables.Add(
                        $"IManageDocInfoCache({variable})",
                        $"test {variable}");

                }
            }
        }
        #endregion
    }
}
