/*
 * Acts as a WCF operation invoker that answers every call synchronously with a 404 text/html
 * message carrying a fixed "Requested Uri was not available." help body; the asynchronous pair
 * throws.
 */
using System.Net;
using ZalsaRen.InterAction.API.ServiceInfrastructure.RestToolkit.HelpGenerators;
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Web;


namespace ZalsaRen.InterAction.API.ServiceInfrastructure.RestToolkit
{
    internal class UnexpectedUriOperation : IOperationInvoker
    {
        /// <summary>
        /// One input slot is allocated, though Invoke never reads its inputs.
        /// </summary>
        public object[] AllocateInputs() => new object[1];

        public object Invoke(Object instance, Object[] inputs, out Object[] outputs)
        {
            outputs = null;
            var message = new HelpBodyWriter("Requested Uri was not available.");
            WebOperationContext.Current.OutgoingResponse.ContentType = "text/html";
            WebOperationContext.Current.OutgoingResponse.StatusCode = HttpStatusCode.NotFound;
            WebOperationContext.Current.OutgoingResponse.SuppressEntityBody = true;

            // MessageVersion.None builds a plain message with no SOAP envelope, as a raw HTTP
            // reply needs.
            var ErrorMessage = Message.CreateMessage(MessageVersion.None, null, message);
            // The 404 is also attached to the message itself, besides being set on the web
            // operation context above.
            var response = new HttpResponseMessageProperty();
            response.StatusCode = HttpStatusCode.NotFound;
            ErrorMessage.Properties.Add(HttpResponseMessageProperty.Name, response);

            return ErrorMessage;
        }

        public IAsyncResult InvokeBegin(Object instance, Object[] inputs, AsyncCallback callback, Object state) => throw new NotSupportedException();

        public Object InvokeEnd(Object instance, out Object[] outputs, IAsyncResult result) => throw new NotSupportedException();

        /// <summary>
        /// Reporting synchronous makes the dispatcher call Invoke rather than the throwing
        /// Begin/End pair.
        /// </summary>
        public bool IsSynchronous => true;
    }
}
