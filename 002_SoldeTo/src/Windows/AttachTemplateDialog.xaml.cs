/*
 * Turns the template options checked in a small dialog into calls on the shared utility, then
 * closes. Each checked option is handled on its own in a fixed order, so the OK handler passes
 * every checked choice to Utils.AttachTemplate, and Cancel closes without any call.
 */
using SoldeTo.Common;
using SoldeTo.Common.Models;
using SoldeTo.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Microsoft.Office.Interop.Word;

namespace SoldeTo.Windows
{
    /// <summary>
    /// Interaction logic for AttachTemplateDialog.xaml
    /// </summary>
    public partial class AttachTemplateDialog : VelvirenWindow
    {
        public AttachTemplateDialog()
        {
            InitializeComponent();
        }

        #region Event Handlers

        private void CancelBtn_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void OKBtn_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool, so an indeterminate (null) state counts as unchecked.
            // The four checks are separate ifs rather than else-ifs, so more than one checked
            // option would mean more than one call, in the order BlankDocument, Letter, Memo,
            // Other.
            if (BlankDocument.IsChecked.GetValueOrDefault())
            {
                AttachTemplate(TemplateType.BlankDocument);
            }
            if (Letter.IsChecked.GetValueOrDefault())
            {
                AttachTemplate(TemplateType.Letter);
            }
            if (Memo.IsChecked.GetValueOrDefault())
            {
                AttachTemplate(TemplateType.Memo);
            }
            if (Other.IsChecked.GetValueOrDefault())
            {
                AttachTemplate(TemplateType.Other);
            }
            Close();
        }

        #endregion Event Handlers

        #region Methods

        /// <summary>
        /// Only forwards to Utils.AttachTemplate, keeping the click handler free of utility calls.
        /// </summary>
        private static void AttachTemplate(TemplateType templateType) => Utils.AttachTemplate(templateType);
        #endregion

        public class ListViewItem
        {
            public TemplateType Type { get; set; }
            public string Name { get; set; }
        }
    }
}
