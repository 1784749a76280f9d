/*
 * Picks the help operation for requests whose To address matches one of the HelpDescription help
 * templates relative to the endpoint's listen address. CheckForHelpUri builds a HelpDescription
 * from the matched template variables and attaches it to the message properties, where
 * IaHelpInvoker later reads it. SelectOperation returns the help operation name only when that
 * check succeeds.
 */
using System;
using System.Linq;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Description;
using System.ServiceModel.Channels;
using System.ServiceModel.Web;
using System.ServiceModel;
using ZalsaRen.InterAction.API.ServiceInfrastructure.RestToolkit;


namespace ZalsaRen.InterAction.API.ServiceInfrastructure
{
    /// <summary>
    /// Standard operation selector looking for help requests
    /// </summary>
    class IaHelpOperationSelector : IDispatchOperationSelector
    {
        private Uri m_BaseAddress;
        private string m_ContractName;
        private string m_ServiceFile;

        public IaHelpOperationSelector(ServiceEndpoint endpoint, IDispatchOperationSelector selector)
        {
            // Last segment of the listen URI: for a listen address ending in /app/Api.svc the
            // segments are "/", "app/" and "Api.svc", so this holds "Api.svc".
            m_ServiceFile = endpoint.ListenUri.Segments[endpoint.ListenUri.Segments.Length - 1];
            m_ContractName = endpoint.Contract.Name;
            m_BaseAddress = endpoint.ListenUri;
        }


        private bool CheckForHelpUri(Message reqMsgProps)
        {
            var toMessage = reqMsgProps.Headers.To;
            // Templates are tried in order, and the first one that matches decides the
            // description; later templates are not examined.
            foreach (var helpTemplate in HelpDescription.HelpTemplates)
            {
                var match = helpTemplate.Match(m_BaseAddress, toMessage);
                if (match != null)
                {
                    var desc = new HelpDescription { ServiceName = m_ContractName, ServiceFileName = m_ServiceFile };
                    // Bound variable names are looked up in upper case. The three checks run in
                    // sequence and each overwrites Type, so when several variables are bound the
                    // last one wins: a match binding both resourceName and objectName ends up as
                    // Object.
                    if (match.BoundVariables.AllKeys.Contains("operationName".ToUpperInvariant()))
                    {
                        desc.Type = HelpDescription.HelpType.Operation;
                        desc.OperationName = match.BoundVariables["operationName"];
                    }
                    if (match.BoundVariables.AllKeys.Contains("resourceName".ToUpperInvariant()))
                    {
                        desc.Type = HelpDescription.HelpType.Resource;
                        desc.ResourceName = match.BoundVariables["resourceName"];
                    }
                    if (match.BoundVariables.AllKeys.Contains("objectName".ToUpperInvariant()))
                    {
                        desc.Type = HelpDescription.HelpType.Object;
                        desc.ObjectName = match.BoundVariables["objectName".ToUpperInvariant()];

                        // Only the words schema or example, in any case, set a flag; any other
                        // value leaves both flags false.
                        if (string.Equals(match.BoundVariables["schemaOrExample".ToUpperInvariant()], "SCHEMA", StringComparison.InvariantCultureIgnoreCase))
                        {
                            desc.SchemaRequested = true;
                        }
                        else if (string.Equals(match.BoundVariables["schemaOrExample".ToUpperInvariant()], "EXAMPLE", StringComparison.InvariantCultureIgnoreCase))
                        {
                            desc.ExampleRequested = true;
                        }

                    }
                    // Stored under HelpDescription.PropertyName so the help invoker can read it
                    // back from the incoming message properties during dispatch.
                    reqMsgProps.Properties.Add(HelpDescription.PropertyName, desc);
                    return true;
                }
            }
            return false;
        }

        #region IDispatchOperationSelector Members

        /// <summary>
        /// Main Selector looking for requests matching the help template
        /// </summary>
        /// <param name="message">Incoming request message</param>
        /// <returns>The help operation name for help requests, otherwise null</returns>
        public string SelectOperation(ref Message message)
        {
            if (CheckForHelpUri(message))
            {
                return IaHelpInvoker.OperationName;
            }

            // Null means this selector chooses no operation for the message.
            return null;
        }
        #endregion
    }
}
