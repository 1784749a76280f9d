/*
 * A yes/no confirmation dialog in which each button sets ResultOk (false for No, true for Yes) and
 * closes the window, so the caller reads ResultOk after ShowDialog returns.
 */
using System.Windows;

namespace SoldeTo
{
    /// <summary>
    /// Interaction logic for ConfirmDeleteContacts_WPF.xaml
    /// </summary>
    public partial class ConfirmDeleteContacts_WPF : VelvirenWindow
    {
        public bool ResultOk { get; set; }
        public ConfirmDeleteContacts_WPF()
        {
            InitializeComponent();
        }

        private void ButtonNo_Click(object sender, RoutedEventArgs e)
        {
            ResultOk = false;
            Close();
        }

        private void ButtonYes_Click(object sender, RoutedEventArgs e)
        {
            ResultOk = true;
            Close();
        }
    }
}
