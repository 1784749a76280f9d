/*
 * Dialog that shows and sets Word's keep-lines-together and keep-with-next paragraph options for
 * the current selection. The constructor reads the selection's paragraph format into two
 * checkboxes. OK passes both checkbox states to Utils.SetKeepTogether and closes, while the Both
 * and None buttons set both boxes first and then run the same OK path.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Word=Microsoft.Office.Interop.Word;

namespace SoldeTo.ToolsForStyles
{
    /// <summary>
    /// Interaction logic for KeepTogether.xaml
    /// </summary>
    public partial class KeepTogether : VelvirenWindow
    {
        public KeepTogether()
        {
            InitializeComponent();

            Word.Range r = Globals.ThisAddIn.Application.Selection.Range;
            // Word's COM interface reports true as -1; any other value leaves the box unchecked.
            this.KeepLinesTogether.IsChecked = (r.ParagraphFormat.KeepTogether == -1);
            this.KeepWithNext.IsChecked = (r.ParagraphFormat.KeepWithNext == -1);
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            // The nullable IsChecked values are passed on as they are.
            SoldeTo.Util.Utils.SetKeepTogether(this.KeepLinesTogether.IsChecked, this.KeepWithNext.IsChecked);
            Close();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Both_Click(object sender, RoutedEventArgs e)
        {
            this.KeepLinesTogether.IsChecked = true;
            this.KeepWithNext.IsChecked = true;
            OK_Click(sender, e);
        }

        private void None_Click(object sender, RoutedEventArgs e)
        {
            this.KeepLinesTogether.IsChecked = false;
            this.KeepWithNext.IsChecked = false;
            OK_Click(sender, e);
        }

    }
}
