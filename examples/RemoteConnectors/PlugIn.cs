// Stand-in for the document-management plug-in that hooks up to the add-in's connectors from its own
// AppDomain. It keeps its data file in the temp folder and answers connector methods from its own state.
using System;
using System.IO;
using LordeTro.RemoteConnector;
using LordeTro.RemoteConnectorV2;

namespace RemoteConnectors
{
    public class PlugIn : MarshalByRefObject, IWordLXPlugInWrapper, ILordeTroPlugInWrapperV2
    {
        private readonly string dataFile = Path.Combine(Path.GetTempPath(), "plugin-" + Guid.NewGuid().ToString("N") + ".json");
        private int saves;

        public void Hookup(IWordLXRemoteConnector connector, ILordeTroRemoteConnectorV2 connectorV2)
        {
            connector.HookupPlugIn(this);
            connectorV2.HookupPlugIn(this);
        }

        public string LoadDataFile()
        {
            if (!File.Exists(dataFile))
                File.WriteAllText(dataFile, "{\"saves\":0}");
            return dataFile;
        }

        public void SaveDataFile()
        {
            File.WriteAllText(dataFile, "{\"saves\":" + ++saves + "}");
        }

        public string CallConnectorMethod(string method, string parameters)
        {
            return AppDomain.CurrentDomain.FriendlyName + " ran " + method + "(" + parameters + ")";
        }
    }
}
