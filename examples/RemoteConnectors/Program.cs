// Does the host's part for the remote connectors (011, 012): the host creates the connectors, the
// document-management plug-in (stubs/DmsPlugIn) hooks up from a second AppDomain, and the host calls it through them.
using System;
using System.IO;
using System.Reflection;
using LordeTro.RemoteConnector;
using LordeTro.RemoteConnectorV2;

namespace RemoteConnectors
{
    public static class Program
    {
        /// <summary>Starts the plug-in on its document store in a second AppDomain and hooks it up to the connectors.</summary>
        public static DmsPlugIn.DmsPlugIn StartPlugIn(IWordLXRemoteConnector connector, ILordeTroRemoteConnectorV2 connectorV2, string store)
        {
            var domain = AppDomain.CreateDomain("PlugInDomain", null, AppDomain.CurrentDomain.SetupInformation);
            var plugIn = (DmsPlugIn.DmsPlugIn)domain.CreateInstanceAndUnwrap(typeof(DmsPlugIn.DmsPlugIn).Assembly.FullName, typeof(DmsPlugIn.DmsPlugIn).FullName,
                false, BindingFlags.Default, null, new object[] { store, "DMS" }, null, null);
            plugIn.Hookup(connector, connectorV2);
            return plugIn;
        }

        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("usage: RemoteConnectors.exe <store folder> <method> [parameters] [answers to file]");
                return 1;
            }
            var connector = WordLXRemoteConnector.CreateInstance();
            var connectorV2 = LordeTroRemoteConnectorV2.CreateInstance();
            StartPlugIn(connector, connectorV2, args[0]);

            Console.WriteLine("V2 CallConnectorMethod: " + connectorV2.PlugInWrapper.CallConnectorMethod(args[1], args.Length > 2 ? args[2] : ""));
            if (args.Length > 3)
            {
                // The answers the add-in writes before it asks the plug-in to file them.
                File.WriteAllText(DmsPlugIn.DmsPlugIn.AnswersFile, args[3]);
                connector.PlugInWrapper.SaveDataFile();
                Console.WriteLine("V1 SaveDataFile: filed in " + args[0]);
            }
            string dataFile = connector.PlugInWrapper.LoadDataFile();
            Console.WriteLine("V1 LoadDataFile: " + (dataFile == null ? "nothing filed" : dataFile + " " + File.ReadAllText(dataFile)));
            return 0;
        }
    }
}
