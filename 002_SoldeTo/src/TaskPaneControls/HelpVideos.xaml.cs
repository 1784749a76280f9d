/*
 * Lists help video categories from the admin web API in MainItemsControl when the control is
 * created. Clicking an element bound to a HelpVideo makes sure the user is logged in for the
 * video's operation type when it has one. It then plays the video's folder in a modal
 * HelpVideoPlayer.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Word = Microsoft.Office.Interop.Word;
using Velviren = SoldeTo.Common;
using System.Security;
using System.Security.Cryptography;
using SoldeTo.Windows;
using System.Windows.Interop;
using System.Xml.Serialization;

using System.Web.SessionState;
using SoldeTo.Common.Models;

namespace SoldeTo.TaskPaneControls
{
    /// <summary>
    /// Interaction logic for HelpVideos.xaml
    /// </summary>
    public partial class HelpVideos : UserControl
    {
        public HelpVideos()
        {
            InitializeComponent();
            PopulateVideos();
        }

        public void PopulateVideos()
        {
            HelpVideoList videoList = AdminPanelWebApi.GetHelpVideos();
            // A null result or null Categories leaves ItemsSource as it was.
            if (videoList != null && videoList.Categories != null)
            {
                MainItemsControl.ItemsSource = videoList.Categories;
            }
        }

        private void OpenVideo(object sender, MouseButtonEventArgs e)
        {
            var element = sender as FrameworkElement;

            if (element != null)
            {
                // The DataContext comes from the bound items. Elements not bound to a HelpVideo
                // are ignored.
                var video = element.DataContext as HelpVideo;

                if (video != null)
                {
                    if (video.OperationType != null)
                    {
                        AdminPanelWebApi.AssureLogin((Common.OperationType)video.OperationType);
                    }
                    var player = new HelpVideoPlayer();
                    player.OpenVideo(video.Folder);
                    // ShowDialog blocks the click handler until the player window closes.
                    player.ShowDialog();
                }
            }
        }
    }
}
