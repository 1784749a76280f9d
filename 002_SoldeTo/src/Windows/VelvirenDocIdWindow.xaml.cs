using SoldeTo.Common.Language;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace SoldeTo.Windows
{
    /// <summary>
    /// Interaction logic for VelvirenDocIdWindow.xaml: shows the choices of a DocIdStamp, and its OK
    /// hands them back and runs the stamp.
    /// </summary>
    public partial class VelvirenDocIdWindow : VelvirenWindow
    {
        /// <summary>
        /// Whether the functionality that this window is meant to provide is disabled or not.
        /// </summary>
        private bool functionalityIsDisabled;

        private readonly DocIdStamp stamp;

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="fromDMS">Whether the document comes from a document management system; null to detect it.</param>
        public VelvirenDocIdWindow(bool? fromDMS = null) : this(new DocIdStamp(fromDMS))
        {
        }

        public VelvirenDocIdWindow(DocIdStamp stamp)
        {
            InitializeComponent();
            this.stamp = stamp;
            this.Loaded += OnWindowLoaded;
            foreach (var (control, option) in Options())
            {
                control.IsChecked = option.IsChecked;
                if (option.Hidden)
                {
                    control.Visibility = Visibility.Hidden;
                }
            }
            if (stamp.usesDocManagement)
            {
                DocManagement.Visibility = Visibility.Visible;
            }
        }

        private (ToggleButton, DocIdStamp.Option)[] Options() => new (ToggleButton, DocIdStamp.Option)[]
        {
            (RbEveryPage, stamp.RbEveryPage), (RbFirstPage, stamp.RbFirstPage), (RbSkipFirstPage, stamp.RbSkipFirstPage), (RbLastPage, stamp.RbLastPage),
            (RbRemove, stamp.RbRemove), (RbWholeDocument, stamp.RbWholeDocument), (RbCurrentSection, stamp.RbCurrentSection),
            (CbIncludeDocumentNumber, stamp.CbIncludeDocumentNumber), (CbIncludeVersion, stamp.CbIncludeVersion), (CbIncludeDatabaseName, stamp.CbIncludeDatabaseName),
            (CbIncludeClientId, stamp.CbIncludeClientId), (CbIncludeMatter, stamp.CbIncludeMatter), (CbIncludeDocumentDescription, stamp.CbIncludeDocumentDescription),
            (CbIncludeAuthorId, stamp.CbIncludeAuthorId), (CbIncludeLastSavedDate, stamp.CbIncludeLastSavedDate),
        };

        /// <summary>
        /// Perform actions to handle the event when the window is loaded.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">Event parameters.</param>
        private void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            if (this.functionalityIsDisabled)
            {
                // Hidden first so only the warning is visible before the window closes.
                this.Visibility = Visibility.Hidden;
                MessageBox.Show(LanguageManager.GetTranslation(1115, "This feature is disabled in your company settings."), this.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                this.Close();
            }
        }

        /// <summary>
        /// The stamp takes the chosen options and inserts or removes the doc ID once the window has closed.
        /// </summary>
        public void OnOkButtonClick(object sender, RoutedEventArgs e)
        {
            foreach (var (control, option) in Options())
            {
                option.IsChecked = control.IsChecked;
            }
            this.Close();
            stamp.OnOkButtonClick();
        }

        /// <summary>
        /// Close the dialog without performing any action.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCancelButtonClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
