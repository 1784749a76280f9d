/*
 * Shows and hides the paragraph numbering toolbar, either as an Office custom task pane or as a
 * separate WPF window, chosen by a setting that is read once. ToggleVisibility takes one of the
 * two paths: it creates or reuses the pane or window, sizes it for the target dock position scaled
 * by the Windows display scaling, and syncs schemes the first time it shows for each document.
 * When the user drags the pane, the dock-change handler rearranges its content and stores the new
 * position, then waits for the next global mouse release to set the size again. The window path
 * has its own methods to hide, restore, reposition and re-own the window, each returning focus to
 * Word after a delay. All of this state lives in the single static Instance.
 */
using Gma.System.MouseKeyHook;
using SoldeTo.Common.Language;
using SoldeTo.TaskPaneControls.ParagraphNumbering;
using SoldeTo.TaskPaneControls.WordDa;
using SoldeTo.Util;
using SoldeTo.Windows.ParagraphNumbering.Repositories;
using SoldeTo.Windows.ParagraphNumbering.Util;
using SoldeTo.Windows.ParagraphNumbering.Toolbars;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Tools;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Interop;
using Window = Microsoft.Office.Interop.Word.Window;
using HorizontalAlignment = System.Windows.HorizontalAlignment;
using System.Windows.Media;
using SoldeTo.Common;

namespace SoldeTo.Windows.ParagraphNumbering
{
    class ParagraphNumberingToolbarManager
    {
        #region Fields

        /// <summary>
        /// Ids of documents whose list templates have already been synced in this process. The list
        /// is shared by every caller, and the Contains check keeps each id in it once.
        /// </summary>
        private static List<int> DocumentsFirstOpened = new List<int>();

        private ParagraphNumberingToolbarWindow toolbarWindow; // Is null when toolbar isn't used
        /// <summary>
        /// Starts true so that the first ToggleVisibility on the window path builds a new window.
        /// OnWindowClosed sets it back to true.
        /// </summary>
        private bool windowIsClosed = true;
        /// <summary>
        /// True once Show() has been called on the current window. Later shows only change
        /// Visibility, and RestoreWindowIfNecessary only restores windows with this flag set.
        /// </summary>
        public bool windowIsShown = false;
        /// <summary>
        /// Set by EnsureWindowIsHidden. The restore methods clear it when they make the window
        /// visible again, so each hide is restored at most once.
        /// </summary>
        private bool explicitlyHidWindow = false;
        /// <summary>
        /// Created in the constructor, so it exists before any dock change can fire. Dock changes
        /// attach to its MouseUp, and Usubscribe disposes it.
        /// </summary>
        private IKeyboardMouseEvents m_GlobalHook;

        // Uses a Taskpane instead of a window
        public static bool? usesTaskpane;
        /// <summary>
        /// Holds the result of the latest TaskpanePosition read. The getter overwrites it on every
        /// read.
        /// </summary>
        public static MsoCTPDockPosition taskpanePosition;
        /// <summary>
        /// Dock position from the latest drag in this session. When positions are remembered, it
        /// takes precedence over the stored setting.
        /// </summary>
        public static MsoCTPDockPosition? lastPositon;
        /// <summary>
        /// Built when the class is initialised, and its constructor subscribes the global hook.
        /// </summary>
        public static ParagraphNumberingToolbarManager Instance { get; } = new ParagraphNumberingToolbarManager();

        /// <summary>
        /// Sizes at 100% display scaling. The helpers below multiply them by the scaling and
        /// truncate the result, for example 846 × 1.5 = 1269 for a large floating pane.
        /// </summary>
        public const int FLOATING_WIDTH_LARGE = 846;
        public const int FLOATING_HEIGHT_LARGE = 91;
        public const int TOP_BOTTOM_HEIGHT_LARGE = 83;
        public const int VERTICAL_WIDTH_LARGE = 140;


        public const int FLOATING_WIDTH_SMALL = 526;
        public const int FLOATING_HEIGHT_SMALL = 75;
        public const int TOP_BOTTOM_HEIGHT_SMALL = 67;
        public const int VERTICAL_WIDTH_SMALL = 120;

