/*
 * Describes one parsed help request: the kind of help, the service, resource, operation or object
 * it targets, and whether an example or schema was asked for. The static templates list the URL
 * shapes that count as help requests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel.Description;

namespace ZalsaRen.InterAction.API.ServiceInfrastructure
{
    class HelpDescription
    {
        public HelpType Type { get; set; }
        static UriTemplate[] m_HelpTemplates;
        static HelpDescription()
        {
            // Built once per type. Each literal "example" template also fits the {schemaOrExample}
            // template just above it.
            m_HelpTemplates = (new List<UriTemplate>() { 
                new UriTemplate("/help"), 
                new UriTemplate("/{resourceName}/help"), 
                new UriTemplate("/{resourceName}/{operationName}/help"), 
                new UriTemplate("/help/request/{objectName}/{schemaOrExample}"), 
                new UriTemplate("/help/request/{objectName}/example"),
                new UriTemplate("/help/response/{objectName}/{schemaOrExample}"), 
                new UriTemplate("/help/response/{objectName}/example")}).ToArray();
        }

        public static UriTemplate[] HelpTemplates
        {
            get
            {
                return m_HelpTemplates;
            }
        }

        public static string PropertyName
        {
            get
            {
                return "HelpDescription";
            }
        }

        public string OperationName { get; set; }
        public string ResourceName { get; set; }
        public string ServiceName { get; set; }
        public string ServiceFileName { get; set; }
        public bool ExampleRequested { get; set; }
        public bool SchemaRequested { get; set; }
        public string ObjectName { get; set; }

        public enum HelpType { Service, Operation, Resource, Object}

    }
}
