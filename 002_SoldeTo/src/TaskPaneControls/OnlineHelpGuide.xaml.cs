/*
 * Shows a web-hosted help guide in an embedded browser and ties guide pages to operation types.
 * The constructor loads the guide index, and each later navigation is matched against the
 * page-name table so that AssureLogin runs for that page's operation type.
 */
using SoldeTo.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SoldeTo.TaskPaneControls
{
    /// <summary>
    /// Interaction logic for OnlineHelpGuide.xaml
    /// </summary>
    public partial class OnlineHelpGuide : UserControl
    {
        /// <summary>
        /// Keys are matched as substrings of the full URL, and the first matching entry wins.
        /// </summary>
        private Dictionary<string, int> OperationTypes = new Dictionary<string, int>
        {
            {"1.Introduction.html", (int)Common.OperationType.OnlineGuideIntro},
            {"2.ManageUsers.html", (int)Common.OperationType.OnlineGuideManageUsers},
            {"3.CreateDocuments.html", (int)Common.OperationType.OnlineGuideCreateDocuments},
            {"4.Assemble.html", (int)Common.OperationType.OnlineGuideAssemble},
            {"5.Update.html", (int)Common.OperationType.OnlineGuideUpdate},
            {"6.StyleAndFormat.html", (int)Common.OperationType.OnlineGuideStyleAndFormat},
            {"7.Insert.html", (int)Common.OperationType.OnlineGuideInsert},
            {"8.Print.html", (int)Common.OperationType.OnlineGuidePrint},
            {"9.Help.html", (int)Common.OperationType.OnlineGuideHelp},
        };

        public OnlineHelpGuide()
        {
            InitializeComponent();
            // The base URL is concatenated directly, so it needs its trailing separator.
            var guideUrl = ConfigSettings.WebApiUrl + "VSTO/Help/guide/index.html";
            Browser.Navigate(guideUrl);
        }

        private void Browser_Navigating(object sender, System.Windows.Navigation.NavigatingCancelEventArgs e)
        {
            var url = e.Uri.AbsoluteUri;
            // With no match, FirstOrDefault yields a default pair whose Key is null, hence the
            // check below. For example, ".../guide/4.Assemble.html" passes OnlineGuideAssemble,
            // while "index.html" matches nothing.
            var operationType = OperationTypes.FirstOrDefault(x => url.Contains(x.Key));
            if (operationType.Key != null)
            {
                AdminPanelWebApi.AssureLogin((Common.OperationType)operationType.Value);
            }
        }
    }
}
