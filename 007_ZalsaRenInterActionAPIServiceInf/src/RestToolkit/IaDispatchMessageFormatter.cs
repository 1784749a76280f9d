/*
 * Routes request deserialization between two wrapped formatters by HTTP method. POST, matched
 * case-insensitively, goes to the post formatter, and every other method, such as GET or DELETE,
 * goes to the get formatter. Replies are always serialized by the post formatter, whatever the
 * request method was.
 */
using System;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Web;

namespace ZalsaRen.InterAction.API.ServiceInfrastructure.RestToolkit
{
    public class IaDispatchMessageFormatter : IDispatchMessageFormatter
    {
        private IDispatchMessageFormatter m_DefaultPostFormatter { get; set; }
        private IDispatchMessageFormatter m_GetDefaultFormatter { get; set; }

        public IaDispatchMessageFormatter(IDispatchMessageFormatter defaultPostFormatter, IDispatchMessageFormatter defaultGetFormatter)
        {
            m_DefaultPostFormatter = defaultPostFormatter;
            m_GetDefaultFormatter = defaultGetFormatter;
        }


        private IDispatchMessageFormatter GetMessageFormatter(Message message)
        {
            // Reads the method from the HTTP request property attached to the message; a
            // lower-case "post" also counts as POST.
            bool isPost = string.Equals(((HttpRequestMessageProperty)message.Properties[HttpRequestMessageProperty.Name]).Method, "POST", StringComparison.InvariantCultureIgnoreCase);
            if (!isPost)
            {
                return m_GetDefaultFormatter;
            }
            return m_DefaultPostFormatter;
        }

        public void DeserializeRequest(Message message, object[] parameters)
        {
            GetMessageFormatter(message).DeserializeRequest(message, parameters);
        }

        public Message SerializeReply(MessageVersion messageVersion, object[] parameters, object result)
        {
            return m_DefaultPostFormatter.SerializeReply(messageVersion, parameters, result);
        }
    }
}
