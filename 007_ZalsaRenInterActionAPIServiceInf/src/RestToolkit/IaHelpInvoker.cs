/*
 * Runs the help operation that IaHelpOperationSelector chose. Invoke reads the HelpDescription the
 * selector placed in the incoming message properties, picks a generator by its Type, and returns
 * the generator's Message as the operation result. Only synchronous invocation is supported; the
 * async pair throws NotSupportedException.
 */
using System;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Description;
using System.ServiceModel.Channels;
using System.ServiceModel.Web;
using System.ServiceModel;


namespace ZalsaRen.InterAction.API.ServiceInfrastructure.RestToolkit
{
    /// <summary>
    /// Invokes the help generators
    /// </summary>
    internal class IaHelpInvoker : IOperationInvoker
    {
        private ServiceEndpoint m_Endpoint;

        public IaHelpInvoker(ServiceEndpoint endpoint)
        {
            m_Endpoint = endpoint;
        }

        /// <summary>
        /// Operation name used for help page requests
        /// </summary>
        public static string OperationName { get { return "HelpPageOperation"; } }


        #region IOperationInvoker Members
        /// <summary>
        /// Returns a single empty slot; Invoke reads nothing from inputs, since all request data
        /// comes from the HelpDescription property.
        /// </summary>
        public object[] AllocateInputs()
        {
            object[] ret = new object[1];
            return ret;
        }


        public object Invoke(object instance, object[] inputs, out object[] outputs)
        {
            outputs = null;
            // Depends on the selector having run for this message, since the description exists
            // only in the incoming properties it added.
            var desc = (HelpDescription)OperationContext.Current.IncomingMessageProperties[HelpDescription.PropertyName];
            HelpGenerators.IMainHelpGenerator generator = null;
            // A fresh generator is built from the endpoint on each call, so the resource and
            // service generators rescan the contract's operations in their constructors on every
            // help request.
            switch (desc.Type)
            {
                case HelpDescription.HelpType.Service:
                    generator = new HelpGenerators.MainServiceHelpGenerator(m_Endpoint);
                    break;
                case HelpDescription.HelpType.Operation:
                    generator = new HelpGenerators.MainOperationHelpGenerator(m_Endpoint);
                    break;
                case HelpDescription.HelpType.Resource:
                    generator = new HelpGenerators.MainResourceHelpGenerator(m_Endpoint);
                    break;
                case HelpDescription.HelpType.Object:
                    generator = new HelpGenerators.MainObjectHelpGenerator(m_Endpoint);
                    break;
               
            }

            var response = generator.GenerateHelp(desc);
            
            return response;
        }



        public IAsyncResult InvokeBegin(object instance, object[] inputs, AsyncCallback callback, object state)
        {
            throw new NotSupportedException();
        }

        public object InvokeEnd(object instance, out object[] outputs, IAsyncResult result)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// True tells the dispatcher to call Invoke rather than the InvokeBegin/InvokeEnd pair.
        /// </summary>
        public bool IsSynchronous
        {
            get { return true; }
        }
        #endregion
    }
}
