using System.Windows;

namespace SoldeTo.Windows
{
    /// <summary>
    /// Asks the title and the number of parties (at least 2) of a multi-party agreement cover page.
    /// </summary>
    public partial class MultiPartyAgreement : VelvirenWindow
    {
        public bool ResultOk { get; private set; }
        public int NrOfParties { get; private set; }
        public string ResultTitle { get; private set; }

        public MultiPartyAgreement()
        {
            InitializeComponent();
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            if (!int.TryParse(PartiesBox.Text, out int parties) || parties < 2)
            {
                PartiesBox.Focus();
                return;
            }
            NrOfParties = parties;
            ResultTitle = TitleBox.Text;
            ResultOk = true;
            Close();
        }
    }
}
