/*
 * Starts the plug-in twice on one connector and checks that the second start swaps in a new
 * wrapper bound to its own store.
 */
using System;
using System.IO;
using LordeTro.RemoteConnector;
using LordeTro.RemoteConnectorV2;
using RemoteConnectors;
using Xunit;

namespace LordeTro.Tests
{
    public class ConnectorTests
    {
        [Fact]
        public void SecondHookupReplacesFirstWrapper()
        {
            string store = Path.Combine(Path.GetTempPath(), "dms-" + Guid.NewGuid().ToString("N"));
            var connector = WordLXRemoteConnector.CreateInstance();
            var connectorV2 = LordeTroRemoteConnectorV2.CreateInstance();
            // An empty JSON answers file is written before start-up.
            File.WriteAllText(DmsPlugIn.DmsPlugIn.AnswersFile, "{}");
            Program.StartPlugIn(connector, connectorV2, store).SaveDataFile();
            bool firstHasFile = connector.PlugInWrapper.LoadDataFile() != null;
            // A different store path, so the new wrapper has no saved data file, while the
            // connector singleton stays the same object.
            Program.StartPlugIn(connector, connectorV2, store + "-second");

            Assert.True(firstHasFile);
            Assert.Null(connector.PlugInWrapper.LoadDataFile());
            Assert.Same(WordLXRemoteConnector.Instance, connector);
        }
    }
}
