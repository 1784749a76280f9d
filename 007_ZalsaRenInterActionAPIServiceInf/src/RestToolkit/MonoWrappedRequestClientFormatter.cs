/*
 * Builds WCF request messages for wrapped web operations by hand and leaves replies to the base
 * formatter. SerializeRequest walks the operation's request parts alongside the parameter array.
 * Parts named in the URI template are bound into the endpoint address, and the rest go to
 * WrappedBodyWriter, which serializes them with DataContractSerializer when the message body is
 * written.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Xml;

namespace ZalsaRen.InterAction.API.ServiceInfrastructure.RestToolkit
{
    /// <summary>
    /// Client request formatter for wrapped requests on Mono, whose web formatter sends only one
    /// bare body parameter and whose HTTP channel labels every body application/xml. The URI
    /// template variables go into the address; the other parameters are written, as WCF wraps
    /// them, inside an element named after the operation, in XML to match that label.
    /// </summary>
    internal class MonoWrappedRequestClientFormatter : IClientMessageFormatter
    {
        private readonly IClientMessageFormatter m_BaseFormatter;
        private readonly OperationDescription m_Operation;
        private readonly ServiceEndpoint m_Endpoint;
        private readonly UriTemplate m_Template;
        private readonly string m_Method;
        private readonly QueryStringConverter m_Converter;

        public MonoWrappedRequestClientFormatter(IClientMessageFormatter baseFormatter, OperationDescription operation, ServiceEndpoint endpoint,
                                                 string uriTemplate, string method, QueryStringConverter converter)
        {
            m_BaseFormatter = baseFormatter;
            m_Operation = operation;
            m_Endpoint = endpoint;
            // Without a template the operation name is the whole relative path, so an operation
            // Foo is sent to the endpoint address plus /Foo.
            m_Template = new UriTemplate(uriTemplate ?? operation.Name);
            m_Method = method ?? "POST";
            m_Converter = converter;
        }

        public Message SerializeRequest(MessageVersion messageVersion, object[] parameters)
        {
            var uriValues = new Dictionary<string, string>();
            var bodyParts = new List<KeyValuePair<MessagePartDescription, object>>();
            var parts = m_Operation.Messages[0].Body.Parts;
            for (int i = 0; i < parts.Count; i++)
            {
                // UriTemplate keeps its variable names upper-cased, so the part name is
                // upper-cased before the lookup: part taskId becomes TASKID and matches
                // /Task/{taskId}.
                string name = parts[i].Name.ToUpperInvariant();
                if (m_Template.PathSegmentVariableNames.Contains(name) || m_Template.QueryValueVariableNames.Contains(name))
                {
                    // Parameter i belongs to part i, so parts and parameters must share one order.
                    // Null stays null; other values go through the converter for the part's type,
                    // so an int 5 becomes 5.
                    uriValues[name] = parameters[i] == null ? null : m_Converter.ConvertValueToString(parameters[i], parts[i].Type);
                }
                else
                {
                    bodyParts.Add(new KeyValuePair<MessagePartDescription, object>(parts[i], parameters[i]));
                }
            }

            // The writer keeps references to the parameter objects and serializes them only when
            // the message is written.
            Message message = Message.CreateMessage(messageVersion, (string)null, new WrappedBodyWriter(m_Operation, bodyParts));
            // Example: template /Task/{taskId} with TASKID 42 sends the request to the endpoint
            // address followed by /Task/42.
            message.Headers.To = m_Template.BindByName(m_Endpoint.Address.Uri, uriValues);
            message.Properties.Add(HttpRequestMessageProperty.Name, new HttpRequestMessageProperty { Method = m_Method });
            // Tells the web encoder to emit the body as XML, the form WrappedBodyWriter writes.
            message.Properties.Add(WebBodyFormatMessageProperty.Name, new WebBodyFormatMessageProperty(WebContentFormat.Xml));
            return message;
        }

        public object DeserializeReply(Message message, object[] parameters)
        {
            return m_BaseFormatter.DeserializeReply(message, parameters);
        }

        private class WrappedBodyWriter : BodyWriter
        {
            private readonly OperationDescription m_Operation;
            private readonly List<KeyValuePair<MessagePartDescription, object>> m_Parts;

            /// <summary>
            /// Passing true marks the body as buffered, so it can be written more than once, as
            /// when the message is copied.
            /// </summary>
            public WrappedBodyWriter(OperationDescription operation, List<KeyValuePair<MessagePartDescription, object>> parts)
                : base(true)
            {
                m_Operation = operation;
                m_Parts = parts;
            }

            protected override void OnWriteBodyContents(XmlDictionaryWriter writer)
            {
                string ns = m_Operation.DeclaringContract.Namespace;
                writer.WriteStartElement(m_Operation.Name, ns);
                foreach (var part in m_Parts)
                {
                    // Each part becomes a child named after the part, in the contract namespace
                    // and in parameter order, e.g.
                    // <UpdateTask><taskData>…</taskData></UpdateTask>.
                    new DataContractSerializer(part.Key.Type, part.Key.Name, ns).WriteObject(writer, part.Value);
                }
                writer.WriteEndElement();
            }
        }
    }
}
