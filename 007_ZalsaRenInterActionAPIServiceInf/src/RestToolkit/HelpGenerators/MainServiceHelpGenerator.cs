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
    /// HelpGenerator for the entire Service endpoint which includes mot information on Resources
    /// </summary>
    internal class MainServiceHelpGenerator : BaseMainHelpGenerator
    {
        private ContractDescription contract;
        private const string ResourceTemplate = "ZalsaRen.InterAction.API.ServiceInfrastructure.RestToolkit.HelpTemplates.ServiceHelp.ResourceHelpTemplate.txt";
        /// <summary>
        /// Unlike the resource generator, keys keep their original case here, so "Contacts" and
        /// "contacts" become two separate entries.
        /// </summary>
        private Dictionary<string, List<OperationDescription>> resourceOperationMapping = new Dictionary<string, List<OperationDescription>>();

        /// <summary>
        /// Constructor building all necessary variables
        /// </summary>
        /// <param name="endpoint">ServiceEndpoint for information for the endpoint currently being handled</param>
        public MainServiceHelpGenerator(ServiceEndpoint endpoint)
            : base(endpoint)
        {
            // Saved from the endpoint passed in; the loop below reads the same contract through
            // the base class field.
            contract = endpoint.Contract;
            //For ease, go through the ServiceEndpoint's ContractDescription operations looking for resources (for additional help)
            foreach (var operation in m_Endpoint.Contract.Operations)
            {
                //All we care about is the first portion of the URLTemplate defined for basic help
                var reg = new Regex(@"(\w+)");
                // Operations with no URI template are left out and so never show up in the
                // resource list.
                var uriTemplate = RetrieveUriTemplate(operation);
                if (uriTemplate != null)
                {
                    // The first run of word characters becomes the resource name, so
                    // "contacts/{id}" and "contacts/search" both fall under "contacts".
                    var match = reg.Match(uriTemplate);
                    if (match.Success)
                    {
                        //For compatibility with HelpDescription
                        var resourceName = match.Captures[0].Value;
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
                return "ZalsaRen.InterAction.API.ServiceInfrastructure.RestToolkit.HelpTemplates.ServiceHelp.ServiceHelpMain.txt";
            }
        }

        /// <summary>
        /// Replaces all the markup in hte template with the necessary values to display service help properly
        /// </summary>
        /// <param name="responseText">raw string version of the template</param>
        /// <param name="helpDescription">Object describing the API's basic API structure as it maps to the request</param>
        /// <returns>string value of the raw service template</returns>
        protected override string FormatResponse(string responseText, HelpDescription helpDescription)
        {
            responseText = responseText.ReplaceAll("[ServiceName]", helpDescription.ServiceName);


            // The mapping is created in its field initializer and its Keys are never null, so this
            // block always runs, even when the mapping is empty.
            if (resourceOperationMapping != null && resourceOperationMapping.Keys != null)
            {

                string resourceTemplate = ExtractResource(ResourceTemplate);
                var sb = new StringBuilder();
                //Sort it so we don't have all the little details intermixed
                var keys = resourceOperationMapping.Keys.OrderBy(s => s);
                foreach (var resourceName in keys)
                {
                    //Then add to the endpoint help object with basic URL Tempalte used to find the previous [ResourceName] within the string
                    var resourceAdjusted = resourceTemplate.ReplaceAll("[ResourceName]", resourceName);
                    //And we dont have anything in the main resource template needing an actual value
                    sb.Append(resourceAdjusted.ReplaceAll("[OperationRepeater]", string.Empty));
                }
                
                resourceTemplate = sb.ToString();
                // With no resources the repeater markup is replaced with an empty string.
                responseText = responseText.ReplaceAll("[ResourceRepeater]", resourceTemplate);//Done creating that section
            }

            return responseText;
        }
    }
}
