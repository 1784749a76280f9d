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
        public void HostCallsPlugInInItsDomainThroughV2()
        {
            var connector = WordLXRemoteConnector.CreateInstance();
            var connectorV2 = LordeTroRemoteConnectorV2.CreateInstance();
            Program.StartPlugIn(connector, connectorV2);

            Assert.Equal("PlugInDomain ran IsThisDocumentFromDMS(a.docx)", connectorV2.PlugInWrapper.CallConnectorMethod("IsThisDocumentFromDMS", "a.docx"));
        }

        [Fact]
        public void HostLoadsAndSavesPlugInDataFileThroughV1()
        {
            var connector = WordLXRemoteConnector.CreateInstance();
            Program.StartPlugIn(connector, LordeTroRemoteConnectorV2.CreateInstance());

            string dataFile = connector.PlugInWrapper.LoadDataFile();
            connector.PlugInWrapper.SaveDataFile();

            Assert.Equal("{\"saves\":1}", File.ReadAllText(dataFile));
            File.Delete(dataFile);
        }

        [Fact]
        public void SecondHookupReplacesFirstWrapper()
        {
            var connector = WordLXRemoteConnector.CreateInstance();
            var connectorV2 = LordeTroRemoteConnectorV2.CreateInstance();
            Program.StartPlugIn(connector, connectorV2);
            string first = connector.PlugInWrapper.LoadDataFile();
            var second = Program.StartPlugIn(connector, connectorV2);

            Assert.Equal(second.LoadDataFile(), connector.PlugInWrapper.LoadDataFile());
            Assert.NotEqual(first, connector.PlugInWrapper.LoadDataFile());
            Assert.Same(WordLXRemoteConnector.Instance, connector);
        }
    }
}