        /// <summary>
        /// Each of the four size helpers picks the large or the small constant and applies the same
        /// scaling. For example, a small floating height of 75 at 1.25 scaling gives 93.75, which
        /// truncates to 93.
        /// </summary>
        private int FloatingWidth(bool large)
        {
            if (large)
                return (int)(FLOATING_WIDTH_LARGE * ThisAddIn.GetWindowsScaling());
            return (int)(FLOATING_WIDTH_SMALL * ThisAddIn.GetWindowsScaling());
        }

        private int FloatingHeight(bool large)
        {
            if (large)
                return (int)(FLOATING_HEIGHT_LARGE * ThisAddIn.GetWindowsScaling());
            return (int)(FLOATING_HEIGHT_SMALL * ThisAddIn.GetWindowsScaling());
        }

        private int TopBottomHeight(bool large)
        {
            if (large)
                return (int)(TOP_BOTTOM_HEIGHT_LARGE * ThisAddIn.GetWindowsScaling());
            return (int)(TOP_BOTTOM_HEIGHT_SMALL * ThisAddIn.GetWindowsScaling());
        }

        private int VerticalWidth(bool large)
        {
            if (large)
                return (int)(VERTICAL_WIDTH_LARGE * ThisAddIn.GetWindowsScaling());
            return (int)(VERTICAL_WIDTH_SMALL * ThisAddIn.GetWindowsScaling());
        }

        /// <summary>
        /// A ToolbarVersion value of 2, which is also the default, selects the task pane. The
        /// answer is cached in usesTaskpane for the life of the process, so later changes to the
        /// setting have no effect while the field stays set.
        /// </summary>
        public static bool UsesTaskpane
        {
            get
            {
                if (usesTaskpane == null)
                {
                    usesTaskpane = SettingsManager.GetSettingAsInt("ToolbarVersion", "Numbering", 2) == 2;
                }
                return (bool)usesTaskpane;
            }
        }

        /// <summary>
        /// Computed again on every read. When remembering is off, it comes from
        /// DefaultToolbarPosition with a fallback of 4. When remembering is on, it uses the session
        /// value, or else the stored LastToolbarDockPosition. ToggleVisibility reads it several
        /// times.
        /// </summary>
        public static MsoCTPDockPosition TaskpanePosition
        {
            get
            {
                if (!ParagraphNumberingSettingRepository.Instance.RememberToolbarPosition)
                {
                    taskpanePosition = (MsoCTPDockPosition)SettingsManager.GetSettingAsInt("DefaultToolbarPosition", "Numbering", 4);
                }
                else
                {
                    taskpanePosition = (MsoCTPDockPosition)((int?)lastPositon ?? ParagraphNumberingSettingRepository.Instance.LastToolbarDockPosition);
                }
                return taskpanePosition;
            }
        }


        #endregion

        #region Constructor/Destructor

        private ParagraphNumberingToolbarManager()
        {
            this.Subscribe();            
        }

        #endregion

        #region Events

        public void Subscribe()
        {
            m_GlobalHook = Hook.AppEvents();
        }

        public void Usubscribe()
        {
            m_GlobalHook.Dispose();
        }

        #endregion

        #region Public API

