using System.Drawing;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using SoldeTo.Common;

namespace SoldeTo.Windows
{
    /// <summary>
    /// A message with an OK button, titled "Velviren" unless a title is given, with the system
    /// icon of the given kind.
    /// </summary>
    public partial class VelvirenInformationWindow : VelvirenWindow
    {
        public VelvirenInformationWindow(string message, string title = null, WordDefaultIconType iconType = WordDefaultIconType.Information, bool topmost = true)
        {
            InitializeComponent();
            MessageText.Text = message;
            Title = title ?? "Velviren";
            Topmost = topmost;
            Icon icon = iconType == WordDefaultIconType.Error ? SystemIcons.Error
                : iconType == WordDefaultIconType.Warning ? SystemIcons.Warning
                : iconType == WordDefaultIconType.Question ? SystemIcons.Question
                : SystemIcons.Information;
            IconImage.Source = Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
