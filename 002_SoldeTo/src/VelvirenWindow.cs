using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Timers;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;
using SoldeTo.Util;

namespace SoldeTo
{
    public class VelvirenWindow : Window
    {
        /// <summary>
        /// Starts true, so a window opened with Show never starts the refocus timer; only
        /// ShowDialog clears it.
        /// </summary>
        public bool WindowBlockingDisabled { get; set; } = true;
        public bool FocusOwnerOnClosing { get; set; } = true;

        private const int INTERVAL = 50;
        /// <summary>
        /// With INTERVAL at 50 ms, 216000 ticks make 10,800,000 ms, so polling ends after about
        /// three hours.
        /// </summary>
        private const int TRY_COUNT = 216000;

        //WS_MINIMIZEBOX is used to disable minimize button (I could not find a way only remove maximize button, can't have both)
        private const int GWL_STYLE = -16,   
                          WS_MAXIMIZEBOX = 0x1_0000, //maximize button
                          WS_MINIMIZEBOX = 0x2_0000; //minimize button

        private int tries;
        private Timer timer;
        private Dispatcher dispatcher;
        /// <summary>
        /// Set only when no parent is passed and a Word window handle is found; while it stays
        /// zero, OnDeactivated starts no timer.
        /// </summary>
        private IntPtr windowOwner = IntPtr.Zero;

        [System.Runtime.InteropServices.DllImport("user32", EntryPoint = "SetActiveWindow")]
        public static extern IntPtr SetActiveWindow(IntPtr hwnd);

        [System.Runtime.InteropServices.DllImport("user32", EntryPoint = "SetForegroundWindow")]
        public static extern bool SetForegroundWindow(IntPtr hwnd);

        [System.Runtime.InteropServices.DllImport("user32", EntryPoint = "GetForegroundWindow")]
        public static extern IntPtr GetForegroundWindow();

        //get
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern int GetWindowLong(IntPtr hwnd, int index);

