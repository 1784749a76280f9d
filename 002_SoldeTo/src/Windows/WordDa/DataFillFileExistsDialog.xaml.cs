using System;
using System.Windows;
using System.Windows.Controls;

namespace SoldeTo.Windows.WordDa
{
    /// <summary>
    /// Asks what to do with an answers file that already exists; closing without a choice is
    /// Cancel.
    /// </summary>
    public partial class DataFillFileExistsDialog : VelvirenWindow
    {
        public DataFillFileExistsResult Result { get; private set; } = DataFillFileExistsResult.Cancel;

        public DataFillFileExistsDialog()
        {
            InitializeComponent();
        }

        private void Choice_Click(object sender, RoutedEventArgs e)
        {
            Result = (DataFillFileExistsResult)Enum.Parse(typeof(DataFillFileExistsResult), (string)((Button)sender).Tag);
            Close();
        }
    }
}
