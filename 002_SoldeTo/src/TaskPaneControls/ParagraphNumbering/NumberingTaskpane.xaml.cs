/*
 * The host sets the scheme through SetSelectedParagraphNumberingScheme, which rebuilds every
 * button from the scheme's level count. It calls ArrangeHorizontally or ArrangeVertically to fit
 * the dock. Each button sends its level, a continuation flag and the scheme name to
 * ListTemplateUtil.
 */
using System.Windows;
using System.Windows.Controls;
using SoldeTo.Windows.ParagraphNumbering;

namespace SoldeTo.TaskPaneControls.ParagraphNumbering
{
    /// <summary>
    /// The paragraph-numbering toolbar: the selected scheme's name, one button per level that
    /// puts the selected paragraphs on that level, and (extended) one per level for its
    /// continuation style. Laid out in a row, or in a column when docked left or right.
    /// </summary>
    public partial class NumberingTaskpane : UserControl
    {
        private ParagraphNumberingScheme scheme;

        public bool Large { get; }

        public bool ShowExtendedButtons
        {
            get => ContinuationButtons.Visibility == Visibility.Visible;
            set => ContinuationButtons.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
        }

        public NumberingTaskpane(bool large)
        {
            InitializeComponent();
            Large = large;
        }

        public void SetSelectedParagraphNumberingScheme(ParagraphNumberingScheme paragraphNumberingScheme)
        {
            scheme = paragraphNumberingScheme;
            // DisplayName falls back to Name. A null scheme shows an empty name and builds no
            // buttons.
            SchemeName.Text = scheme?.DisplayName ?? scheme?.Name ?? string.Empty;
            LevelButtons.Children.Clear();
            ContinuationButtons.Children.Clear();
            int levels = scheme?.ParagraphNumberingLevels.Count ?? 0;
            for (int level = 1; level <= levels; level++)
            {
                LevelButtons.Children.Add(LevelButton(level.ToString(), level, false));
                // Continuation buttons are always built; ShowExtendedButtons only shows or hides
                // their panel.
                ContinuationButtons.Children.Add(LevelButton("C" + level, level, true));
            }
        }

        private Button LevelButton(string text, int level, bool continuation)
        {
            // Large is fixed at construction: 36 pixels square when large, 24 otherwise.
            double size = Large ? 36 : 24;
            var button = new Button { Content = text, MinWidth = size, Height = size, Margin = new Thickness(1) };
            // The level comes in as a parameter, so each button keeps its own number rather than
            // the loop's last value. scheme is read when the button is clicked.
            button.Click += (s, e) => ListTemplateUtil.ChangeListLevelInSelection(level, continuation, scheme.Name);
            return button;
        }

        public void ArrangeHorizontally()
        {
            // All three panels share one orientation.
            MainStackPanel.Orientation = LevelButtons.Orientation = ContinuationButtons.Orientation = Orientation.Horizontal;
        }

        public void ArrangeVertically()
        {
            MainStackPanel.Orientation = LevelButtons.Orientation = ContinuationButtons.Orientation = Orientation.Vertical;
        }

        public void SetStackPanelAlignment(HorizontalAlignment alignment)
        {
            MainStackPanel.HorizontalAlignment = alignment;
        }
    }
}