        /// <summary>
        /// On both paths a visible toolbar is hidden, unless alwaysShow is set, in which case
        /// nothing changes. A hidden or missing toolbar is created if needed and then shown.
        /// onlyVisibility is checked only on the window path, where it skips the scheme refresh.
        /// </summary>
        public void ToggleVisibility(bool onlyVisibility = false, bool alwaysShow = false)
        {
            if (UsesTaskpane)
            {
                // Runs before UseLargeToolbarButtons is read, so the large flag is read after any
                // restore this call performs.
                ParagraphNumberingSettingRepository.Instance.RestoreIfNeverRestored();
                bool large = ParagraphNumberingSettingRepository.Instance.UseLargeToolbarButtons;

                // Left and right docking share a vertical layout; every other position takes
                // the branch below.
                if (TaskpanePosition == MsoCTPDockPosition.msoCTPDockPositionLeft || TaskpanePosition == MsoCTPDockPosition.msoCTPDockPositionRight)
                {
                    CustomTaskPane taskpane = null;
                    var existingTaskpane = CustomTaskPaneUtil.GetExistingTaskpane(typeof(NumberingTaskpane));
                    // Hiding leaves taskpane null, so the sizing block below is skipped for a pane
                    // that was visible.
                    if (existingTaskpane != null && existingTaskpane.Visible == true)
                    {
                        if (!alwaysShow)
                            existingTaskpane.Visible = false;
                    }
                    else if (existingTaskpane != null)
                    {
                        taskpane = existingTaskpane;
                        // A reused pane keeps its own Large flag instead of the current setting.
                        // The flag falls back to false when the pane's content is not a
                        // NumberingTaskpane.
                        large = ((taskpane.Control as WordDaTaskPaneContainer)?.MainElementHost?.Child as NumberingTaskpane)?.Large ?? false;
                    }
                    else
                    {
                        // New panes docked left or right are arranged vertically before they are
                        // hosted.
                        var taskpaneControl = new NumberingTaskpane(large);
                        taskpaneControl.ArrangeVertically();
                        taskpane = CustomTaskPaneUtil.CreateCustomTaskPane(LanguageManager.GetTranslation(312, "Paragraph Numbering"), taskpaneControl);
                    }

                    if (taskpane != null)
                    {
                        // The pane first passes through the floating position at floating size,
                        // then docks at the target position, where only the width is set for the
                        // vertical layout.
                        taskpane.DockPosition = MsoCTPDockPosition.msoCTPDockPositionFloating;
                        taskpane.Width = FloatingWidth(large);
                        taskpane.Height = FloatingHeight(large);

                        taskpane.DockPosition = TaskpanePosition;
                        taskpane.Width = VerticalWidth(large);
                        taskpane.Visible = true;
                        // Removing the handler before adding it keeps exactly one subscription on
                        // a reused pane.
                        taskpane.DockPositionChanged -= TopTaskpane_DockPositionChanged;
                        taskpane.DockPositionChanged += TopTaskpane_DockPositionChanged;

                        //refresh active document schemes if needed
                        RefreshActiveDocumentSchemesIfNeeded();
                    }
                }
                else
                {
                    CustomTaskPane taskpane = null;
                    // This branch handles floating, top and bottom positions. It reuses or creates
                    // the pane in the same way as the left/right branch, but without calling
                    // ArrangeVertically.
                    var existingTaskpane = CustomTaskPaneUtil.GetExistingTaskpane(typeof(NumberingTaskpane));
                    if (existingTaskpane != null && existingTaskpane.Visible == true)
                    {
                        if (!alwaysShow)
                            existingTaskpane.Visible = false;
                    }
                    else if (existingTaskpane != null)
                    {
                        taskpane = existingTaskpane;
                        large = ((taskpane.Control as WordDaTaskPaneContainer)?.MainElementHost?.Child as NumberingTaskpane)?.Large ?? false;
                    }
                    else
                    {
                        taskpane = CustomTaskPaneUtil.CreateCustomTaskPane(LanguageManager.GetTranslation(312, "Paragraph Numbering"), new NumberingTaskpane(large));
                    }

                    if (taskpane != null)
                    {
                        // The floating step is skipped when the target itself is floating, because
                        // the else branch below sets the floating size anyway.
                        if (TaskpanePosition != MsoCTPDockPosition.msoCTPDockPositionFloating)
                        {
                            taskpane.DockPosition = MsoCTPDockPosition.msoCTPDockPositionFloating;
                            taskpane.Width = FloatingWidth(large);
                            taskpane.Height = FloatingHeight(large);
                        }

                        taskpane.DockPosition = TaskpanePosition;

                        // Top and bottom docking centre the buttons and set only the height.
                        // Floating sets both the width and the height.
                        if (TaskpanePosition == MsoCTPDockPosition.msoCTPDockPositionTop || TaskpanePosition == MsoCTPDockPosition.msoCTPDockPositionBottom)
                        {
                            ((taskpane.Control as WordDaTaskPaneContainer)?.MainElementHost?.Child as NumberingTaskpane)?.SetStackPanelAlignment(HorizontalAlignment.Center);
                            taskpane.Height = TopBottomHeight(large);
                        }
                        else
                        {
                            taskpane.Width = FloatingWidth(large);
                            taskpane.Height = FloatingHeight(large);
                        }

                        taskpane.DockPositionChanged -= TopTaskpane_DockPositionChanged;
                        taskpane.DockPositionChanged += TopTaskpane_DockPositionChanged;

                        taskpane.Visible = true;

                        //refresh active document schemes if needed
                        RefreshActiveDocumentSchemesIfNeeded();
                    }
                }
            }
            else
            {
                // A fresh window starts hidden, with both flags reset. Its Closed handler marks it
                // closed, so the next toggle builds another window.
                if (toolbarWindow == null || windowIsClosed == true)
                {
                    toolbarWindow = new ParagraphNumberingToolbarWindow() { Visibility = System.Windows.Visibility.Hidden };
                    windowIsClosed = false;
                    windowIsShown = false;
                    toolbarWindow.Closed += OnWindowClosed;
                }

                if (toolbarWindow.Visibility == Visibility.Visible)
                {
                    if (!alwaysShow)
                    {
                        toolbarWindow.Visibility = Visibility.Hidden;
                        windowIsShown = false;
                    }
                }
                else
                {
                    // The handler detaches itself when it runs, so the delayed focus returns run
                    // once per subscription.
                    toolbarWindow.Loaded += ToolbarWindow_Loaded;


                    toolbarWindow.Visibility = Visibility.Visible;
                    // Show() is called only once per window. Later toggles only flip Visibility.
                    if (!windowIsShown)
                    {
                        windowIsShown = true;
                        toolbarWindow.Show();
                    }

                    // Hands focus back to Word's active window and application immediately.
                    // ToolbarWindow_Loaded repeats this after delays.
                    Globals.ThisAddIn.Application.ActiveWindow.SetFocus();
                    Globals.ThisAddIn.Application.Activate();

                    if (!onlyVisibility)
                    {
                        //refresh active document schemes if needed
                        RefreshActiveDocumentSchemesIfNeeded();
                    }
                }
            }
        }

