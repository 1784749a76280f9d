/*
 * Chooses and runs a way to load and save data-fill answers as JSON, either natively or through a
 * document management integration inside Word. The factory reads a setting, records the calling
 * thread's dispatcher and returns one of four strategies. Each integration's save writes the
 * answers to a fixed temp file and then asks the integration to act. Loading runs on a thread-pool
 * task, and the integrations marshal their COM calls back to the recorded dispatcher. They then
 * either get a file path back directly or poll a shared static path, set elsewhere, for up to five
 * minutes.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using SoldeTo.Common;
using SoldeTo.Util;
using Newtonsoft.Json;

namespace SoldeTo.TaskPaneControls.WordDa.AnswersLoadSave
{
    public static class LoadSaveManager
    {
        /// <summary>
        /// Read once from ThisAddIn.UsedDMS when the class is first touched; the setter can
        /// override it before CreateLoadSave picks a strategy.
        /// </summary>
        public static DocumentManagementSystem DMSType { get; set; } = ThisAddIn.UsedDMS;
        public static bool HasDMSForLoadAndSave { get; set; }
        /// <summary>
        /// Handoff slot for the polling loaders: null means no answer yet, while an empty or
        /// whitespace value ends the wait but makes the load return null.
        /// </summary>
        public static string LoadFilePath { get; set; }
        public static Dispatcher MainThreadDispatcher { get; set; }

        public static string SaveFilePath
        {
            get
            {
                // The name is fixed, so each save overwrites the previous answers file in the
                // user's temp folder.
                return Path.Combine(Path.GetTempPath(), @"DataFillAnswers.JSON");
            }
        }

        /// <summary>
        /// Must run on the UI thread before LoadAnswers is used, because the loaders invoke their
        /// COM work through the dispatcher captured here; Dispatcher.CurrentDispatcher creates one
        /// for the calling thread if it has none.
        /// </summary>
        public static IAnswersLoadSave CreateLoadSave()
        {
            HasDMSForLoadAndSave = SettingsManager.GetSettingAsBool("AnswerFilesUseDMS", "Tools");
            MainThreadDispatcher = Dispatcher.CurrentDispatcher;

            // When the setting is off, or the DMS type matches none of the cases, the native
            // strategy is returned.
            if (HasDMSForLoadAndSave)
            {
                switch (DMSType)
                {
                    case DocumentManagementSystem.NetDocuments:
                        return new NetDocumentsLoadSave();
                    case DocumentManagementSystem.OpenText:
                        return new OpenTextEDocsLoadSave();
                    case DocumentManagementSystem.iManage:
                        return new IMangeLoadSave();
                }
            }

            return new NativeLoadSave();
        }
    }

    public abstract class IAnswersLoadSave
    {
        public abstract void SaveAnswers(DataFillAnswers answers);
        public abstract DataFillAnswers LoadAnswersImplementation();

        /// <summary>
        /// Runs the load on the thread pool so the waiting and polling never block the UI thread,
        /// which must stay free to run the dispatcher work and whatever sets LoadFilePath; the task
        /// yields null on any handled failure.
        /// </summary>
        public Task<DataFillAnswers> LoadAnswers()
        {
            return Task.Run(() => { return LoadAnswersImplementation(); });
        }
    }

    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class NetDocumentsLoadSave : IAnswersLoadSave
    {
        const string NetDocumentsProgId = @"word lx nd integration";

        public override DataFillAnswers LoadAnswersImplementation()
        {
            try
            {
                bool returnNull = false;
                var end = DateTime.Now.AddMinutes(5);
                // Invoke blocks this background thread until the delegate finishes on the UI
                // thread, so returnNull is settled by the time it is checked below.
                LoadSaveManager.MainThreadDispatcher.Invoke(() =>
                {
                    // Cleared in the same UI-thread step that starts the load, so a path left over
                    // from an earlier load is not taken as the answer.
                    LoadSaveManager.LoadFilePath = null;
                    var automationAddin = ThisAddIn.Instance.Application.COMAddIns.Item(NetDocumentsProgId);
                    if (automationAddin == null)
                    {
                        Logger.Log("COM Add-in " + NetDocumentsProgId + " is not loaded in Word.");
                        returnNull = true;
                    }
                    if (!returnNull)
                    {
                        dynamic automationObject = automationAddin.Object;
                        if (automationObject == null)
                        {
                            Logger.Log("Failed to access the automation object for " + NetDocumentsProgId + ".");
                            returnNull = true;
                        }
                        if (!returnNull)
                        {
                            // Restarts the five-minute window so it counts from the moment the
                            // load request is actually made.
                            end = DateTime.Now.AddMinutes(5);
                            automationObject.LoadDataFile();
                        }
                    }
          
                });
                if (returnNull)
                {
                    return null;
                }
                // Checks every 100 ms; the loop ends as soon as the path becomes any non-null
                // value, including an empty string, or when the deadline passes with it still
                // null.
                while (LoadSaveManager.LoadFilePath == null && DateTime.Now < end)
                {
                    Thread.Sleep(100);
                }
                if (!string.IsNullOrWhiteSpace(LoadSaveManager.LoadFilePath))
                {
                    try
                    {
                        // A missing file or invalid JSON is swallowed by the inner catch and the
                        // method falls through to return null.
                        return JsonConvert.DeserializeObject<DataFillAnswers>(File.ReadAllText(LoadSaveManager.LoadFilePath));
                    }
                    catch (Exception) { }
                }
            }
            catch (COMException) { }
            return null;
        }
        /// <summary>
        /// Builds a fresh DataFillAnswers copy rather than serialising the caller's object,
        /// collapsing duplicate keys along the way.
        /// </summary>
        public override void SaveAnswers(DataFillAnswers fieldValues)
        {
            try
            {
                var savedValues = new DataFillAnswers();
                savedValues.PaneDTO = fieldValues.PaneDTO;

                foreach (var fieldValue in fieldValues.Answers)
                {
                    // A later entry with an existing key overwrites the stored value; for example,
                    // input A=1, B=2, A=3 is saved as A=3, B=2.
                    var savedValue = savedValues.Answers.Where(x => x.Key == fieldValue.Key).FirstOrDefault();
                    if (savedValue == null)
                    {
                        savedValues.Answers.Add(new DataFillAnswer() { Key = fieldValue.Key, Value = fieldValue.Value });
                    }
                    else
                    {
                        savedValue.Value = fieldValue.Value;
                    }
                }

                savedValues.AOSResult = fieldValues.AOSResult;
                savedValues.SelectedEntities = fieldValues.SelectedEntities;

                var jsonString = JsonConvert.SerializeObject(savedValues);
                // The file is written before the integration is called, so it already exists when
                // SaveDataFile runs.
                File.WriteAllText(LoadSaveManager.SaveFilePath, jsonString);

                try
                {
                    // A COMException from this lookup or the call below is swallowed, so the
                    // answers stay in the temp file with no message shown.
                    var automationAddin = ThisAddIn.Instance.Application.COMAddIns.Item(NetDocumentsProgId);
                    if (automationAddin == null)
                    {
                        Logger.Log("COM Add-in " + NetDocumentsProgId + " is not loaded in Word.");
                        return;
                    }
                    dynamic automationObject = automationAddin.Object;
                    if (automationObject == null)
                    {
                        Logger.Log("Failed to access the automation object for " + NetDocumentsProgId + ".");
                        return;
                    }
                    automationObject.SaveDataFile();
                }
                catch (COMException) { }
            }
            catch (Exception ex)
            {
                // Failures outside the COM step, such as serialisation or the file write, are
                // logged and also shown to the user in a message box.
                Logger.Log("Failed to save answers: " + ex.Message);
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }
    }

    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class OpenTextEDocsLoadSave : IAnswersLoadSave
    {
        const string SaveMacroName = @"SaveDataFile";
        const string LoadMacroName = @"LoadDataFile";

        public override DataFillAnswers LoadAnswersImplementation()
        {
            try
            {
                var end = DateTime.Now.AddMinutes(5);
                // Here the slot is cleared on the background thread before the macro starts, which
                // likewise keeps a stale path from ending the wait early.
                LoadSaveManager.LoadFilePath = null;
                LoadSaveManager.MainThreadDispatcher.Invoke(() =>
                {
                    // Application.Run executes the named Word macro; nothing in this method sets
                    // LoadFilePath, so the loop below waits for another party to fill it.
                    ThisAddIn.Instance.Application.Run(LoadMacroName);
                });
                while (LoadSaveManager.LoadFilePath == null && DateTime.Now < end)
                {
                    Thread.Sleep(100);
                }
                if (!string.IsNullOrWhiteSpace(LoadSaveManager.LoadFilePath))
                {
                    try
                    {
                        return JsonConvert.DeserializeObject<DataFillAnswers>(File.ReadAllText(LoadSaveManager.LoadFilePath));
                    }
                    catch (Exception) { }
                }
            }
            catch (COMException) { }
            return null;
        }
        public override void SaveAnswers(DataFillAnswers fieldValues)
        {
            try
            {
                var savedValues = new DataFillAnswers();
                savedValues.PaneDTO = fieldValues.PaneDTO;

                foreach (var fieldValue in fieldValues.Answers)
                {
                    var savedValue = savedValues.Answers.Where(x => x.Key == fieldValue.Key).FirstOrDefault();
                    if (savedValue == null)
                    {
                        savedValues.Answers.Add(new DataFillAnswer() { Key = fieldValue.Key, Value = fieldValue.Value });
                    }
                    else
                    {
                        savedValue.Value = fieldValue.Value;
                    }
                }

                savedValues.AOSResult = fieldValues.AOSResult;
                savedValues.SelectedEntities = fieldValues.SelectedEntities;

                var jsonString = JsonConvert.SerializeObject(savedValues);
                File.WriteAllText(LoadSaveManager.SaveFilePath, jsonString);

                try
                {
                    // Runs the save macro only after the temp file is written; a COMException from
                    // a missing macro is ignored.
                    ThisAddIn.Instance.Application.Run(SaveMacroName);
                }
                catch (COMException) { }
            }
            catch (Exception ex)
            {
                Logger.Log("Failed to save answers: " + ex.Message);
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }
    }

    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class IMangeLoadSave : IAnswersLoadSave
    {
        /// <summary>
        /// Looked up anew on every access; it returns null and logs when either the connector or
        /// its plug-in wrapper is not yet available, and callers use ?. so that case becomes a
        /// no-op.
        /// </summary>
        LordeTro.RemoteConnector.IWordLXPlugInWrapper Plugin
        {
            get
            {
                var connector = Globals.ThisAddIn.Connector;
                if (connector == null)
                {
                    SoldeTo.Common.Logger.Log("Remote connector is not ready, try again later.");
                    return null;
                }
                var plugInWrapper = connector.PlugInWrapper;
                if (plugInWrapper == null)
                {
                    SoldeTo.Common.Logger.Log("PlugIn is not ready, try again later.");
                    return null;
                }
                return plugInWrapper;
            }
        }

        public override DataFillAnswers LoadAnswersImplementation()
        {
            try
            {
                string newFile = null;
                LoadSaveManager.MainThreadDispatcher.Invoke(() =>
                {
                    // This integration returns the file path directly, so no polling or timeout is
                    // needed; a null plug-in leaves newFile null and the method returns null.
                    newFile = Plugin?.LoadDataFile();
                });
                if (!string.IsNullOrWhiteSpace(newFile))
                {
                    try
                    {
                        return JsonConvert.DeserializeObject<DataFillAnswers>(File.ReadAllText(newFile));
                    }
                    catch (Exception) { }
                    // Reached only when reading or parsing throws, since a successful parse
                    // returns before this line; the file is then deleted.
                    File.Delete(newFile);
                }
            }
            catch (COMException) { }
            return null;
        }
        public override void SaveAnswers(DataFillAnswers fieldValues)
        {
            try
            {
                var savedValues = new DataFillAnswers();
                savedValues.PaneDTO = fieldValues.PaneDTO;

                foreach (var fieldValue in fieldValues.Answers)
                {
                    var savedValue = savedValues.Answers.Where(x => x.Key == fieldValue.Key).FirstOrDefault();
                    if (savedValue == null)
                    {
                        savedValues.Answers.Add(new DataFillAnswer() { Key = fieldValue.Key, Value = fieldValue.Value });
                    }
                    else
                    {
                        savedValue.Value = fieldValue.Value;
                    }
                }

                savedValues.AOSResult = fieldValues.AOSResult;
                savedValues.SelectedEntities = fieldValues.SelectedEntities;

                var jsonString = JsonConvert.SerializeObject(savedValues);
                File.WriteAllText(LoadSaveManager.SaveFilePath, jsonString);

                // If the plug-in is not ready, the temp file is still written but nothing further
                // happens and no error is shown.
                Plugin?.SaveDataFile();
            }
            catch (Exception ex)
            {
                Logger.Log("Failed to save answers: " + ex.Message);
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }
    }
}
