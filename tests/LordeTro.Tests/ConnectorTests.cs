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
