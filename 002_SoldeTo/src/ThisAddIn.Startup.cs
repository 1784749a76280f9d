using System;
using System.Collections.Generic;
using System.Drawing;
using System.Security.Principal;
using LordeTro.RemoteConnector;
using LordeTro.RemoteConnectorV2;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Tools;
using SoldeTo.Common;
using SoldeTo.Util;

namespace SoldeTo
{
    /// <summary>
    /// The add-in's start and end: the ribbon, the task panes, the remoting connectors the
    /// document-management plug-ins hook into, and the Word events that redraw the ribbon.
    /// </summary>
    public partial class ThisAddIn
    {
        public Ribbon Ribbon { get; private set; }

        public CustomTaskPaneCollection CustomTaskPanes { get; private set; }

        public IWordLXRemoteConnector Connector { get; private set; }

        public ILordeTroRemoteConnectorV2 ConnectorV2 { get; private set; }

        /// <summary>Full names of the open documents that came from the document-management system.</summary>
        public static HashSet<string> DMSDocumentsFullNames { get; } = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>The firm's document-management system ("DocumentManagementSystem" setting, General), read at start-up.</summary>
        public static DocumentManagementSystem UsedDMS { get; set; }

        /// <summary>Set while the firm's MultiPrint settings are being saved, so they do not overwrite the user's.</summary>
        public static bool DoNotOverWriteMPSettings { get; set; }

        public IMultiPrintSettings MPSettings { get; set; }

        public string currentSelectedListTemplateName;

        public bool UnwantedUnfocus;

        public bool ControlPressed;

        public event EventHandler Startup;

        public event EventHandler Shutdown;

        /// <summary>
        /// What the add-in runtime does when Word loads the add-in: hands it Word's application,
        /// asks for the ribbon and the automation object of its COM add-in, then raises start-up.
        /// </summary>
        public static ThisAddIn Load(Microsoft.Office.Interop.Word.Application application)
        {
            var addIn = new ThisAddIn { Application = application };
            Instance = addIn;
            addIn.CustomTaskPanes = new CustomTaskPaneCollection(() => application.ActiveWindow);
            addIn.CreateRibbonExtensibilityObject();
            foreach (Microsoft.Office.Core.COMAddIn comAddIn in application.COMAddIns)
            {
                if (string.Equals(comAddIn.ProgId, "SoldeTo", StringComparison.OrdinalIgnoreCase))
                {
                    comAddIn.Object = addIn.RequestComAddInAutomationService();
                }
            }
            addIn.InternalStartup();
            addIn.Startup?.Invoke(addIn, EventArgs.Empty);
            return addIn;
        }

        /// <summary>What the runtime does when Word unloads the add-in.</summary>
        public void Unload()
        {
            Shutdown?.Invoke(this, EventArgs.Empty);
        }

        protected Microsoft.Office.Core.IRibbonExtensibility CreateRibbonExtensibilityObject()
        {
            return Ribbon = new Ribbon();
        }

        /// <summary>What macros and other add-ins reach through COMAddIns.Item("SoldeTo").Object.</summary>
        protected object RequestComAddInAutomationService()
        {
            return new ComVisibleObject.ComVisibleObject();
        }

        private void InternalStartup()
        {
            Startup += ThisAddIn_Startup;
            Shutdown += ThisAddIn_Shutdown;
        }

        private void ThisAddIn_Startup(object sender, EventArgs e)
        {
            Connector = WordLXRemoteConnector.CreateInstance();
            ConnectorV2 = LordeTroRemoteConnectorV2.CreateInstance();
            UsedDMS = (DocumentManagementSystem)SettingsManager.GetSettingAsInt("DocumentManagementSystem", "General");
            Application.NewDocument += Application_NewDocument;
            Application.WindowActivate += Application_WindowActivate;
            Application.WindowSelectionChange += Application_WindowSelectionChange;
            RecordCurrentUserForUpdater();
            startupCompleted = true;
            Ribbon.Invalidate();
        }

        /// <summary>
        /// Records the signed-in user's SID in the updater's State.json, so the updater, running as SYSTEM,
        /// reads that user's AutoUpdate value. A fault is logged and the start goes on.
        /// </summary>
        private void RecordCurrentUserForUpdater()
        {
            try
            {
                var state = UpdaterState.ReadState();
                state.CurrentUserSID = WindowsIdentity.GetCurrent().User.Value;
                state.SaveState();
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }

        private void ThisAddIn_Shutdown(object sender, EventArgs e)
        {
            startupCompleted = false;
            Application.NewDocument -= Application_NewDocument;
            Application.WindowActivate -= Application_WindowActivate;
            Application.WindowSelectionChange -= Application_WindowSelectionChange;
            foreach (CustomTaskPane pane in new List<CustomTaskPane>(CustomTaskPanes))
            {
                CustomTaskPanes.Remove(pane);
            }
        }

        // The ribbon's enabled states and labels follow the active document and the selection.
        private void Application_NewDocument(Document doc) => Ribbon.Invalidate();

        private void Application_WindowActivate(Document doc, Window wn) => Ribbon.Invalidate();

        private void Application_WindowSelectionChange(Selection sel) => Ribbon.Invalidate();

        /// <summary>
        /// True when the "LogFunctions" setting (General, comma-separated) names the function,
        /// e.g. "ScreenUpdating" or "DocID"; those log lines are written only then.
        /// </summary>
        public bool IsFunctionForLogging(string function)
        {
            string functions = SettingsManager.GetSetting("LogFunctions", "General");
            if (string.IsNullOrWhiteSpace(functions))
            {
                return false;
            }
            foreach (string name in functions.Split(','))
            {
                if (string.Equals(name.Trim(), function, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>The screen's scaling against 96 dpi (1.25 at 120 dpi).</summary>
        public static float GetWindowsScaling()
        {
            using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
            {
                return graphics.DpiX / 96f;
            }
        }
    }
}
