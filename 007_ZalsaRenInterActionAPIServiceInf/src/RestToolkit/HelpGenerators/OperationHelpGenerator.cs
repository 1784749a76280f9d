using System;
using System.Linq;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Text;
using System.Reflection;
using System.ServiceModel.Channels;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.Transport.Responses;

namespace ZalsaRen.InterAction.API.ServiceInfrastructure.RestToolkit.HelpGenerators
{
    /// <summary>
    /// Help Generator for getting help around a Resource's Operation
    /// </summary>
    internal class OperationHelpGenerator : BaseHelpGenerator
    {
        /// <summary>
        /// One generator handles one operation; it is built fresh for every operation of a
        /// resource.
        /// </summary>
        private OperationDescription m_Operation;
        private const string OperationTemplate = "ZalsaRen.InterAction.API.ServiceInfrastructure.RestToolkit.HelpTemplates.ResourceHelp.OperationHelpTemplate.txt";


        /// <summary>
        /// Constructor for the Operation Help Generator which generates help for the specified OperationDescription
        /// </summary>
        /// <param name="operation"> OperationDescription obtained from the ConractDescription</param>
        public OperationHelpGenerator(OperationDescription operation)
        {
            m_Operation = operation;
        }


        /// <summary>
        /// Fills the operation template one piece of markup at a time; schema, response format and
        /// response example are always blanked.
        /// </summary>
        private string GenerateHelpForOperation()
        {
            string responseTemplate = ExtractResource(OperationTemplate);

            //<%=OperationName>
            string operationTemplate = responseTemplate.ReplaceAll("[OperationName]", m_Operation.Name);

            //<%=UriTemplate>
            operationTemplate = operationTemplate.ReplaceAll("[UriTemplate]", RetrievePopulatedUriTemplate(RetrieveUriTemplate(this.m_Operation), m_Operation));

            //<%=MethodName>
            operationTemplate = operationTemplate.ReplaceAll("[MethodName]", RetrieveMethod(m_Operation));

            //<%=RequestFormat>
            operationTemplate = operationTemplate.ReplaceAll("[RequestFormat]", RetrieveRequestFormat(m_Operation));

            //<%=RequestBody>
            operationTemplate = operationTemplate.ReplaceAll("[RequestBody]", RetrieveHttpBody(m_Operation));

            //<%=RequestSchema>
            operationTemplate = operationTemplate.ReplaceAll("[RequestSchema]", String.Empty);

            //<%=RequestExample>
            operationTemplate = operationTemplate.ReplaceAll("[RequestExample]", RetrieveLinksForRequestExamples(m_Operation));

            //<%=ResponseFormat>
            operationTemplate = operationTemplate.ReplaceAll("[ResponseFormat]", String.Empty);

            //<%=ResponseSchema>
            operationTemplate = operationTemplate.ReplaceAll("[ResponseSchema]", String.Empty);

            //<%=ResponseExample>
            operationTemplate = operationTemplate.ReplaceAll("[ResponseExample]", String.Empty);
            return operationTemplate;
        }


        /// <summary>
        /// Adds one example link for each message part whose type comes from the transport
        /// responses assembly, covering both input and output messages.
        /// </summary>
        private string RetrieveLinksForRequestExamples(OperationDescription operationDesc)
        {
            var sb = new StringBuilder();
            string resTemplateRefTemmplate = ExtractResource("ZalsaRen.InterAction.API.ServiceInfrastructure.RestToolkit.HelpTemplates.ResourceHelp.RequestExampleJsonTemplate.txt");
            foreach (var msg in operationDesc.Messages)
            {
                foreach (var part in msg.Body.Parts)
                {
                    if (part.Type.Assembly == typeof(BaseResponse).Assembly)
                    {

                        // Dots become pipes, so "A.B" with type "C" gives "A|B|C", which keeps the
                        // full name as a single URL-friendly token.
                        string actualTypeName = part.Type.Namespace.ReplaceAll(".", "|") + "|" + part.Type.Name;
                        string exampleTemp = resTemplateRefTemmplate.ReplaceAll("[NameOfType]", part.Type.Name);
                        sb.Append(exampleTemp.ReplaceAll("[FullNameOfType]", actualTypeName));
                    }


                }

            }

            return sb.ToString();
        }


