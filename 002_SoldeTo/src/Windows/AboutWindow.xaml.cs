using System;
using System.Windows;
using SoldeTo.Util;

namespace SoldeTo.Windows
{
    /// <summary>
    /// Interaction logic for AboutWindow.xaml
    /// </summary>
    public partial class AboutWindow : VelvirenWindow
    {
        static AboutWindow aboutWindow;

        public static void ShowAboutWindow()
        {
            // A closed WPF window cannot be shown again, so the flag set by the Closed handler
            // makes this build a fresh window.
            if (aboutWindow == null || aboutWindow.IsClosed)
            {
                aboutWindow = new AboutWindow();
            }

            aboutWindow.Show();
            // Brings an already open window to the front.
            aboutWindow.Activate();
        }

        public bool IsClosed { get; set; }

        public AboutWindow()
        {
            this.InitializeComponent();

            string wordLXVersion = ApplicationUtil.GetWordLXVersion();
            this.VersionNumber.Text = "v" + wordLXVersion;
            this.Copyright.Text = string.Format("© {0} Velviren Development Inc.", DateTime.Now.Year);
        }

        private void OKBtn_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            this.IsClosed = true;
        }
    }
}
