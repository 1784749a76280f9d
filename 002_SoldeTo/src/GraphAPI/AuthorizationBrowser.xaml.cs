/*
 * Hosts a browser for a Microsoft sign-in: the caller navigates with GoToUrl, and when a page
 * loads at the configured tenant's nativeclient redirect, any code query value is stored in Code
 * and the window closes, leaving Code null if absent.
 */
using System.Linq;
using System.Windows;
using SoldeTo.Common;

namespace SoldeTo.GraphAPI
{
    /// <summary>
    /// Interaction logic for AuthorizationBrowser.xaml
    /// </summary>
    public partial class AuthorizationBrowser : VelvirenWindow
    {
        public string Code { get; set; }

        public AuthorizationBrowser()
        {
            InitializeComponent();
        }

        public void GoToUrl(string url)
        {
            Browser.Navigate(url);
        }

        private void Browser_Navigated(object sender, System.Windows.Navigation.NavigationEventArgs e)
        {
            if (Browser.Source.OriginalString?.StartsWith("https://login.microsoftonline.com/" + ConfigSettings.MicrosoftAuthTenant + "/oauth2/nativeclient") == true)
            {
                // Splitting on "?" and "&" drops the query's leading "?"; for example,
                // "?code=abc&state=x" yields "code=abc".
                var codeQuery = Browser.Source.Query.Split(new string[] { "?", "&" }, System.StringSplitOptions.RemoveEmptyEntries).FirstOrDefault(x => x.StartsWith("code="));
                if (codeQuery != null)
                {
                    Code = codeQuery.Substring($"code=".Length);
                }

                this.Close();
            }
        }
    }
}
