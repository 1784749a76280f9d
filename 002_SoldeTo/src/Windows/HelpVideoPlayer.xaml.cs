/*
 * Plays a help video by showing a web page in a WebView2 browser and closes as soon as that page
 * tries to navigate anywhere else. WebView2 is set up asynchronously from the constructor, so
 * OpenVideo may run before the browser core exists. In that case the URL is parked in urlToUse and
 * navigated once setup finishes. After the first navigation completes, the handlers swap so that
 * the next navigation start closes the window.
 */
using SoldeTo.Common;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.Wpf;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace SoldeTo.Windows
{
    /// <summary>
    /// Interaction logic for HelpVideoPlayer.xaml
    /// </summary>
    public partial class HelpVideoPlayer : VelvirenWindow
    {
        private string urlToUse = null;
        /// <summary>
        /// Creates the per-user WebView2 data folder under LocalApplicationData on demand and
        /// yields null if it cannot be created.
        /// </summary>
        private static string TempFolderName
        {
            get
            {
                string webView2Folder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + "\\Velviren\\WV2";

                if (!Directory.Exists(webView2Folder))
                {
                    try
                    {
                        Directory.CreateDirectory(webView2Folder);
                    }
                    catch
                    {
                        //Couldn't create directory..
                        return null;
                    }
                }
                return webView2Folder;
            }
        }

        public HelpVideoPlayer()
        {
            InitializeComponent();
            KeepMaximizebuttons = true;          
            InitializeWebView2Async();
        }

        /// <summary>
        /// Creation properties must be set before EnsureCoreWebView2Async creates the core. Being
        /// async void, any failure is caught and ignored here, leaving the browser blank.
        /// </summary>
        async void InitializeWebView2Async()
        {
            try
            {
                Browser.CreationProperties = new CoreWebView2CreationProperties
                {
                    UserDataFolder = TempFolderName
                };
                await Browser.EnsureCoreWebView2Async(null);

                if (urlToUse != null)
                {
                    Browser.CoreWebView2.Navigate(urlToUse);
                    Browser.NavigationCompleted += Browser_NavigationCompleted;
                }
            }
            catch (Exception)
            {
            }
        }

        private void Browser_NavigationCompleted(object sender, CoreWebView2NavigationCompletedEventArgs e)
        {
            // Unsubscribing keeps this swap to a single run. From here on, any new navigation,
            // such as a clicked link, triggers Browser_NavigationStarting.
            Browser.NavigationCompleted -= Browser_NavigationCompleted;
            Browser.NavigationStarting += Browser_NavigationStarting;
        }

        private void Browser_NavigationStarting(object sender, CoreWebView2NavigationStartingEventArgs e)
        {
            Close();
        }

        public void OpenVideo(string folder)
        {
            if (folder != null)
            {
                // The base URL is joined with no separator, so it must end in a slash. For
                // example, a folder "intro" gives "{base}VSTO/Help/videos/intro/index.html".
                string urlToNavigate = $"{ConfigSettings.WebApiUrl}VSTO/Help/videos/{folder}/index.html";

                if (Browser.CoreWebView2 == null)
                {
                    urlToUse = urlToNavigate;
                    return;
                }
                else
                {
                    Browser.CoreWebView2.Navigate(urlToNavigate);
                    Browser.NavigationCompleted += Browser_NavigationCompleted;
                }
            }
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            Browser.NavigationStarting -= Browser_NavigationStarting;
            // Detaches the close handler before disposing so no navigation event reaches a closed
            // window.
            Browser.Dispose();
        }
    }
}