        //set
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hwnd, int index, int value);

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern uint GetWindowThreadProcessId(IntPtr hWnd, IntPtr ProcessId);

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern IntPtr GetKeyboardLayout(uint idThread);

        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto, ExactSpelling = true)]
        public static extern short GetKeyState(int keyCode);

        internal void HideMinimizeButtons()
        {
            //removes minimize and maximize buttons from the title bar
            var hWnd = new WindowInteropHelper(this).Handle;
            var currentStyle = GetWindowLong(hWnd, GWL_STYLE);

            // The minimize box is always removed; the maximize box only when KeepMaximizebuttons
            // is false.
            int value = currentStyle & ~WS_MINIMIZEBOX;
            if (!KeepMaximizebuttons) value = value & ~WS_MAXIMIZEBOX;
            SetWindowLong(hWnd, GWL_STYLE, value);
        }

        public bool KeepMaximizebuttons { get; set; }

        //for windows which are used as modal dialogs (is closed with DialogResult = X)
        public static List<VelvirenWindow> OpenedDialogs { get; set; } = new List<VelvirenWindow>();

        public new bool? ShowDialog()
        {
            return ShowDialog(null);
        }

        public new bool? ShowDialog(Window parent)
        {
            SetOwner(parent);

            //new instance created, disable blocking from previous instance
            WindowBlockingDisabled = false;

            // Removed again in OnClosing.
            OpenedDialogs.Add(this);
            return base.ShowDialog();
        }

        public new void Show()
        {
            Show(null);
        }

        public new void Show(Window parent)
        {
            SetOwner(parent);
            base.Show();
        }

        private void SetOwner(Window parent)
        {
            if (parent != null)
            {
                //Use passed Window object. When called with ShowDialog() I had problems with not being able to
                //focus certain child windows later so I thought it is better to pass parent window manually from calling code
                Owner = parent;
            }
            else if (ThisAddIn.Instance.Build.StartsWith("14"))       //MS Word 2010
            {
                WindowInteropHelper helper = new WindowInteropHelper(this)
                {
                    Owner = Process.GetCurrentProcess().MainWindowHandle
                };
                // Kept so that OnDeactivated can watch for focus moving to Word.
                windowOwner = Process.GetCurrentProcess().MainWindowHandle; //apparently this is the only way when we Show the WPF window normally (without ShowDialog())
            }
            else                                                    //other versions
            {
                try
                {
                    var hwnd = new IntPtr(ThisAddIn.Instance.Application.ActiveWindow.Hwnd);

                    var helper = new WindowInteropHelper(this)
                    {
                        Owner = hwnd
                    };
                    windowOwner = hwnd;
                }
                catch //if there is no ActiveWindow, just use current process window (any Word window)
                {
                    // Here windowOwner stays zero, so refocusing is off for this window.
                    WindowInteropHelper helper = new WindowInteropHelper(this)
                    {
                        Owner = Process.GetCurrentProcess().MainWindowHandle
                    };
                }
            }

            // Owned dialogs should not show as separate taskbar entries.
            ShowInTaskbar = false;
        }

        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);

            // The window style can only be changed once a native handle exists, which is first the
            // case at SourceInitialized.
            SourceInitialized += (sender, args) =>
            {
                HideMinimizeButtons();
            };
        }
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Set before anything else so that a timer tick during closing stops instead of
            // pulling focus back.
            WindowBlockingDisabled = true;
            OpenedDialogs.Remove(this);
            base.OnClosing(e);
            //return focus to Word when this window is closed (because otherwise focus just jumps to another random program window)
            if (FocusOwnerOnClosing)
            {
                try
                {
                    var interop = new System.Windows.Interop.WindowInteropHelper(this);
                    // Owner is the handle set in SetOwner; it is zero when a WPF parent was passed
                    // instead.
                    SetForegroundWindow(interop.Owner);
                    Utils.ActivateApplication();
                }
                catch { }
            }
        }

        protected override void OnDeactivated(System.EventArgs e)
        {
            base.OnDeactivated(e);
            //if window still exists
            if (Visibility == Visibility.Visible && windowOwner != IntPtr.Zero && !WindowBlockingDisabled)
            {
                // Reuses a running timer so that repeated deactivations never stack up Elapsed
                // handlers.
                if (timer == null)
                {
                    timer = new Timer();
                    // Captured here on the UI thread so that the timer callback can marshal back
                    // to it.
                    dispatcher = Dispatcher.CurrentDispatcher;
                    timer.Elapsed += Timer_Tick;
                    timer.Interval = INTERVAL;
                    timer.Start();
                }
                // Each deactivation restarts the count, so the three-hour limit runs from the
                // latest focus loss.
                tries = 0;
            }
        }
        private void Timer_Tick(object sender, System.EventArgs e)
        {
            tries++;
            if (tries > TRY_COUNT) { StopTimer(); }

            //if window still exists
            if (!WindowBlockingDisabled && (dispatcher?.Invoke(() => Visibility == Visibility.Visible) ?? false))
            {
                List<IntPtr> windows = new List<IntPtr>();
                try
                {
                    if (ThisAddIn.Instance.Application.Windows.Count > 0)
                    {
                        // A window whose handle cannot be read is skipped, so one failing window
                        // does not hide the others.
                        foreach (Microsoft.Office.Interop.Word.Window window in ThisAddIn.Instance.Application.Windows)
                        {
                            //MS WORD window
                            try { windows.Add(new IntPtr(window.Hwnd)); }
                            catch { }
                        }
                    }
                    IntPtr currentForegroundWindow = GetForegroundWindow();

                    // Only a Word document window that is not the owner counts as stealing focus;
                    // other programs in front are left alone.
                    if (currentForegroundWindow != IntPtr.Zero && windows.Contains(currentForegroundWindow) && currentForegroundWindow != windowOwner)
                    {
                        // The owner is brought forward first, then the dialog is activated on its
                        // own dispatcher, since Activate must run on the UI thread and this
                        // handler runs on a timer thread.
                        SetActiveWindow(windowOwner);
                        SetForegroundWindow(windowOwner);
                        dispatcher?.Invoke(() =>
                        {
                            Activate();
                        });
                        // One correction per deactivation; a later deactivation starts a new
                        // timer.
                        StopTimer();
                    }
                }
                catch (System.Exception) { }
            }
            else
            {
                //window is closed or we are closing it right now (disabled)
                StopTimer();
            }
        }
        /// <summary>
        /// Detaching the handler and dropping the reference lets OnDeactivated create a fresh timer
        /// next time.
        /// </summary>
        private void StopTimer()
        {
            if (timer != null)
            {
                timer.Elapsed -= Timer_Tick;
                timer.Stop();
                timer = null;
            }
        }
    }
}
