using System;
using System.Runtime.Remoting;

namespace LordeTro.RemoteConnectorV2
{
    /// <summary>
    /// Common interface for PlugIn wrapper.
    /// </summary>
    public interface ILordeTroPlugInWrapperV2
    {
        /// <summary>
        /// Main method for calling LordeTro through the PlugIn.
        /// </summary>
        /// <param name="method">The LordeTro method to call.</param>
        /// <param name="parameters">Parameters, separated by delimiters.</param>
        /// <returns>Result as a string.</returns>
        string CallConnectorMethod(string method, string parameters);
    }

    /// <summary>
    /// Common interface for PlugIn.
    /// </summary>
    public interface ILordeTroPlugInV2
    {
        /// <summary>
        /// Main method for calling LordeTro through the PlugIn.
        /// </summary>
        /// <param name="method">The LordeTro method to call.</param>
        /// <param name="parameters">Parameters, separated by delimiters.</param>
        /// <returns>Result as a string.</returns>
        string CallConnectorMethod(string method, string parameters);
    }

    /// <summary>
    /// Common interface for RemoteConnector.
    /// </summary>
    public interface ILordeTroRemoteConnectorV2
    {
        ILordeTroPlugInWrapperV2 PlugInWrapper { get; }

        /// <summary>
        /// Replaces any earlier wrapper, first disconnecting its remote connection; errors from
        /// that disconnect are swallowed.
        /// </summary>
        void HookupPlugIn(ILordeTroPlugInWrapperV2 wrapper);
    }

    /// <summary>
    /// Main class for RemoteConnector.
    /// </summary>
    public class LordeTroRemoteConnectorV2 : MarshalByRefObject, ILordeTroRemoteConnectorV2
    {
        public LordeTroRemoteConnectorV2()
        {
        }

        /// <summary>
        /// Only HookupPlugIn sets this value, and it writes to the shared Instance.
        /// </summary>
        public ILordeTroPlugInWrapperV2 PlugInWrapper { get; private set; }

        public static ILordeTroRemoteConnectorV2 Instance { get; private set; }

        /// <summary>
        /// Create an instance.
        /// </summary>
        /// <returns>Instance</returns>
        public static ILordeTroRemoteConnectorV2 CreateInstance()
        {
            var result = new LordeTroRemoteConnectorV2();
            // Each call replaces the shared Instance, so HookupPlugIn stores wrappers on the most
            // recently created connector.
            Instance = result;
            return result;
        }

        public void HookupPlugIn(ILordeTroPlugInWrapperV2 wrapper)
        {
            // RemotingServices.Disconnect is called on the wrapper held by the shared Instance,
            // not by this object, so the previous remote connection is released even when a
            // different connector receives the call.
            try
            {
                // Disconnect old one.
                var oldWrapper = (Instance as LordeTroRemoteConnectorV2).PlugInWrapper;
                // Nothing is disconnected when no wrapper is set yet, or when the old wrapper is
                // not a MarshalByRefObject, so the cast gives null.
                if (oldWrapper != null)
                    RemotingServices.Disconnect(oldWrapper as MarshalByRefObject);
            }
            catch
            {
                // Ignore error.
            }
            (Instance as LordeTroRemoteConnectorV2).PlugInWrapper = wrapper;
        }
    }
}
