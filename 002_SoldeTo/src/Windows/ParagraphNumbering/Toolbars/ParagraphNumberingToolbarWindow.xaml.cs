using SoldeTo.TaskPaneControls.ParagraphNumbering;
using SoldeTo.Windows.ParagraphNumbering.Repositories;
using Word = Microsoft.Office.Interop.Word;

namespace SoldeTo.Windows.ParagraphNumbering.Toolbars
{
    /// <summary>
    /// The floating form of the paragraph-numbering toolbar: a tool window showing the toolbar,
    /// centred along the top of the Word window.
    /// </summary>
    public partial class ParagraphNumberingToolbarWindow : VelvirenWindow
    {
        private readonly NumberingTaskpane toolbar;

        public ParagraphNumberingToolbarWindow()
        {
            InitializeComponent();
            toolbar = new NumberingTaskpane(ParagraphNumberingSettingRepository.Instance.UseLargeToolbarButtons);
            Content = toolbar;
        }

        public bool ShowExtendedButtons
        {
            get => toolbar.ShowExtendedButtons;
            set => toolbar.ShowExtendedButtons = value;
        }

        public void SetSelectedParagraphNumberingScheme(ParagraphNumberingScheme paragraphNumberingScheme)
        {
            toolbar.SetSelectedParagraphNumberingScheme(paragraphNumberingScheme);
        }

        /// <summary>
        /// Word gives the window's place in points; WPF places windows in 1/96 inch.
        /// </summary>
        public void UpdatePosition(Word.Window wordWindow)
        {
            const double pointsToDips = 96.0 / 72.0;
            Left = wordWindow.Left * pointsToDips + (wordWindow.Width * pointsToDips - ActualWidth) / 2;
            Top = wordWindow.Top * pointsToDips;
        }
    }
}
