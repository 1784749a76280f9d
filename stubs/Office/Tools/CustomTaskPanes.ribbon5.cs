// Stands in for the add-in runtime's task-pane docking (Microsoft.Office.Tools.CustomTaskPane): where a pane is docked
// and its height; moving it raises DockPositionChanged.
using System;
using Microsoft.Office.Core;

namespace Microsoft.Office.Tools
{
    public partial class CustomTaskPane
    {
        private MsoCTPDockPosition dockPosition = MsoCTPDockPosition.msoCTPDockPositionRight;

        public event EventHandler DockPositionChanged;

        public MsoCTPDockPosition DockPosition
        {
            get => dockPosition;
            set
            {
                if (dockPosition == value) return;
                dockPosition = value;
                DockPositionChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public int Height { get; set; }
    }
}
