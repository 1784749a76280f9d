/*
 * Asks how to handle a back page, with Append preselected. OK maps the checked option to Result;
 * the checks run in order, so the last checked option wins. Cancel, or closing any other way,
 * leaves Result at DontInsert.
 */
using SoldeTo.Common.DTOs;
using System.Windows;

namespace SoldeTo.Windows.Inform
{
    /// <summary>
    /// Interaction logic for BackPageConfirmationDialog.xaml
    /// </summary>
    public partial class BackPageConfirmationDialog : VelvirenWindow
    {
        public BackPageOption Result { get; set; } = BackPageOption.DontInsert;

        public BackPageConfirmationDialog()
        {
            InitializeComponent();

            Append.IsChecked = true;
        }

        private void OKBtn_Click(object sender, RoutedEventArgs e)
        {
            if(Append.IsChecked == true)
            {
                Result = BackPageOption.Append;
            }

            if(SeparateDoc.IsChecked == true)
            {
                Result = BackPageOption.SeparateDoc;
            }

            if (DontInsert.IsChecked == true)
            {
                Result = BackPageOption.DontInsert;
            }

            Close();
        }

        private void CancelBtn_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
