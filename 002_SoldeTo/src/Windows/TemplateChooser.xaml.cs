using System.Collections.Generic;
using System.Windows;
using SoldeTo.Common;
using SoldeTo.Common.Models;

namespace SoldeTo.Windows
{
    /// <summary>
    /// Lets the user pick one of several server templates of a type; ResultId is the chosen
    /// template's id when ResultOk.
    /// </summary>
    public partial class TemplateChooser : VelvirenWindow
    {
        public bool ResultOk { get; private set; }
        public int ResultId { get; private set; }

        public TemplateChooser(TemplateType templateType)
        {
            InitializeComponent();
            Title = templateType.ToString();
        }

        public void PopulateTemplates(List<TemplateListModel> templates)
        {
            TemplateList.ItemsSource = templates;
            TemplateList.SelectedIndex = templates.Count > 0 ? 0 : -1;
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            if (!(TemplateList.SelectedItem is TemplateListModel template))
                return;
            ResultId = template.Id;
            ResultOk = true;
            Close();
        }
    }
}
