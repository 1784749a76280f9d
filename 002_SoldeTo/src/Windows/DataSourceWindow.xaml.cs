/*
 * Lets the user search for matters in the configured data source and load one as the current
 * matter, or unload it. The chosen matter lives in DataSourceManager.LoadedMatter, not in the
 * window, and each change is followed by RefreshMessage to update the status text and by a ribbon
 * invalidation so the ribbon re-reads its state. Search results are kept in the matters list and
 * bound to the grid.
 */
using SoldeTo.Common;
using SoldeTo.Common.Language;
using SoldeTo.DataSource;
using SoldeTo.Util;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SoldeTo.Windows
{
    /// <summary>
    /// Interaction logic for DataSourceWindow.xaml
    /// </summary>
    public partial class DataSourceWindow : VelvirenWindow
    {
        /// <summary>
        /// Set to false by the constructor when no data source is configured, so callers can tell
        /// the window has nothing to show.
        /// </summary>
        public bool CanOpen { get; set; } = true;

        private List<Matter> matters = null;

        public DataSourceWindow()
        {
            InitializeComponent();
            if (DataSourceManager.DataSourceType == DataSourceType.NONE)
            {
                CanOpen = false;
                // Returning early skips RefreshMessage, so the status text is left unset in this
                // case.
                return;
            }
            RefreshMessage();
        }

        /// <summary>
        /// Reads the shared loaded matter each time rather than caching it, e.g. a matter named
        /// "Acme" with code "42" shows "Loaded matter: Acme(42)". The Unload button is enabled only
        /// while a matter is loaded.
        /// </summary>
        private void RefreshMessage()
        {
            Matter matter = DataSourceManager.LoadedMatter;
            if (matter == null)
            {
                Message.Text = LanguageManager.GetTranslation(686, "No matter loaded.");
                Unload.IsEnabled = false;
            }
            else
            {
                Message.Text = LanguageManager.GetTranslation(687, "Loaded matter") + ": " + matter.Name + "(" + matter.Code + ")";
                Unload.IsEnabled = true;
            }
        }

        #region Event Handlers

        private void CancelBtn_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Load_Click(object sender, RoutedEventArgs e)
        {
            if (MatterGrid.SelectedItem != null)
            {
                DataSourceManager.LoadedMatter = (MatterGrid.SelectedItem as Matter);
                ThisAddIn.Instance.Ribbon.Invalidate();
            }
            // Runs even when nothing is selected, which simply redisplays the current state.
            RefreshMessage();
        }

        private void Unload_Click(object sender, RoutedEventArgs e)
        {
            DataSourceManager.LoadedMatter = null;
            RefreshMessage();
            ThisAddIn.Instance.Ribbon.Invalidate();
        }

        private void DataGridRow_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Load_Click ignores its sender and event arguments, so nulls are passed to reuse it
            // for a double-clicked row.
            Load_Click(null, null);
        }

        private void MatterGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (MatterGrid.SelectedItem != null)
                Description.Text = (MatterGrid.SelectedItem as Matter).Description;
            else
                Description.Text = string.Empty;
        }

        private void SearchBtn_Click(object sender, RoutedEventArgs e)
        {
            string searchQuery = SearchBox.Text;
            // A placeholder text or a blank query skips the search and leaves the previous results
            // in the grid.
            if (!SearchBox.ShowingPlaceholder && !string.IsNullOrWhiteSpace(searchQuery))
            {
                // The loading window is shown only while the matters load. The grid is rebound
                // after it closes.
                using (new SoldeTo.Windows.ParagraphNumbering.Util.LoadingWindowWrapper(true))
                {
                    matters = DataSourceManager.LoadMatters(searchQuery);
                }

                MatterGrid.ItemsSource = matters;
            }
        }

        private void SearchBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                SearchBtn_Click(null, null);
            }
        }

        #endregion Event Handlers
    }
}
