/*
 * A dialog where the user picks whether a closing agenda gets file labels and a record book index,
 * and picks templates when more than one exists. It passes those choices to a ClosingAgenda and
 * shows an information window if the insertion returns false.
 */
using SoldeTo.Common;
using SoldeTo.Common.Language;
using SoldeTo.VSTOAuthor;
using SoldeTo.Windows;
using SoldeTo.Windows.ParagraphNumbering;
using SoldeTo.Windows.ParagraphNumbering.Model;
using SoldeTo.Windows.ParagraphNumbering.Util;
using Microsoft.Office.Interop.Word;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using ParagraphFormat = SoldeTo.Windows.ParagraphNumbering.ParagraphFormat;
using SoldeTo.Util;

namespace SoldeTo
{
    /// <summary>
    /// Interaction logic for Insert_Closing_Agenda.xaml
    /// </summary>
    public partial class Insert_Closing_Agenda : VelvirenWindow
    {
        /// <summary>
        /// This one instance supplies the template lists for the dropdowns and later performs the
        /// insertion.
        /// </summary>
        private readonly ClosingAgenda agenda = new ClosingAgenda();

        public Insert_Closing_Agenda()
        {
            InitializeComponent();
            PopulateDropdowns();
        }

        private void PopulateDropdowns()
        {
            // A null, empty or single-item list leaves the combo box untouched, because a null
            // Count compared with 1 is false.
            if (agenda.indexTemplates?.Count > 1)
            {
                IndexesCB.ItemsSource = agenda.indexTemplates;
                IndexesCB.DisplayMemberPath = "DisplayName";
                IndexesCB.SelectedValuePath = "Id";
                IndexesCB.SelectedIndex = 0;
                IndexesCB.Visibility = Visibility.Visible;
            }

            if (agenda.labelsTemplates?.Count > 1)
            {
                LabelsCB.ItemsSource = agenda.labelsTemplates;
                LabelsCB.DisplayMemberPath = "DisplayName";
                LabelsCB.SelectedValuePath = "Id";
                LabelsCB.SelectedIndex = 0;
                LabelsCB.Visibility = Visibility.Visible;
            }
        }

        private void InsertClosingAgenda(object sender, RoutedEventArgs e)
        {
            // The dialog closes before insertion is attempted, so any failure message appears
            // after it is gone.
            Close();
            // Unchecked or indeterminate checkboxes count as false, and a combo box that was never
            // populated has no selection, so null is passed for that template.
            if (!agenda.InsertClosingAgenda(FileLabels.IsChecked.GetValueOrDefault(), RecordBookIndex.IsChecked.GetValueOrDefault(), LabelsCB.SelectedItem as Common.Models.TemplateListModel, IndexesCB.SelectedItem as Common.Models.TemplateListModel))
            {
                new VelvirenInformationWindow(LanguageManager.GetTranslation(665, "To insert Closing Agenda, the cursor needs to be inside of a table"), null, WordDefaultIconType.Information).ShowDialog();
            }
        }

        private void Cancel(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
