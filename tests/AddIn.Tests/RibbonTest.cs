using System;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using SoldeTo;
using Xunit;

namespace AddIn.Tests
{
    /// <summary>
    /// Word's part for the tests of the ribbon's commands: a document in the Word stand-in and the add-in loaded, with
    /// no sign-in, so the licence gate refuses every command. The tests begin behind the gate: they call what a command
    /// runs once the check has passed. Dispose unloads the add-in.
    /// </summary>
    public abstract class RibbonTest : IDisposable
    {
        internal class Control : IRibbonControl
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
            document = word.Documents.Add();
            addIn = ThisAddIn.Load(word);
        }

        public virtual void Dispose()
        {
            addIn.Unload();
        }

        protected void Click(string id) => addIn.Ribbon.OnAction(new Control { Id = id });

        /// <summary>Runs a command whose window (WPF) cannot open here: it must get as far as building the window.</summary>
        protected static void UpToWindow(Action command) => Assert.Contains("PresentationFramework", Assert.ThrowsAny<Exception>(command).Message);
    }
}
