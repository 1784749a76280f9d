using System;
using System.Windows;

namespace SoldeTo.Windows.ParagraphNumbering
{
    /// <summary>
    /// The levels of a scheme opened from the numbering window: OK adds and applies the scheme
    /// (the first callback), Cancel reloads the synced schemes (the second).
    /// </summary>
    public partial class ParagraphNumberingAdvancedOptions : VelvirenWindow
    {
        private readonly Action onOk;
        private readonly Action onCancel;

        public ParagraphNumberingAdvancedOptions(ParagraphNumberingScheme paragraphNumberingScheme, Action onOk, Action onCancel)
        {
            InitializeComponent();
            this.onOk = onOk;
            this.onCancel = onCancel;
            SchemeName.Text = paragraphNumberingScheme?.Name;
            Levels.ItemsSource = paragraphNumberingScheme?.ParagraphNumberingLevels;
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
            onOk?.Invoke();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
            onCancel?.Invoke();
        }
    }
}
