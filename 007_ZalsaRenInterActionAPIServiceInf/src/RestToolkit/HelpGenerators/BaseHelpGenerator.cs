/*
 * Shared helpers for help generators: they read a text resource embedded in the generator's
 * assembly, and read an operation's HTTP method, URI template and request format from its web
 * attribute.
 */
using System;
using System.Reflection;
using ZalsaRen.InterAction.API.ServiceInfrastructure.Behaviors;
using System.ServiceModel.Description;
using System.ServiceModel.Web;
using System.ServiceModel.Channels;
using System.Xml.Schema;
using System.IO;
using ZalsaRen.InterAction.API.ServiceInfrastructure.Provider;
using Interface.Foundation.Common;
using ZalsaRen.InterAction.API.Transport;
using System.ServiceModel;
using ZalsaRen.InterAction.API.Core;
using System.Runtime.Serialization.Json;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Transport.Responses;

namespace ZalsaRen.InterAction.API.ServiceInfrastructure.RestToolkit.HelpGenerators
{
    abstract class BaseHelpGenerator
    {    
        protected string ExtractResource(string resourceName)
        {
            // Resolves the name against the assembly of the concrete subclass, so templates must
            // be embedded there. An unknown name yields a null stream, and the StreamReader
            // constructor then throws.
            Stream stream = this.GetType().Assembly.GetManifestResourceStream(resourceName);
            StreamReader reader = new StreamReader(stream);
            string helpText = reader.ReadToEnd();
            return helpText;
        }


        protected string RetrieveRequestFormat(OperationDescription operation)
        {
            WebInvokeAttribute webInvokeAttr = RetrieveWebInvokeAttr(operation);
            return webInvokeAttr.RequestFormat.ToString();
        }

        protected string RetrieveUriTemplate(OperationDescription operation)
        {
            WebInvokeAttribute webInvokeAttr = RetrieveWebInvokeAttr(operation);
            return webInvokeAttr.UriTemplate;
        }

        protected WebInvokeAttribute RetrieveWebInvokeAttr(OperationDescription operation)
        {
            return RestToolkitHelpers.GetWebInvokeAttr(operation);
        }

        protected string RetrieveMethod(OperationDescription operation)
        {
            string method = string.Empty;
            WebInvokeAttribute webInvokeAttr = RetrieveWebInvokeAttr(operation);
            method =  webInvokeAttr.Method;

            // for Help service, we will set to return object for a Post
            IaWebInvokeAttribute[] iaAttrs = (IaWebInvokeAttribute[])operation.DeclaringContract.ContractType.GetMethod(operation.Name).GetCustomAttributes(typeof(IaWebInvokeAttribute), true);
            if (iaAttrs != null && iaAttrs.Length > 0 && iaAttrs[0].AllowPostAndGet == true)
            {
                method = "POST and GET";
            }

            return method;
        }

    }
}
