/*
 * Collects options for inserting a section: a cover page choice and an optional special section
 * handling dialog. The constructor loads the continuous page numbering setting and fetches the
 * custom and multi-party cover pages for the active document language. The OK handler turns the
 * selected tab and radio buttons into a CoverPage. The caller reads Ok, CoverPage and
 * SpecialHandlingDialog after the window closes.
 */
using System.Windows;
using System.Windows.Controls;
using SoldeTo.Windows;
using SoldeTo.Util;

namespace SoldeTo
{
    /// <summary>
    /// Interaction logic for SectionsDialog.xaml
    /// </summary>
    public partial class SectionsDialog : VelvirenWindow
    {
        public bool Ok { get; set; }
        public SpecialSectionHandling SpecialHandlingDialog { get; set; }
        public CoverPage CoverPage { get; set; }
        public string CustomCoverPage { get; set; }
        byte[] MultiPartyAgreementCoverPage { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public SectionsDialog ()
        {
            InitializeComponent ();

            // The checkbox starts from the stored "ContinuousPageNumbering" value in the "Tools"
            // group.
            PreserveNr.IsChecked = SettingsManager.GetSettingAsBool ("ContinuousPageNumbering", "Tools");

            CustomCoverPage = AdminPanelWebApi.GetCustomCoverPage (MultiLanguage.MLanguageUtil.ActiveDocumentLanguage);
            // The firm custom option is made visible only when a custom cover page exists for this
            // language.
            if (CustomCoverPage != null) {
                FirmCustom.Visibility = System.Windows.Visibility.Visible;
            }

            MultiPartyAgreementCoverPage = AdminPanelWebApi.GetMultiPartyAgreementCoverPage (MultiLanguage.MLanguageUtil.ActiveDocumentLanguage);
        }

        /// <summary>
        /// Event handler for clicking on Ok button
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">E</param>
        void OkButton_Click (object sender, RoutedEventArgs e)
        {
            Ok = true;

            // A cover page is built only when the second tab is selected; any other tab sets
            // CoverPage to null.
            if (MainTabControl.SelectedIndex == 1) {
                if (Agreement.IsChecked == true) {
                    MultiPartyAgreement multiPartyAgreement = new MultiPartyAgreement ();
                    multiPartyAgreement.ShowDialog ();

                    if (multiPartyAgreement.ResultOk) {
                        CoverPage = new CoverPage { CoverPageType = CoverPageType.MultiParty, NrOfParties = multiPartyAgreement.NrOfParties, Title = multiPartyAgreement.ResultTitle};
                    } else {
                        // When the multi-party dialog is not confirmed, this window stays open so
                        // the user can choose again.
                        return;
                    }
                } else if (Window.IsChecked == true) {
                    CoverPage = new CoverPage { CoverPageType = CoverPageType.Window };
                } else {
                    // If neither Agreement nor Window is checked, the firm custom cover page is
                    // used.
                    CoverPage = new CoverPage { CoverPageType = CoverPageType.FirmCustom };
                }
            } else {
                CoverPage = null;
            }

            Close();
        }

        void CancelButton_Click (object sender, RoutedEventArgs e)
        {
            Ok = false;
            Close();
        }

        /// <summary>
        /// Special section handling form
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event args</param>
        void SpecialHandlingButton_Click (object sender, RoutedEventArgs e)
        {
            SpecialSectionHandling sectionHandling = new SpecialSectionHandling ();
            sectionHandling.ShowDialog ();

            // For a new section, the dialog is kept for the caller. Otherwise, a confirmed result
            // closes this window without changing Ok.
            if (sectionHandling.ForNewSection) {
                SpecialHandlingDialog = sectionHandling;
            } else {

                if (sectionHandling.ResultOK) {
                    Close ();
                }
            }
        }

        /// <summary>
        /// Returns the bytes fetched once in the constructor.
        /// </summary>
        public byte[] GetMultiPartyAgreementCoverPage()
        {
            return MultiPartyAgreementCoverPage;
        }
    }
}
