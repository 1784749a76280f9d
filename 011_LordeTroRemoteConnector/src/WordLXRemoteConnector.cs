/*
 * Keeps a remotable connector that holds one plug-in wrapper at a time. CreateInstance records a
 * new connector in the static Instance. HookupPlugIn stores each wrapper on that recorded
 * connector, not on the object it is called on. CreateInstance must therefore run first, or the
 * final assignment in HookupPlugIn throws.
 */
using System;
using System.Runtime.Remoting;


namespace LordeTro.RemoteConnector
{
    public interface IWordLXRemoteConnector
    {
        IWordLXPlugInWrapper PlugInWrapper { get; }

        void HookupPlugIn(IWordLXPlugInWrapper wrapper);
    }

    public class WordLXRemoteConnector : MarshalByRefObject, IWordLXRemoteConnector
    {
        public WordLXRemoteConnector() { }

        public IWordLXPlugInWrapper PlugInWrapper { get; private set; }

        public static IWordLXRemoteConnector Instance { get; private set; }

        public static IWordLXRemoteConnector CreateInstance()
        {
            var connector = new WordLXRemoteConnector();
            Instance = connector;
            return connector;
        }

        public void HookupPlugIn(IWordLXPlugInWrapper wrapper)
        {
            try
            {
                IWordLXPlugInWrapper oldWrapper = (Instance as WordLXRemoteConnector).PlugInWrapper;
                if (oldWrapper != null)
                {
                    // Ends remoting for the replaced wrapper; any failure here is swallowed so the
                    // new wrapper is still stored.
                    RemotingServices.Disconnect(oldWrapper as MarshalByRefObject);
                }
            }
            catch { }
            (Instance as WordLXRemoteConnector).PlugInWrapper = wrapper;
        }
    }
}
