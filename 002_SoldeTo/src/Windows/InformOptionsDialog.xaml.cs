/*
 * Shows a dialog for editing back-page options that are stored as a JSON string in the registry.
 * The constructor loads these options, binds them as the data context and marks the radio button
 * matching the saved back-page choice. On OK, the checked radio button is copied back into the
 * bound options, which are serialized under the same registry key before the window closes. Cancel
 * closes the window without saving. GetOptions is static, so other code can read the saved options
 * without opening the dialog.
 */
using SoldeTo.Common.DTOs;
using Newtonsoft.Json;
using System;
using System.Windows;

namespace SoldeTo.Windows
{
    /// <summary>
    /// Interaction logic for InformOptionsDialog.xaml
    /// </summary>
    public partial class InformOptionsDialog : VelvirenWindow
    {
        private const string OPTIONS_KEY = "InformOptions";

        public InformOptionsDialog()
        {
            InitializeComponent();

            var options = GetOptions();
            DataContext = options;

            SetRadioButtonsValue(options);
        }

        private void SetRadioButtonsValue(InformOptions options)
        {
            // GetOptions never returns null, so the else branch only serves other callers. A value
            // outside the four cases leaves every button unchecked.
            if (options != null)
            {
                switch (options.BackPageOption)
                {
                    case SoldeTo.Common.DTOs.BackPageOption.AppendResumeOnNewPage:
                        BPAppend.IsChecked = true;
                        break;
                    case SoldeTo.Common.DTOs.BackPageOption.InsertOnSeperateDocument:
                        BPSeparateDoc.IsChecked = true;
                        break;
                    case SoldeTo.Common.DTOs.BackPageOption.AlwaysAskMeFirst:
                        BPAsk.IsChecked = true;
                        break;
                    case SoldeTo.Common.DTOs.BackPageOption.NeverInsert:
                        BPNeverInsert.IsChecked = true;
                        break;
                }
            }
            else
            {
                BPAppend.IsChecked = true;
            }
        }

        public static InformOptions GetOptions()
        {
            var json = RegistryManager.GetStringRegistryValue(OPTIONS_KEY);

            try
            {
                // Text that cannot be parsed lands in the catch block, and a null result is
                // replaced, so callers get an instance in either case.
                return JsonConvert.DeserializeObject<InformOptions>(json) ?? new InformOptions();
            }
            catch (Exception)
            {
                return new InformOptions();
            }
        }

        private void OKBtn_Click(object sender, RoutedEventArgs e)
        {
            // This casts back to the instance set in the constructor, so edits made through
            // bindings are included in what gets saved.
            var options = DataContext as InformOptions;
            GetRadioButtonValues(options);
            SaveOptions(options);
            Close();
        }

        private void GetRadioButtonValues(InformOptions options)
        {
            if (options != null)
            {
                // Each later check overwrites earlier ones, so NeverInsert wins if several buttons
                // are checked. With no button checked, Append is kept.
                BackPageOption backPageOption = Common.DTOs.BackPageOption.AppendResumeOnNewPage;

                if (BPAppend.IsChecked == true)
                {
                    backPageOption = Common.DTOs.BackPageOption.AppendResumeOnNewPage;
                }

                if (BPSeparateDoc.IsChecked == true)
                {
                    backPageOption = Common.DTOs.BackPageOption.InsertOnSeperateDocument;
                }

                if (BPAsk.IsChecked == true)
                {
                    backPageOption = Common.DTOs.BackPageOption.AlwaysAskMeFirst;
                }

                if (BPNeverInsert.IsChecked == true)
                {
                    backPageOption = Common.DTOs.BackPageOption.NeverInsert;
                }

                options.BackPageOption = backPageOption;
            }
        }

        private void SaveOptions(InformOptions options)
        {
            var json = JsonConvert.SerializeObject(options);
            RegistryManager.SaveToRegistry(OPTIONS_KEY, json);
        }

        private void CancelBtn_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
