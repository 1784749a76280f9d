using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using Newtonsoft.Json;
using SoldeTo.Common;
using SoldeTo.Common.DTOs;
using SoldeTo.Common.Models;
using SoldeTo.VSTOAuthor;

namespace SoldeTo.Util
{
    public static partial class Utils
    {
        /// <summary>
        /// The processor's id, which keys the settings kept for this computer; the machine name
        /// where the system does not give one.
        /// </summary>
        public static string GetProcessorId()
        {
            try
            {
                using (var searcher = new ManagementObjectSearcher("SELECT ProcessorId FROM Win32_Processor"))
                {
                    string id = searcher.Get().Cast<ManagementObject>().Select(p => p["ProcessorId"]?.ToString()).FirstOrDefault(p => !string.IsNullOrWhiteSpace(p));
                    if (id != null) return id;
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
            return Environment.MachineName;
        }

        /// <summary>
        /// The key the multi-print settings of this computer are kept under: its processor id, or
        /// empty when the firm's SettingsIgnoreProcessorID is set.
        /// </summary>
        private static string MultiPrintCustomerCode()
        {
            return SettingsManager.GetSettingAsBool("SettingsIgnoreProcessorID", "MultiPrint", false) ? "" : GetProcessorId();
        }

        /// <summary>
        /// The multi-print settings stored for this computer (as Printer setup's OK saves them) over
        /// the company's for the current author's office (or the default office).
        /// </summary>
        public static IMultiPrintSettings GetMultiPrintSettings()
        {
            string own = AdminPanelWebApi.GetCustomSetting(MultiPrintCustomerCode(), "MultiPrintSettings")?.Data as string;
            string company = AdminPanelWebApi.GetCompanyMultiPrintSettings(CurrentAuthorSettings.Current.LocationId ?? 0) ?? AdminPanelWebApi.GetCompanyMultiPrintSettings(0);
            return ComposedMultiPrintSettings.Compose(own, company == null ? null : JsonConvert.DeserializeObject<MultiPrintSettings>(company));
        }

        /// <summary>
        /// Printer setup's OK: stores the settings for this computer (what differs from the
        /// company's) and makes them the add-in's.
        /// </summary>
        public static void SaveMultiPrintSettings(IMultiPrintSettings MPSettings)
        {
            var settingsString = JsonConvert.SerializeObject(MPSettings.RestoreToDefaultWhereSame());

            ThisAddIn.Instance.MPSettings = MPSettings;

            // An empty processor id is sent when SettingsIgnoreProcessorID is true; its
            // default is false.
            AdminPanelWebApi.UpdateCustomSetting(
                MultiPrintCustomerCode(),
                "MultiPrintSettings",
                settingsString,
                doNotOverWrite: ThisAddIn.DoNotOverWriteMPSettings);
        }

        /// <summary>
        /// The push dialog's OK: the settings become the company's for the office (0: Default).
        /// </summary>
        public static void PushMultiPrintSettingsToCompany(MultiPrintSettings MPSettings, int locationId, bool overwrite)
        {
            // The settings are sent as JSON with the selected location key, which is 0 for
            // Default. The dialog then closes without any confirmation.
            SoldeTo.AdminPanelWebApi.PushMultiPrintSettingsToCompany(Newtonsoft.Json.JsonConvert.SerializeObject(MPSettings), locationId, overwrite);
        }

        /// <summary>
        /// One entry a template: its name shown, its id as the value.
        /// </summary>
        public static void PopulateComboboxWithTemplateOptions(ComboBox comboBox, List<TemplateListModel> templates)
        {
            comboBox.Items.Clear();
            comboBox.DisplayMemberPath = nameof(ComboboxItem.Text);
            comboBox.SelectedValuePath = nameof(ComboboxItem.Value);
            foreach (var template in templates)
            {
                comboBox.Items.Add(new ComboboxItem { Text = template.Name, Value = template.Id });
            }
        }

        /// <summary>
        /// The label template to select for the printer: its own when it has one in the list,
        /// else the one the setting names (by id or name), else the first.
        /// </summary>
        public static object GetAddressLabelComboBoxSelectedValue(PrinterGeneralSetting printer, List<TemplateListModel> templates, string defaultTemplate)
        {
            if (printer?.AddressLabelTemplateId is int own && templates.Any(t => t.Id == own))
            {
                return own;
            }
            var byDefault = templates.FirstOrDefault(t => t.Id.ToString() == defaultTemplate || string.Equals(t.Name, defaultTemplate, StringComparison.OrdinalIgnoreCase));
            return (byDefault ?? templates.FirstOrDefault())?.Id;
        }

        /// <summary>
        /// Takes out of the recipient blocks the lines holding an e-mail address (added to a
        /// letter's blocks for e-mail delivery); envelopes and labels go by post.
        /// </summary>
        public static void RemoveEmailInRecipientTextBox(PaneDTO paneDTO)
        {
            if (string.IsNullOrEmpty(paneDTO?.Recipients)) return;
            var lines = Regex.Split(paneDTO.Recipients, "\r\n|\r|\n");
            paneDTO.Recipients = string.Join("\r\n", lines.Where(line => !Regex.IsMatch(line, @"[^@\s]+@[^@\s]+\.[^@\s]+")));
        }
    }
}
