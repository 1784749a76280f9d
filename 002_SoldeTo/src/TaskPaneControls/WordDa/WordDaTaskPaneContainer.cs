using System.Windows.Forms;
using System.Windows.Forms.Integration;

namespace SoldeTo.TaskPaneControls.WordDa
{
    /// <summary>
    /// The Windows Forms control a task pane shows: it fills itself with MainElementHost, whose
    /// Child is the WPF pane.
    /// </summary>
    public class WordDaTaskPaneContainer : UserControl
    {
        public ElementHost MainElementHost { get; }

        public WordDaTaskPaneContainer()
        {
            MainElementHost = new ElementHost { Dock = DockStyle.Fill };
            Controls.Add(MainElementHost);
        }
    }
}
