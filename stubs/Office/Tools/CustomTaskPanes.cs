// Stands in for the add-in runtime's task panes (Microsoft.Office.Tools): a pane holds a WinForms control
// beside one Word window; the collection is the add-in's list of panes. A pane is docked (moving it
// raises DockPositionChanged) and has a height.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Office.Core;

namespace Microsoft.Office.Tools
{
    public class CustomTaskPane : IDisposable
    {
        internal CustomTaskPane(UserControl control, string title, object window)
        {
            Control = control;
            Title = title;
            Window = window;
        }

        public UserControl Control { get; }
        public string Title { get; }
        public object Window { get; }
        public bool Visible { get; set; }
        public int Width { get; set; }
        public void Dispose() => Control.Dispose();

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

    public class CustomTaskPaneCollection : IEnumerable<CustomTaskPane>
    {
        private readonly List<CustomTaskPane> panes = new List<CustomTaskPane>();
        private readonly Func<object> activeWindow;

        /// <param name="activeWindow">The host's active window, where a pane added without a window goes.</param>
        public CustomTaskPaneCollection(Func<object> activeWindow) { this.activeWindow = activeWindow; }

        public int Count => panes.Count;
        public CustomTaskPane Add(UserControl control, string title) => Add(control, title, activeWindow());
        public CustomTaskPane Add(UserControl control, string title, object window)
        {
            var pane = new CustomTaskPane(control, title, window);
            panes.Add(pane);
            return pane;
        }
        public bool Remove(CustomTaskPane customTaskPane)
        {
            customTaskPane.Dispose();
            return panes.Remove(customTaskPane);
        }
        public IEnumerator<CustomTaskPane> GetEnumerator() => panes.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
