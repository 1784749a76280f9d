using System.Windows;

namespace SoldeTo
{
    /// <summary>
    /// A plain message with an OK button.
    /// </summary>
    public partial class Message_WPF : VelvirenWindow
    {
        public Message_WPF(string message)
        {
            InitializeComponent();
            MessageText.Text = message;
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
