/*
 * Fills the window's controls from the shared numbering settings and writes them back when OK is
 * pressed. The constructor makes sure the settings have been read from storage, then shows each
 * one in its control, with the start-location list filled from the enum's values. OK copies every
 * control back into the same instance and stores them all together.
 */
using System;
using System.Windows;
using SoldeTo.Windows.ParagraphNumbering.Model.Enums;
using SoldeTo.Windows.ParagraphNumbering.Repositories;

namespace SoldeTo.Windows.ParagraphNumbering
{
    /// <summary>
    /// Edits the user's numbering settings; OK stores them, Cancel leaves them as they were.
    /// </summary>
    public partial class ParagraphNumberingMainOptionsWindow : VelvirenWindow
    {
        /// <summary>
        /// The shared instance, so a stored change here is also what the toolbar window reads, such
        /// as its large-button choice.
        /// </summary>
        private readonly ParagraphNumberingSettingRepository settings = ParagraphNumberingSettingRepository.Instance;

        public ParagraphNumberingMainOptionsWindow()
        {
            InitializeComponent();
            // Without this, a first opening would show the defaults, such as the FIRM start
            // location, instead of the stored values.
            settings.RestoreIfNeverRestored();
            StartLocation.ItemsSource = Enum.GetValues(typeof(TreeViewStartLocation));
            StartLocation.SelectedItem = settings.TreeViewStartLocation;
            UseActiveDocumentSchemes.IsChecked = settings.UseActiveDocumentSchemesForStartLocation;
            DoNotApplyLevel1Style.IsChecked = settings.DoNotApplyLevel1Style;
            ShowToolbarAfterInsert.IsChecked = settings.ShowToolbarAfterInsert;
            RememberToolbarPosition.IsChecked = settings.RememberToolbarPosition;
            UseLargeToolbarButtons.IsChecked = settings.UseLargeToolbarButtons;
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            settings.TreeViewStartLocation = (TreeViewStartLocation)StartLocation.SelectedItem;
            // IsChecked is a nullable bool, so comparing it with true turns an unset box into
            // false.
            settings.UseActiveDocumentSchemesForStartLocation = UseActiveDocumentSchemes.IsChecked == true;
            settings.DoNotApplyLevel1Style = DoNotApplyLevel1Style.IsChecked == true;
            settings.ShowToolbarAfterInsert = ShowToolbarAfterInsert.IsChecked == true;
            settings.RememberToolbarPosition = RememberToolbarPosition.IsChecked == true;
            settings.UseLargeToolbarButtons = UseLargeToolbarButtons.IsChecked == true;
            // Stores the whole settings object as one value, including settings this window does
            // not edit, such as the last scheme name and the toolbar dock position.
            settings.Store();
            Close();
        }
    }
}
