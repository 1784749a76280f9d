/*
 * Builds the list of downloadable help files when the control is created, and saves a chosen file
 * to disk when its button is clicked. PopulateLinks asks the admin web API for the help file lists
 * and binds the list that matches the current UI language to MainItemsControl. Each bound HelpFile
 * then becomes the DataContext of its button. Button_Click reads that HelpFile back, makes sure
 * the user is logged in for the item's operation type when it has one, downloads the bytes, and
 * asks the user where to save them.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Shapes;

using Word = Microsoft.Office.Interop.Word;
using Velviren = SoldeTo.Common;
using System.Security;
using System.Security.Cryptography;
using System.IO;
using System.Xml.Serialization;

using System.Web.SessionState;
using SoldeTo.Common.Language;
using SoldeTo.Common.Models;

namespace SoldeTo.TaskPaneControls
{
    /// <summary>
    /// Interaction logic for HelpDownloads.xaml
    /// </summary>
    public partial class HelpDownloads : UserControl
    {
        public HelpDownloads()
        {
            InitializeComponent();
            PopulateLinks();
        }

        void PopulateLinks()
        {
            HelpFileList helpDownloadList = AdminPanelWebApi.GetHelpDownloadList();
            if (helpDownloadList != null)
            {
                List<HelpFile> helps = null;
                switch (LanguageManager.GetLanguage())
                {
                    case Common.Language.LanguageEnum.English:
                        helps = helpDownloadList.List;
                        break;
                    case Common.Language.LanguageEnum.French:
                        helps = helpDownloadList.ListFrench;
                        break;
                }
                // Any language other than English or French, and a missing French list, both fall
                // back to the default List. If that list is also null, ItemsSource is left
                // unchanged.
                if (helps == null)
                {
                    helps = helpDownloadList.List;
                }
                if (helps != null)
                {
                    MainItemsControl.ItemsSource = helps;
                }
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            // A sender that is not a Button, or whose DataContext is not a HelpFile, leaves link
            // null, and the click does nothing.
            var link = button?.DataContext as HelpFile;

            if (link != null)
            {
                if (link.OperationType != null)
                {
                    AdminPanelWebApi.AssureLogin((Common.OperationType)link.OperationType);
                }
                byte[] fileContent = AdminPanelWebApi.DownloadHelpFile(link.FileName);
                // A null download ends the click without showing the save dialog.
                if (fileContent != null)
                {
                    System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog();
                    dialog.FileName = link.FileName;
                    var result = dialog.ShowDialog();
                    // Cancelling the dialog, or ending up with an empty name, skips the write.
                    if (result == System.Windows.Forms.DialogResult.OK && !string.IsNullOrEmpty(dialog.FileName))
                    {
                        File.WriteAllBytes(dialog.FileName, fileContent);
                        // The extension is taken from the server file name, not from the name the
                        // user typed. Only PDFs are opened after saving, through Process.Start on
                        // the saved path.
                        if (System.IO.Path.GetExtension(link.FileName).ToLower() == ".pdf")
                        {
                            System.Diagnostics.Process.Start(dialog.FileName);
                        }
                    }
                }
            }
        }


    }
}
