using System;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using Microsoft.Win32;
using SoldeTo;
using Xunit;

namespace AddIn.Tests
{
    /// <summary>
    /// Word's part for the tests of the ribbon's commands: a document in the Word stand-in, the add-in loaded, and the
    /// user past the licence gate (the test's web API lets the user in); Dispose unloads the add-in and locks the gate.
    /// </summary>
    public abstract class RibbonTest : IDisposable
    {
        protected class Control : IRibbonControl
        {
            public string Id { get; set; }
            public object Context => null;
            public string Tag { get; set; }
        }

        protected readonly WebApiServer server;
        protected readonly Application word = new Application();
        protected readonly Document document;
        protected readonly ThisAddIn addIn;

        protected RibbonTest(WebApiServer server)
        {
            this.server = server;
            Registry.SetValue(WebApiServer.SettingsKey, "AuthKey", "key-7");
            server.Answers["AssureLogin"] = q => (200, "7");
            document = word.Documents.Add();
            addIn = ThisAddIn.Load(word);
        }

        public virtual void Dispose()
        {
            addIn.Unload();
            server.Answers.TryRemove("AssureLogin", out _);
            Registry.SetValue(WebApiServer.SettingsKey, "AuthKey", "");
        }

        protected void Click(string id) => addIn.Ribbon.OnAction(new Control { Id = id });

        /// <summary>Clicks the control; an exception can only come from its WPF window or pane, which cannot open here.</summary>
        protected Exception ClickToWindow(string id) => Record.Exception(() => Click(id));
    }
}