        /// <summary>
        /// The parameter shadows the field of the same name; the argument passed in is used.
        /// </summary>
        private String RetrievePopulatedUriTemplate(String uriTemplate, OperationDescription m_Operation)
        {
            string result = uriTemplate;
            UriTemplate uritemplate = new UriTemplate(uriTemplate);


            //Retrieve body from message sent into the operation (we only want the input since the Output/reply doesnt have a specified BODY)
            var inputMsg = m_Operation.Messages.SingleOrDefault(md => md.Direction == MessageDirection.Input);


            if (inputMsg != null)
            {
                foreach (var part in inputMsg.Body.Parts)
                {
                    if (part.Type.Assembly == typeof(ActivityData).Assembly)
                    {

                        // For "contacts/{contact}" with a part named "contact" of type
                        // ContactData, the result is "contacts/{JSON serialized ContactData}". The
                        // match is case-sensitive on the part name.
                        result = result.Replace("{" + part.Name + "}", "{JSON serialized " + part.Type.Name + "}");
                    }
                }
            }


            return result;
        }



        /// <summary>
        /// Builds up the request body help for the operation
        /// </summary>
        /// <param name="m_Operation">OperationDescription of thee operation requiring help</param>
        /// <returns></returns>
        protected string RetrieveHttpBody(OperationDescription m_Operation)
        {
            //Retrieve body from message sent into the operation (we only want the input since the Output/reply doesnt have a specified BODY)
            var inputMsg = m_Operation.Messages.SingleOrDefault(md => md.Direction == MessageDirection.Input);
            var requestBodyTypeInformation = new StringBuilder();

            if (inputMsg != null)
            {
                requestBodyTypeInformation.Append("{ ");
                string uriTemplate = RetrieveUriTemplate(m_Operation);
                // Throws if the operation has no URI template, since the constructor does not
                // accept null.
                UriTemplate uritemplate = new UriTemplate(uriTemplate);
                foreach (var part in inputMsg.Body.Parts)
                {
                    //Strip out anything in the URI Template so we don't display it twice in the help
                    string partNameUC = part.Name.ToUpperInvariant();
                    // UriTemplate variable names come back upper-cased, which is why the part name
                    // is upper-cased before it is compared.
                    if ((!uritemplate.PathSegmentVariableNames.Contains(partNameUC) && !uritemplate.QueryValueVariableNames.Contains(partNameUC)))
                    {
                        requestBodyTypeInformation.Append("\"");
                        requestBodyTypeInformation.Append(part.Name);
                        requestBodyTypeInformation.Append("\":");
                        requestBodyTypeInformation.Append("{ JSON serialized ");
                        if (part.Type.IsGenericType)
                        {
                            requestBodyTypeInformation.Append(part.Type.GetGenericTypeDefinition().Name);
                            requestBodyTypeInformation.Append(" of ");

                            // Generic arguments are written with no separator, so
                            // Dictionary<string,int> comes out as "Dictionary`2 of StringInt32".
                            foreach (var type in part.Type.GetGenericArguments())
                            {
                                requestBodyTypeInformation.Append(type.Name);

                            }
                        }
                        else
                        {
                            requestBodyTypeInformation.Append(part.Type.Name);
                        }
                        requestBodyTypeInformation.Append("}, ");
                    }
                }
                //Remove the last "," and empty space for the end 
                requestBodyTypeInformation.Length -= 1;
                // Removes the trailing ", ". If no part was appended, this instead cuts the "{ "
                // down to an empty string, giving "}", which falls to "None".
                requestBodyTypeInformation.Length -= 1;
                requestBodyTypeInformation.Append("}");
            }

            string resultingBody = requestBodyTypeInformation.ToString();
            // Anything of three characters or fewer counts as an empty body, so "None" is shown.
            return (resultingBody.Length > 3) ? resultingBody : "None";
        }



        /// <summary>
        /// Public entry point to the help generator
        /// </summary>
        /// <param name="description">Object containing the basic URL Type and needed mapping values</param>
        /// <returns></returns>
        public string GenerateHelp(HelpDescription description)
        {
            // The description argument is not used; the output depends only on the operation given
            // at construction.
            return GenerateHelpForOperation();

        }
    }
}
