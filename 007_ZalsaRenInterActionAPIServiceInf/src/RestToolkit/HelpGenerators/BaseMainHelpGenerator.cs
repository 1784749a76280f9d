/*
 * A template base for whole-page help. GenerateHelp loads the embedded resource named by the
 * subclass's HelpTemplate, lets FormatResponse turn it into the final text, and returns that text
 * as a raw HTML message with status 200.
 */
using ZalsaRen.InterAction.API.ServiceInfrastructure.Behaviors;
using System.ServiceModel.Description;
using System.ServiceModel.Web;
using System.ServiceModel.Channels;
using System.Xml.Schema;
using ZalsaRen.InterAction.API.ServiceInfrastructure.Provider;
using System.Net;

namespace ZalsaRen.InterAction.API.ServiceInfrastructure.RestToolkit.HelpGenerators
{
    abstract class BaseMainHelpGenerator : BaseHelpGenerator, IMainHelpGenerator
    {

        protected ServiceEndpoint m_Endpoint;

        public BaseMainHelpGenerator(ServiceEndpoint endpoint)
        {
            this.m_Endpoint = endpoint;
        }



        #region IHelpPageGenerator Members

        protected abstract string HelpTemplate
        {
            get;
        }

        protected abstract string FormatResponse(string responseText, HelpDescription helpDescription);

        public virtual Message GenerateHelp(HelpDescription description)
        {
            string responseText = ExtractResource(HelpTemplate);
            responseText = FormatResponse(responseText, description);

            HelpBodyWriter writer = new HelpBodyWriter(responseText);    

            // MessageVersion.None with a null action fits a plain HTTP web response without a SOAP
            // envelope.
            Message message = Message.CreateMessage(MessageVersion.None, null, writer);    
            
            // Marking the body Raw makes the web encoder send HelpBodyWriter's bytes unchanged as
            // the body; the content type set below is what the client then sees.
            message.Properties["WebBodyFormatMessageProperty"] = new WebBodyFormatMessageProperty(WebContentFormat.Raw);
            HttpResponseMessageProperty prop = new HttpResponseMessageProperty();
            message.Properties.Add(HttpResponseMessageProperty.Name, prop);
            prop.StatusCode = System.Net.HttpStatusCode.OK;
            WebOperationContext.Current.OutgoingResponse.ContentType = "text/html";
            WebOperationContext.Current.OutgoingResponse.StatusCode = System.Net.HttpStatusCode.OK;

            return message;
        }

        #endregion

    }
}
