/*
 * Lets the user pick contacts of the loaded matter and writes them as letter recipients into a
 * content control tagged LX-ENTITIES. InsertEntities only opens the picker; InsertRecipients does
 * the work and reuses the tagged control around the selection or creates a new one there. The
 * contentControl field carries the target control from that lookup or creation to the final
 * insert.
 */
using SoldeTo.Common;
using SoldeTo.Common.DTOs;
using SoldeTo.Common.General;
using SoldeTo.Common.Language;
using SoldeTo.Common.Models;
using SoldeTo.DataSource;
using SoldeTo.MultiLanguage;
using SoldeTo.Util;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Constant = SoldeTo.Common.Constant;
using Enum = System.Enum;
using Task = System.Threading.Tasks.Task;

namespace SoldeTo.Managers
{
    public class InsertEntityManager : InsertContactsEntitiesBaseManager
    {
        /// <summary>
        /// Tag used both to find an existing recipients block around the selection and to mark a
        /// newly created one, so repeated inserts land in the same block.
        /// </summary>
        private const string CONTACTS_TAG = "LX-ENTITIES";

        private ContentControl contentControl;

        public void InsertEntities()
        {
            // Nothing happens without a loaded matter, because the dialog needs the matter's Id.
            if (MatterMasterPaneUtils.HasMatterMasterMatterLoaded)
            {
                var dialog = new SelectEntitiesDialog(DataSourceManager.LoadedMatter.Id, true);
                dialog.ShowDialog();
                if (dialog.ResultOK)
                {
                    InsertRecipients(dialog.SelectedContacts, dialog.JobTitleVisibility, dialog.CompanyNameVisibility);
                }
            }
        }

        /// <summary>
        /// What the dialog's OK leads to (also the contact picker's): the chosen contacts as
        /// recipients in the block around the selection, or in a new one at the selection.
        /// </summary>
        public void InsertRecipients(List<SelectedContact> selectedContacts, JobTitleVisibility jobTitleVisibility, bool companyNameVisibility)
        {
            // These are reset first so text and recipients from an earlier call do not carry over
            // into this one.
            attentionText = String.Empty;
            AddedRecipients = new List<SelectedContact>();
            List<String> finalRecipientText = new List<String>();

            CreateRecipientText(selectedContacts, finalRecipientText, jobTitleVisibility, companyNameVisibility);

            ContentControl foundContentControl = Utils.GetContainingCCWithTag(ThisAddIn.Instance.Application.ActiveDocument, CONTACTS_TAG, ThisAddIn.Instance.Application.Selection.Range);

            if (foundContentControl != null)
            {
                contentControl = foundContentControl;
            }
            else
            {
                // A new paragraph may be added first so the new control gets its own paragraph at
                // the selection.
                InsertNewParagraphIfNeeded();

                InsertContentControl();
            }

            if (contentControl != null)
            {
                PaneDTO paneDTO = new PaneDTO();
                // Recipient blocks are joined with a double vertical tab. Any CRLF inside a block
                // becomes a single vertical tab, so each recipient's lines stay together when
                // written into the control.
                paneDTO.Recipients = string.Join(Constant.VTVT, finalRecipientText).Replace(Constant.CRLF, Constant.VT);
                paneDTO.AddedRecipients = AddedRecipients;
                paneDTO.AttentionTranslation = MLanguageUtil.GetResource(MLanguageResourceEnum.Attention);

                PaneSettings paneSettings = new PaneSettings();
                // Both layout settings come from the Letters section with a default of 3 when no
                // setting is stored.
                paneSettings.HorizontalRecipientsColumnCount = SettingsManager.GetSettingAsInt("HorizontalRecipientsColumnCount", "Letters", 3, MsoLanguageID.msoLanguageIDNone);
                paneSettings.MinRecipientCountForHorizontal = SettingsManager.GetSettingAsInt("MinRecipientCountForHorizontal", "Letters", 3, MsoLanguageID.msoLanguageIDNone);

                // Splits the attention text into entries on blank-line breaks, single newlines or
                // double vertical tabs, dropping empty pieces. If attentionText is null, the array
                // is null.
                String[] attentionTextArray = attentionText?.Trim()?.Split(new string[] { "\r\n\r\n", "\r\r", "\n\n", Constant.VTVT, "\n"}, StringSplitOptions.RemoveEmptyEntries);

                // The attention and address styles are created before the insert so the pane
                // utility can apply them.
                CreateAttnLineStyleIfNotExists();
                CreateAddressStyleIfNotExists();

                PaneUtils.InsertLetterRecipients(Globals.ThisAddIn.Application.ActiveDocument, paneDTO, paneSettings, false, attentionTextArray, contentControl);
            }
        }

        /// <summary>
        /// Adds a rich text control at the current selection and tags it with CONTACTS_TAG so later
        /// calls find it as the containing block.
        /// </summary>
        private void InsertContentControl()
        {
            try
            {
                Range range = ThisAddIn.Instance.Application.Selection.Range;
                contentControl = range.ContentControls.Add(WdContentControlType.wdContentControlRichText);
                contentControl.Title = LanguageManager.GetTranslation(771, "Contacts");
                contentControl.SetPlaceholderText(null, null, LanguageManager.GetTranslation(771, "Contacts"));
                contentControl.Tag = CONTACTS_TAG;
            }
            catch (NotImplementedException)
            {
                // A NotImplementedException from the content control API is answered with the
                // compatibility-mode error. That error receives a task that would run this method
                // again; the task is only constructed here, not started.
                DocumentUtil.ShowCompatibilityModeError(new Task(() => InsertContentControl()));
                return;
            }
        }
    }
}