        /// <summary>
        /// Forwards the scheme only to a toolbar that is currently visible. A hidden pane or window
        /// is not updated by this call.
        /// </summary>
        public void SetSelectedParagraphNumberingScheme(ParagraphNumberingScheme SelectedParagraphNumberingScheme)
        {
            if (UsesTaskpane)
            {
                var existingTaskpane = CustomTaskPaneUtil.GetExistingTaskpane(typeof(NumberingTaskpane));
                if (existingTaskpane != null && existingTaskpane.Visible == true)
                {
                    ((existingTaskpane.Control as WordDaTaskPaneContainer)?.MainElementHost?.Child as NumberingTaskpane).SetSelectedParagraphNumberingScheme(SelectedParagraphNumberingScheme);
                }
            }
            else
            {
                if (toolbarWindow != null)
                {
                    if (toolbarWindow.Visibility == Visibility.Visible)
                    {
                        toolbarWindow.SetSelectedParagraphNumberingScheme(SelectedParagraphNumberingScheme);
                    }
                }
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Checks if active document's schemes have been extracted and refreshes them if not
        /// </summary>
        private void RefreshActiveDocumentSchemesIfNeeded()
        {
            // The id comes from the active document's full name, so this needs an open active
            // document.
            int documentId = DocumentManager.GetId(ThisAddIn.Instance.Application.ActiveDocument.FullName);
            if (!DocumentsFirstOpened.Contains(documentId))
            {
                // Sync runs at most once per document id per process. Later shows of the same
                // document skip it.
                ParagraphNumberingSchemeManager.Instance.SyncWithListTemplatesFromDocument(true);
                DocumentsFirstOpened.Add(documentId);
            }
        }

        /// <summary>
        /// The pane from the latest dock change, kept for the mouse-up handler that sizes it.
        /// </summary>
        CustomTaskPane savedTaskpane;

        /// <summary>
        /// Rearranges the content for the new position: floating gives a left-aligned horizontal
        /// layout, left or right gives a stretched vertical layout, and top or bottom gives a
        /// centred horizontal layout. It then records the position in memory and in stored
        /// settings. An exception anywhere ends the handler without storing the position.
        /// </summary>
        private void TopTaskpane_DockPositionChanged(object sender, EventArgs e)
        {
            try
            {
                var pane = sender as CustomTaskPane;
                // Attached on every dock change. Each run of the handler removes one subscription.
                m_GlobalHook.MouseUp += M_GlobalHook_MouseUp;
                savedTaskpane = pane;

                switch (pane.DockPosition)
                {
                    case MsoCTPDockPosition.msoCTPDockPositionFloating:
                        if ((pane.Control as WordDaTaskPaneContainer)?.MainElementHost?.Child is NumberingTaskpane)
                        {
                            (pane.Control as WordDaTaskPaneContainer)?.MainElementHost?.Child.As<NumberingTaskpane>().SetStackPanelAlignment(HorizontalAlignment.Left);
                            (pane.Control as WordDaTaskPaneContainer)?.MainElementHost?.Child.As<NumberingTaskpane>().ArrangeHorizontally();
                        }
                        break;

                    case MsoCTPDockPosition.msoCTPDockPositionLeft:
                    case MsoCTPDockPosition.msoCTPDockPositionRight:
                        if ((pane.Control as WordDaTaskPaneContainer)?.MainElementHost?.Child is NumberingTaskpane)
                        {
                            (pane.Control as WordDaTaskPaneContainer)?.MainElementHost?.Child.As<NumberingTaskpane>().SetStackPanelAlignment(HorizontalAlignment.Stretch);
                            (pane.Control as WordDaTaskPaneContainer)?.MainElementHost?.Child.As<NumberingTaskpane>().ArrangeVertically();
                        }
                        break;

                    case MsoCTPDockPosition.msoCTPDockPositionTop:
                    case MsoCTPDockPosition.msoCTPDockPositionBottom:
                        if ((pane.Control as WordDaTaskPaneContainer)?.MainElementHost?.Child is NumberingTaskpane)
                        {
                            (pane.Control as WordDaTaskPaneContainer)?.MainElementHost?.Child.As<NumberingTaskpane>().SetStackPanelAlignment(HorizontalAlignment.Center);
                            (pane.Control as WordDaTaskPaneContainer)?.MainElementHost?.Child.As<NumberingTaskpane>().ArrangeHorizontally();
                        }
                        break;
                }

                // The in-memory value is what TaskpanePosition reads for the rest of the session.
                // The stored value persists it beyond the session.
                lastPositon = pane.DockPosition;
                ParagraphNumberingSettingRepository.Instance.LastToolbarDockPosition = (int)pane.DockPosition;
                ParagraphNumberingSettingRepository.Instance.Store();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Runs on the first mouse release after a dock change and unsubscribes itself first. It
        /// sets the size for the new position, then sets it again in a continuation 50 ms later. If
        /// savedTaskpane is null, the switch throws and the catch ends the call.
        /// </summary>
        private void M_GlobalHook_MouseUp(object sender, MouseEventArgs e)
        {
            m_GlobalHook.MouseUp -= M_GlobalHook_MouseUp;

            try
            {
                var large = ((savedTaskpane?.Control as WordDaTaskPaneContainer)?.MainElementHost?.Child as NumberingTaskpane)?.Large ?? false;
                switch (savedTaskpane.DockPosition)
                {
                    case MsoCTPDockPosition.msoCTPDockPositionFloating:
                        savedTaskpane.Width = FloatingWidth(large);
                        savedTaskpane.Height = FloatingHeight(large);
                        Task.Delay(50).ContinueWith(t =>
                        {
                            savedTaskpane.Width = FloatingWidth(large);
                            savedTaskpane.Height = FloatingHeight(large);
                        });
                        break;

                    case MsoCTPDockPosition.msoCTPDockPositionLeft:
                    case MsoCTPDockPosition.msoCTPDockPositionRight:
                        savedTaskpane.Width = VerticalWidth(large);

                        Task.Delay(50).ContinueWith(t =>
                        {
                            savedTaskpane.Width = VerticalWidth(large);
                        });
                        break;

                    case MsoCTPDockPosition.msoCTPDockPositionTop:
                    case MsoCTPDockPosition.msoCTPDockPositionBottom:
                        savedTaskpane.Height = TopBottomHeight(large);

                        Task.Delay(50).ContinueWith(t =>
                        {
                            savedTaskpane.Height = TopBottomHeight(large);
                        });
                        break;
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Returns focus to Word three times, at 100, 200 and 700 ms after the window loads. It
        /// then detaches itself.
        /// </summary>
        private void ToolbarWindow_Loaded(object sender, RoutedEventArgs e)
        {
            Task.Delay(100).ContinueWith(t =>
            {
                Globals.ThisAddIn.Application.ActiveWindow.SetFocus();
                Globals.ThisAddIn.Application.Activate();
            });

            Task.Delay(200).ContinueWith(t =>
            {
                Globals.ThisAddIn.Application.ActiveWindow.SetFocus();
                Globals.ThisAddIn.Application.Activate();
            });

            Task.Delay(700).ContinueWith(t =>
            {
                Globals.ThisAddIn.Application.ActiveWindow.SetFocus();
                Globals.ThisAddIn.Application.Activate();
            });

            toolbarWindow.Loaded -= ToolbarWindow_Loaded;
        }

        /// <summary>
        /// Does nothing when no window exists. It leaves windowIsShown unchanged so that
        /// RestoreWindowIfNecessary can tell the window should come back.
        /// </summary>
        public void EnsureWindowIsHidden()
        {
            if (toolbarWindow == null)
                return;
            explicitlyHidWindow = true;
            toolbarWindow.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Restores the window immediately only if it exists, was hidden by EnsureWindowIsHidden
        /// and had been shown. Its first activation replays the delayed focus sequence. Whatever
        /// the outcome, it schedules two more restore attempts.
        /// </summary>
        public void RestoreWindowIfNecessary()
        {
            if (toolbarWindow != null && explicitlyHidWindow && windowIsShown)
            {
                explicitlyHidWindow = false;

                toolbarWindow.Activated += ToolbarWindow_Activated;
                toolbarWindow.Visibility = Visibility.Visible;
            }

            //Because the toolbar sometimes hides without any known way to catch it
            //We trigger a restore of it

            var dispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;
            // The dispatcher is captured on the calling thread before the delays, so the later
            // attempts at 100 and 500 ms can set Visibility through it. Each attempt acts only if
            // the window was explicitly hidden again in the meantime.
            Task.Delay(100).ContinueWith(t =>
            {
                RestoreWindoDelayed(dispatcher);
            });

            Task.Delay(500).ContinueWith(t =>
            {
                RestoreWindoDelayed(dispatcher);
            });
        }

        /// <summary>
        /// Replays the Loaded focus sequence on the first activation after a restore, then detaches
        /// itself.
        /// </summary>
        private void ToolbarWindow_Activated(object sender, EventArgs e)
        {
            ToolbarWindow_Loaded(null, null);
            toolbarWindow.Activated -= ToolbarWindow_Activated;
        }

        /// <summary>
        /// Checks the same three conditions as the immediate restore, clears the flag, then sets
        /// Visibility synchronously on the captured dispatcher.
        /// </summary>
        private void RestoreWindoDelayed(System.Windows.Threading.Dispatcher dispatcher)
        {
            if (toolbarWindow != null && explicitlyHidWindow && windowIsShown)
            {
                explicitlyHidWindow = false;

                dispatcher.Invoke(() =>
                {
                    toolbarWindow.Visibility = Visibility.Visible;
                });
            }
        }

        public void UpdateExtendedButtonState(bool showExtendedButtons)
        {
            if (toolbarWindow == null)
                return;

            toolbarWindow.ShowExtendedButtons = showExtendedButtons;
        }

        /// <summary>
        /// Repositions the window relative to the given Word window. It does nothing when no window
        /// exists.
        /// </summary>
        public void OnWordWindowSizeChanged(Window wordWindow)
        {
            if (toolbarWindow == null)
                return;

            toolbarWindow.UpdatePosition(wordWindow);
        }

        /// <summary>
        /// The next ToggleVisibility then builds a new window and calls Show() again.
        /// </summary>
        private void OnWindowClosed(object sender, EventArgs e)
        {
            windowIsClosed = true;
            windowIsShown = false;
        }

        /// <summary>
        /// Makes the Word window, identified by its Hwnd, the Win32 owner of the toolbar window.
        /// Any error while setting the owner is ignored.
        /// </summary>
        public void SetToolbarOwner(Window window)
        {
            if (toolbarWindow != null)
            {
                try
                {
                    var wih = new WindowInteropHelper(toolbarWindow);
                    wih.Owner = new IntPtr(window.Hwnd);
                }
                catch
                { } // Fails after resize
            }
        }
        #endregion
    }
}
