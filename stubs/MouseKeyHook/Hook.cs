// Stands in for MouseKeyHook (Gma.System.MouseKeyHook): application-wide mouse events. Instead of a Windows hook it
// filters the mouse-button-up messages that pass through this thread's Windows Forms message loop.
using System;
using System.Windows.Forms;

namespace Gma.System.MouseKeyHook
{
    public interface IKeyboardMouseEvents : IDisposable
    {
        event MouseEventHandler MouseUp;
    }

    public static class Hook
    {
        public static IKeyboardMouseEvents AppEvents() => new AppMouseEvents();

        private sealed class AppMouseEvents : IKeyboardMouseEvents, IMessageFilter
        {
            private const int WM_LBUTTONUP = 0x0202, WM_RBUTTONUP = 0x0205, WM_MBUTTONUP = 0x0208;

            public event MouseEventHandler MouseUp;

            public AppMouseEvents() { Application.AddMessageFilter(this); }

            public bool PreFilterMessage(ref Message m)
            {
                MouseButtons button;
                switch (m.Msg)
                {
                    case WM_LBUTTONUP: button = MouseButtons.Left; break;
                    case WM_RBUTTONUP: button = MouseButtons.Right; break;
                    case WM_MBUTTONUP: button = MouseButtons.Middle; break;
                    default: return false;
                }
                long point = m.LParam.ToInt64();
                // X and Y are read from the message's lParam, so they are relative to the window
                // that received it. The library's hook reports screen coordinates and counts the
                // clicks; here the click count is always 1.
                MouseUp?.Invoke(this, new MouseEventArgs(button, 1, (short)(point & 0xFFFF), (short)((point >> 16) & 0xFFFF), 0));
                return false;
            }

            public void Dispose() { Application.RemoveMessageFilter(this); }
        }
    }
}
