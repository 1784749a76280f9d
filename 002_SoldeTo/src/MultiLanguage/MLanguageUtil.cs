using System.Collections.Generic;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using SoldeTo.Common.DTOs;
using SoldeTo.Util;

namespace SoldeTo.MultiLanguage
{
    public enum MLanguageResourceEnum
    {
        DateCultureID,
        Attention,
        ADDSchedule,
        ADDAppendix,
        ADDExhibit,
        DDSDraft,
        DDSForDiscussionPurposesOnly,
        DDSSavedBy,
        TOCPage,
        TOCTitle,
    }

    /// <summary>
    /// Texts that depend on the language of the document rather than the user's interface
    /// language: English, or French for the French Office languages.
    /// </summary>
    public static class MLanguageUtil
    {
        private static readonly Dictionary<MLanguageResourceEnum, string[]> Resources = new Dictionary<MLanguageResourceEnum, string[]>
        {
            { MLanguageResourceEnum.DateCultureID, new[] { "en-CA", "fr-CA" } },
            { MLanguageResourceEnum.Attention, new[] { "Attention:", "À l'attention de :" } },
            { MLanguageResourceEnum.ADDSchedule, new[] { "Schedule", "Annexe" } },
            { MLanguageResourceEnum.ADDAppendix, new[] { "Appendix", "Appendice" } },
            { MLanguageResourceEnum.ADDExhibit, new[] { "Exhibit", "Pièce" } },
            { MLanguageResourceEnum.DDSDraft, new[] { "DRAFT", "ÉBAUCHE" } },
            { MLanguageResourceEnum.DDSForDiscussionPurposesOnly, new[] { "For discussion purposes only", "Pour fins de discussion seulement" } },
            { MLanguageResourceEnum.DDSSavedBy, new[] { "Saved by", "Enregistré par" } },
            { MLanguageResourceEnum.TOCPage, new[] { "Page", "Page" } },
            { MLanguageResourceEnum.TOCTitle, new[] { "TABLE OF CONTENTS", "TABLE DES MATIÈRES" } },
        };

        public static MsoLanguageID ActiveDocumentLanguage
        {
            get
            {
                var application = ThisAddIn.Instance?.Application;
                return application != null && application.Documents.Count > 0
                    ? GetDocumentLanguage(application.ActiveDocument)
                    : MsoLanguageID.msoLanguageIDNone;
            }
        }

        public static MsoLanguageID GetDocumentLanguage(Document document)
        {
            return (MsoLanguageID)document.Content.LanguageID;
        }

        public static bool IsFrench(MsoLanguageID language)
        {
            return language == MsoLanguageID.msoLanguageIDFrench || language == MsoLanguageID.msoLanguageIDFrenchCanadian
                || language == MsoLanguageID.msoLanguageIDSwissFrench;
        }

        /// <summary>
        /// The text in the given language, or in the active document's language when none is given.
        /// </summary>
        public static string GetResource(MLanguageResourceEnum resource, MsoLanguageID? language = null)
        {
            return Resources[resource][IsFrench(language ?? ActiveDocumentLanguage) ? 1 : 0];
        }

        /// <summary>
        /// Sets the pane's date format from the "DateFormat" setting of the document's language.
        /// </summary>
        public static PaneDTO ApplyDateSettings(this PaneDTO paneDTO)
        {
            string dateFormat = SettingsManager.GetSetting("DateFormat", "Letters", null, ActiveDocumentLanguage);
            if (!string.IsNullOrWhiteSpace(dateFormat))
            {
                paneDTO.DateFormat = dateFormat;
            }
            return paneDTO;
        }
    }
}
