using System.Windows.Controls;

namespace SoldeTo.Windows.ParagraphNumbering.UserControls
{
    /// <summary>
    /// The preview of a scheme's levels: the main window fills FdParagraphNumberingLevels with one
    /// paragraph per level.
    /// </summary>
    public partial class ParagraphNumberingSchemeLevelsUserControl : UserControl
    {
        public ParagraphNumberingSchemeLevelsUserControl()
        {
            InitializeComponent();
        }
    }
}
