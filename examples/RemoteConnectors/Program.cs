// Does the host's and the plug-in's part for the remote connectors (011, 012): the host creates the
// connectors, a plug-in in a second AppDomain hooks up, and the host calls the plug-in through them.
using System;
using System.IO;
using LordeTro.RemoteConnector;
using LordeTro.RemoteConnectorV2;

namespace RemoteConnectors
{
    public static class Program
    {
        public static PlugIn StartPlugIn(IWordLXRemoteConnector connector, ILordeTroRemoteConnectorV2 connectorV2)
        {
            var domain = AppDomain.CreateDomain("PlugInDomain", null, AppDomain.CurrentDomain.SetupInformation);
            var plugIn = (PlugIn)domain.CreateInstanceAndUnwrap(typeof(PlugIn).Assembly.FullName, typeof(PlugIn).FullName);
            plugIn.Hookup(connector, connectorV2);
            return plugIn;
        }

        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("usage: RemoteConnectors.exe <method> [parameters]");
                return 1;
            }
            var connector = WordLXRemoteConnector.CreateInstance();
            var connectorV2 = LordeTroRemoteConnectorV2.CreateInstance();
            StartPlugIn(connector, connectorV2);

            Console.WriteLine("V2 CallConnectorMethod: " + connectorV2.PlugInWrapper.CallConnectorMethod(args[0], args.Length > 1 ? args[1] : ""));
            string dataFile = connector.PlugInWrapper.LoadDataFile();
            Console.WriteLine("V1 LoadDataFile: " + dataFile + " " + File.ReadAllText(dataFile));
            connector.PlugInWrapper.SaveDataFile();
            Console.WriteLine("V1 SaveDataFile: " + File.ReadAllText(dataFile));
            File.Delete(dataFile);
            return 0;
        }
    }
}
