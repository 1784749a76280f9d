using System.Windows;
using Word = Microsoft.Office.Interop.Word;

namespace SoldeTo.Windows
{
    /// <summary>
    /// Chooses whether special section handling goes to a new section (ForNewSection, read by the
    /// caller that inserts it) or marks the current one, which is done here with an
    /// "LX_SPCHND_" bookmark over the section.
    /// </summary>
    public partial class SpecialSectionHandling : VelvirenWindow
    {
        public bool ForNewSection { get; private set; }
        public bool ResultOK { get; private set; }

        public SpecialSectionHandling()
        {
            InitializeComponent();
        }

        /// <summary>See Utils.AddControlNumber (outside the window, so code without WPF can call it).</summary>
        public static string AddControlNumber(string prefix) => Util.Utils.AddControlNumber(prefix);

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            ResultOK = true;
            ForNewSection = NewSection.IsChecked == true;
            if (!ForNewSection)
            {
                Word.Range section = ThisAddIn.Instance.Application.Selection.Range.Sections[1].Range;
                section.Bookmarks.Add(AddControlNumber("LX_SPCHND_plain"), section);
            }
            Close();
        }
    }
}
