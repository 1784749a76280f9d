using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel.Dispatcher;
using System.Text;
using System.Text.RegularExpressions;
using System.ServiceModel.Description;


namespace ZalsaRen.InterAction.API.ServiceInfrastructure.RestToolkit.HelpGenerators
{
    /// <summary>
    /// Help Generator for getting help around a Resource
    /// </summary>
    internal class MainResourceHelpGenerator : BaseMainHelpGenerator
    {
        /// <summary>
        /// Keys are the first word of each operation's URI template, upper-cased, so lookups must
        /// upper-case the requested resource name too.
        /// </summary>
        private Dictionary<string, List<OperationDescription>> resourceOperationMapping = new Dictionary<string, List<OperationDescription>>();

        /// <summary>
        /// Constructor building all necessary variables
        /// </summary>
        /// <param name="endpoint">ServiceEndpoint for information for the endpoint currently being handled</param>
        public MainResourceHelpGenerator(ServiceEndpoint endpoint)
            : base(endpoint)
        {
            //For ease, go through the ServiceEndpoint's ContractDescription operations looking for resources (for additional help)
            foreach (var operation in m_Endpoint.Contract.Operations)
            {
                //All we care about is the first portion of the URLTemplate defined for basic help
                var reg = new Regex(@"(\w+)");
                // Operations with no URI template are left out of the mapping and never show up in
                // resource help.
                var uriTemplate = RetrieveUriTemplate(operation);
                if (uriTemplate != null)
                {
                    // The regex matches the first run of word characters, so for "contacts/{id}"
                    // the resource is "contacts", and a leading slash is skipped.
                    var match = reg.Match(uriTemplate);
                    if (match.Success)
                    {
                        //For compatibility with HelpDescription
                        var resourceName = match.Captures[0].Value.ToUpperInvariant();
                        // Several operations share one resource key, so the list is created only
                        // for the first of them and the rest are appended in contract order.
                        if (!resourceOperationMapping.ContainsKey(resourceName))
                        {
                            resourceOperationMapping.Add(resourceName, new List<OperationDescription>());
                        }
                        resourceOperationMapping[resourceName].Add(operation);
                    }
                }
            }
        }

        protected override string HelpTemplate
        {
            get
            {
                // Embedded resource name; it has to match the template file's namespace and path
                // exactly, or the extraction finds nothing.
                return "ZalsaRen.InterAction.API.ServiceInfrastructure.RestToolkit.HelpTemplates.ResourceHelp.ResourceHelpMain.txt";
            }
        }

        /// <summary>
        /// Replaces all the markup in the resource template with the necessary values. Used since
        /// the service template only references a resource template for each individual resource
        /// and does not directly reference the operations available for the resource
        /// </summary>
        /// <param name="responseText">string version of the template</param>
        /// <param name="helpDescription">Object describing the API's basic API structure as it maps to the request</param>
        /// <returns>string value of the raw resource template</returns>
        protected override string FormatResponse(string responseText, HelpDescription helpDescription)
        {

            //Validate we have a resource name: confirm it is in our collection mapping
            if (resourceOperationMapping.ContainsKey(helpDescription.ResourceName.ToUpperInvariant()))
            {
                // If the requested resource is not in the mapping, none of the markup is replaced
                // and the raw template is returned unchanged.
                responseText = responseText.ReplaceAll("[ResourceName]", helpDescription.ResourceName);
                responseText = responseText.ReplaceAll("[ServiceName]", helpDescription.ServiceName);
                responseText = responseText.ReplaceAll("[ServiceFileName]", helpDescription.ServiceFileName);


                string resourceTemplate = ExtractResource("ZalsaRen.InterAction.API.ServiceInfrastructure.RestToolkit.HelpTemplates.ResourceHelp.ResourceHelpTemplate.txt");
                var sb = new StringBuilder();
                var resourceName = helpDescription.ResourceName.ToUpperInvariant();

                var resourceAdjusted = resourceTemplate.ReplaceAll("[ResourceName]", helpDescription.ResourceName);

                var operationBuilder = new StringBuilder();
                // Every operation under the resource is rendered through its own generator and the
                // results are joined in contract order.
                foreach (var operation in resourceOperationMapping[resourceName])
                {
                    var opGenerator = new OperationHelpGenerator(operation);
                    operationBuilder.Append(opGenerator.GenerateHelp(null));
                }
                sb.Append(resourceAdjusted.ReplaceAll("[OperationRepeater]", operationBuilder.ToString()));
                resourceTemplate = sb.ToString();
                // Replacement happens last, so markup inside the generated operation text is not
                // touched by the earlier service-level replacements.
                responseText = responseText.ReplaceAll("[ResourceRepeater]", resourceTemplate);
            }

            return responseText;
        }
    }
}
