using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Office.Interop.Word;
using Microsoft.Win32;
using Newtonsoft.Json;
using SoldeTo;
using SoldeTo.Common;
using SoldeTo.Common.OfflineMode;
using SoldeTo.TaskPaneControls.WordDa;
using SoldeTo.TaskPaneControls.WordDa.AnswersLoadSave;
using Xunit;

namespace AddIn.Tests
{
    /// <summary>
    /// The panes' Save and Load of their answers filed in the document-management system, on the plug-in stand-in
    /// (stubs/DmsPlugIn), for each system of the General setting DocumentManagementSystem.
    /// </summary>
    [Collection("WebApi")]
    public class DmsDataFileTests : IDisposable
    {
        private readonly WebApiServer server;

        public DmsDataFileTests(WebApiServer server)
        {
            this.server = server;
        }

        public void Dispose()
        {
            server.Answers.TryRemove("GetCompanySettings", out _);
            WebApiServer.ForgetCompanySettings();
        }

        /// <summary>
        /// What LoadAnswersImplementation does on Word's thread for the system (Mono's WindowsBase has no
        /// Dispatcher.Invoke(Action), so that method cannot be compiled here): the path the connector answers, or the
        /// one the plug-in hands back to the add-in's COM object.
        /// </summary>
        private static string Load(ThisAddIn addIn, Application word)
        {
            LoadSaveManager.LoadFilePath = null;
            switch (LoadSaveManager.DMSType)
            {
                case DocumentManagementSystem.iManage:
                    return addIn.Connector.PlugInWrapper.LoadDataFile();
                case DocumentManagementSystem.NetDocuments:
                    ((dynamic)word.COMAddIns.Item("word lx nd integration").Object).LoadDataFile();
                    return LoadSaveManager.LoadFilePath;
                default:
                    word.Run("LoadDataFile");
                    return LoadSaveManager.LoadFilePath;
            }
        }

        [Fact]
        public void Answers_saved_to_the_dms_are_loaded_back_for_each_system()
        {
            Registry.SetValue(@"HKEY_CURRENT_USER\Software\Microsoft\Office\Word\Addins\SoldeTo", "LoadBehavior", 3);
            foreach (int system in new[] { 1, 2, 3 })
            {
                var sections = new[] { new { SectionName = "General", KeyValues = new Dictionary<string, string> { ["DocumentManagementSystem"] = system.ToString() } },
                    new { SectionName = "Tools", KeyValues = new Dictionary<string, string> { ["AnswerFilesUseDMS"] = "1" } } };
                server.Answers["GetCompanySettings"] = q => (200, JsonConvert.SerializeObject(new { StatusCode = 200, Data = new { Sections = sections } }));
                WebApiServer.ForgetCompanySettings();
                OfflineModeManager.ClearCache("");
                var word = new Application();
                word.COMAddIns.Update();
                ThisAddIn addIn = ThisAddIn.Load(word);
                var dms = new DmsPlugIn.DmsPlugIn(Path.Combine(Path.GetTempPath(), "dms-" + Guid.NewGuid().ToString("N")), "LONDON");
                dms.Hookup(addIn.Connector, addIn.ConnectorV2);
                dms.RegisterComAddIn(word, "word lx nd integration");
                dms.RegisterMacros(word);
                // As the add-in's first use of LoadSaveManager takes it after start-up.
                LoadSaveManager.DMSType = ThisAddIn.UsedDMS;
                var answers = new DataFillAnswers();
                answers.Answers.Add(new DataFillAnswer { Key = "Tenant", Value = "Tenant " + system });

                // As a pane's Save Answers does.
                LoadSaveManager.CreateLoadSave().SaveAnswers(answers);
                File.Delete(LoadSaveManager.SaveFilePath);
                var loaded = JsonConvert.DeserializeObject<DataFillAnswers>(File.ReadAllText(Load(addIn, word)));

                Assert.Equal((DocumentManagementSystem)system, ThisAddIn.UsedDMS);
                Assert.Equal("Tenant=Tenant " + system, loaded.Answers.Select(a => a.Key + "=" + a.Value).Single());
                addIn.Unload();
            }
        }
    }
}
