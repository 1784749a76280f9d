/*
 * Builds the server's request pipeline, and the client's request formatter, by wrapping the
 * formatters, inspectors and selector that WebHttpBehavior creates. On dispatch, the existing
 * inspectors are wrapped so that an exception is stored on the message instead of thrown.
 * IaOperationSelector then runs first, both as an inspector and as the selector, and picks one of
 * three targets: the help operation, an [IaWebInvoke] GET form, or the normal route. The request
 * formatter throws any stored exception before it reads arguments, and IaErrorHandler turns it
 * into a 400 JSON fault. All of these steps share state only through message properties.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.Serialization.Json;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Web;
using System.Xml;
using ZalsaRen.InterAction.API.Common.Exceptions;
using ZalsaRen.InterAction.API.Core;
using ZalsaRen.InterAction.API.Core.Logging;
using ZalsaRen.InterAction.API.ServiceInfrastructure.Behaviors.Authentication;

namespace ZalsaRen.InterAction.API.ServiceInfrastructure.RestToolkit
{
    /// <summary>
    /// The REST endpoint behavior of the server (and of the client channel): JSON formatters with the
    /// x-ln reply headers, help pages, a 404 page for unknown URIs and faults as 400 with a JSON
    /// BaseServiceServerFault body.
    /// </summary>
    public class IaWebHttpBehavior : WebHttpBehavior
    {
        /// <summary>
        /// On Mono, wrapped requests, and requests whose parameters all go in the URI (an empty body, which Mono's JSON
        /// writer cannot write), are written by MonoWrappedRequestClientFormatter.
        /// </summary>
        protected override IClientMessageFormatter GetRequestClientFormatter(OperationDescription operationDescription, ServiceEndpoint endpoint)
        {
            IClientMessageFormatter formatter = base.GetRequestClientFormatter(operationDescription, endpoint);
            var invoke = operationDescription.Behaviors.Find<WebInvokeAttribute>();
            // The base formatter is kept off Mono, without a WebInvoke, or for a Bare or
            // WrappedResponse body where some part is missing from the template. For example,
            // "items/{id}" with the single part "id" gets the Mono formatter even when Bare. The
            // check compares upper-cased text, so "{ID}" and "{id}" match.
            if (Type.GetType("Mono.Runtime") == null || invoke == null ||
                (invoke.BodyStyle != WebMessageBodyStyle.WrappedRequest && invoke.BodyStyle != WebMessageBodyStyle.Wrapped
                 && operationDescription.Messages[0].Body.Parts.Any(p => !(invoke.UriTemplate ?? string.Empty).ToUpperInvariant().Contains("{" + p.Name.ToUpperInvariant() + "}"))))
            {
                return formatter;
            }
            return new MonoWrappedRequestClientFormatter(formatter, operationDescription, endpoint, invoke.UriTemplate, invoke.Method, GetQueryStringConverter(operationDescription));
        }

        protected override IDispatchMessageFormatter GetReplyDispatchFormatter(OperationDescription operationDescription, ServiceEndpoint endpoint)
        {
            // Every reply of the endpoint goes through IaReplyMsgFormatter, which wraps the
            // formatter the base behavior would use.
            return new IaReplyMsgFormatter(base.GetReplyDispatchFormatter(operationDescription, endpoint));
        }

        protected override IDispatchMessageFormatter GetRequestDispatchFormatter(OperationDescription operationDescription, ServiceEndpoint endpoint)
        {
            IDispatchMessageFormatter formatter = base.GetRequestDispatchFormatter(operationDescription, endpoint);
            var invoke = operationDescription.Behaviors.Find<WebInvokeAttribute>();
            // Only wrapped request bodies replace the base formatter. The template falls back to
            // the operation name when the WebInvoke gives none.
            if (invoke != null && (invoke.BodyStyle == WebMessageBodyStyle.WrappedRequest || invoke.BodyStyle == WebMessageBodyStyle.Wrapped))
            {
                formatter = new WrappedRequestFormatter(operationDescription, new UriTemplate(invoke.UriTemplate ?? operationDescription.Name), endpoint.ListenUri, GetQueryStringConverter(operationDescription));
            }
            // Without [IaWebInvoke], the same formatter is passed as both arguments.
            IDispatchMessageFormatter getFormatter = GetIaWebInvoke(operationDescription) != null ? new QueryFormatter(operationDescription, formatter) : formatter;
            // DeferredFaultFormatter is outermost, so a stored inspector exception is thrown
            // before either inner formatter reads the message.
            return new DeferredFaultFormatter(new IaDispatchMessageFormatter(formatter, getFormatter));
        }

        public override void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
            // The base call must come first: it creates the inspectors and the selector that the
            // following steps wrap and replace.
            base.ApplyDispatchBehavior(endpoint, endpointDispatcher);

            DispatchRuntime runtime = endpointDispatcher.DispatchRuntime;
            // Only the inspectors present at this point are wrapped. The selector is inserted
            // afterwards and is not wrapped, so an exception it throws is not deferred.
            for (int i = 0; i < runtime.MessageInspectors.Count; i++)
            {
                runtime.MessageInspectors[i] = new DeferredFaultInspector(runtime.MessageInspectors[i]);
            }
            // The help selector receives the original selector, and the same original selector is
            // also the fallback for normal routes.
            var selector = new IaOperationSelector(new IaHelpOperationSelector(endpoint, runtime.OperationSelector), runtime.OperationSelector);
            foreach (OperationDescription operation in endpoint.Contract.Operations)
            {
                IaWebInvokeAttribute getForm = GetIaWebInvoke(operation);
                if (getForm != null)
                {
                    // Operations are registered in contract order, and SelectGetForm returns the
                    // first template that matches.
                    selector.GetForms.Add(Tuple.Create(new UriTemplate(getForm.UriTemplate), operation.Name));
                }
            }
            // Set before the selector is installed, because GET-form templates are matched
            // relative to the listen URI.
            selector.BaseAddress = endpoint.ListenUri;
            runtime.OperationSelector = selector;
            // Index 0 makes selection, and the properties it puts on the message, happen before
            // the HMAC inspector runs.
            runtime.MessageInspectors.Insert(0, selector);

            // With DeserializeRequest and SerializeReply off, the help invoker takes and returns
            // the Message itself. StreamReplyInvoker relies on this when it casts the result.
            var helpOperation = new DispatchOperation(runtime, IaHelpInvoker.OperationName, null, null)
            {
                Invoker = new StreamReplyInvoker(new IaHelpInvoker(endpoint)),
                DeserializeRequest = false,
                SerializeReply = false
            };
            runtime.Operations.Add(helpOperation);
            // A URI that no selector matches is answered by UnexpectedUriOperation.
            runtime.UnhandledDispatchOperation.Invoker = new UnexpectedUriOperation();
        }

        protected override void AddServerErrorHandlers(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
            // The base method is not called, so IaErrorHandler is the only handler this behavior
            // adds.
            endpointDispatcher.ChannelDispatcher.ErrorHandlers.Add(new IaErrorHandler());
        }

        /// <summary>
        /// Set by DeferredFaultInspector and read by DeferredFaultFormatter on the same message.
        /// </summary>
        private const string DeferredFaultKey = "IaDeferredFault";
        /// <summary>
        /// Written by SelectGetForm and read by QueryFormatter; its presence marks a request that
        /// was routed to a GET form.
        /// </summary>
        private const string UriTemplateMatchResultsKey = "UriTemplateMatchResults";

        private static IaWebInvokeAttribute GetIaWebInvoke(OperationDescription operation)
        {
            // SyncMethod is null for an operation that has only an async method. The contract type
            // is then searched by the operation's name.
            MethodInfo method = operation.SyncMethod ?? operation.DeclaringContract.ContractType.GetMethod(operation.Name);
            // The lookup includes inherited attributes, matching Inherited = true on the
            // attribute.
            return method == null ? null : (IaWebInvokeAttribute)Attribute.GetCustomAttribute(method, typeof(IaWebInvokeAttribute), true);
        }

        /// <summary>
        /// Reads the arguments of the [IaWebInvoke] GET form from the matched URI: simple values as they are,
        /// others as JSON.
        /// </summary>
        private class QueryFormatter : IDispatchMessageFormatter
        {
            private readonly OperationDescription m_Operation;
            private readonly QueryStringConverter m_Converter = new QueryStringConverter();
            private readonly IDispatchMessageFormatter m_Fallback;

            public QueryFormatter(OperationDescription operation, IDispatchMessageFormatter fallback)
            {
                m_Operation = operation;
                m_Fallback = fallback;
            }

            public void DeserializeRequest(Message message, object[] parameters)
            {
                object matched;
                // With no stored match, the request was not selected as a GET form, so the normal
                // formatter reads it.
                if (!message.Properties.TryGetValue(UriTemplateMatchResultsKey, out matched))
                {
                    // A request without a query string is the operation's own form (the GET form was not selected).
                    m_Fallback.DeserializeRequest(message, parameters);
                    return;
                }
                var match = (UriTemplateMatch)matched;
                foreach (MessagePartDescription part in m_Operation.Messages[0].Body.Parts)
                {
                    // BoundVariables holds both path and query variables of the template. A part
                    // the URI does not supply keeps its allocated default.
                    string value = match.BoundVariables[part.Name];
                    if (value == null)
                    {
                        continue;
                    }
                    // Types the converter supports are parsed as text, for example "5" becomes an
                    // int 5. Other types are read as UTF-8 JSON, so "{\"Id\":1}" fills a data
                    // contract.
                    parameters[part.Index] = m_Converter.CanConvert(part.Type)
                        ? m_Converter.ConvertStringToValue(value, part.Type)
                        : new DataContractJsonSerializer(part.Type).ReadObject(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(value)));
                }
            }

            public Message SerializeReply(MessageVersion messageVersion, object[] parameters, object result)
            {
                // The reply is serialized by the reply formatter, so this formatter handles
                // requests only.
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Reads the URI template variables and each part of a wrapped body, as JSON or as the XML
        /// MonoWrappedRequestClientFormatter writes (Mono's own formatter reads one part only).
        /// </summary>
        private class WrappedRequestFormatter : IDispatchMessageFormatter
        {
            private readonly OperationDescription m_Operation;
            private readonly UriTemplate m_Template;
            private readonly Uri m_BaseAddress;
            private readonly QueryStringConverter m_Converter;

            public WrappedRequestFormatter(OperationDescription operation, UriTemplate template, Uri baseAddress, QueryStringConverter converter)
            {
                m_Operation = operation;
                m_Template = template;
                m_BaseAddress = baseAddress;
                m_Converter = converter;
            }

            public void DeserializeRequest(Message message, object[] parameters)
            {
                MessagePartDescriptionCollection parts = m_Operation.Messages[0].Body.Parts;
                // Match returns null when the URI does not fit the template. The null-conditional
                // below then leaves every URI part unset.
                UriTemplateMatch match = m_Template.Match(m_BaseAddress, message.Headers.To);
                foreach (MessagePartDescription part in parts)
                {
                    string value = match?.BoundVariables[part.Name];
                    if (value != null)
                    {
                        // No CanConvert check is made here, so a template variable of a type the
                        // converter cannot parse throws. DeferredFaultFormatter turns that into a
                        // fault.
                        parameters[part.Index] = m_Converter.ConvertStringToValue(value, part.Type);
                    }
                }
                // A request whose arguments are all in the URI has no body to read.
                if (message.IsEmpty)
                {
                    return;
                }
                object format;
                // Anything not marked as JSON is read as the XML MonoWrappedRequestClientFormatter
                // writes, in the contract's namespace.
                bool json = message.Properties.TryGetValue(WebBodyFormatMessageProperty.Name, out format) && ((WebBodyFormatMessageProperty)format).Format == WebContentFormat.Json;
                using (XmlDictionaryReader reader = message.GetReaderAtBodyContents())
                {
                    // Steps into the wrapper element; each child element is one part, named after
                    // it.
                    reader.ReadStartElement();
                    while (reader.IsStartElement())
                    {
                        // A child with no matching part name is skipped. A body part read here
                        // overwrites a URI value with the same name.
                        MessagePartDescription part = System.Linq.Enumerable.FirstOrDefault(parts, p => p.Name == reader.LocalName);
                        if (part == null)
                        {
                            reader.Skip();
                            continue;
                        }
                        // The part name is given as the root name, so the serializer reads exactly
                        // that element and moves the reader past it.
                        parameters[part.Index] = json ? new DataContractJsonSerializer(part.Type, part.Name).ReadObject(reader)
                            : new System.Runtime.Serialization.DataContractSerializer(part.Type, part.Name, m_Operation.DeclaringContract.Namespace).ReadObject(reader);
                    }
                }
            }

            public Message SerializeReply(MessageVersion messageVersion, object[] parameters, object result)
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// A request refused by a message inspector (HMAC) is failed when its arguments are read, where every
        /// host (Mono's included, which drops inspector exceptions) hands the exception to the error handler.
        /// </summary>
        private class DeferredFaultInspector : IDispatchMessageInspector
        {
            private readonly IDispatchMessageInspector m_Inner;

            public DeferredFaultInspector(IDispatchMessageInspector inner)
            {
                m_Inner = inner;
            }

            public object AfterReceiveRequest(ref Message request, System.ServiceModel.IClientChannel channel, System.ServiceModel.InstanceContext instanceContext)
            {
                try
                {
                    return m_Inner.AfterReceiveRequest(ref request, channel, instanceContext);
                }
                catch (Exception ex)
                {
                    // The exception is stored on the request and the call returns normally, so
                    // every host reaches the formatter, which throws it there.
                    request.Properties[DeferredFaultKey] = ex;
                    return null;
                }
            }

            public void BeforeSendReply(ref Message reply, object correlationState)
            {
                // Replies pass through unchanged; only the receive side is deferred.
                m_Inner.BeforeSendReply(ref reply, correlationState);
            }
        }

        private class DeferredFaultFormatter : IDispatchMessageFormatter
        {
            private readonly IDispatchMessageFormatter m_Inner;

            public DeferredFaultFormatter(IDispatchMessageFormatter inner)
            {
                m_Inner = inner;
            }

            public void DeserializeRequest(Message message, object[] parameters)
            {
                object fault;
                // A stored fault is thrown before any argument is read. IaErrorHandler unwraps
                // this one level of TargetInvocationException.
                if (message.Properties.TryGetValue(DeferredFaultKey, out fault))
                {
                    // Mono passes only invocation exceptions on to the error handlers.
                    throw new TargetInvocationException((Exception)fault);
                }
                try
                {
                    // The filter keeps a TargetInvocationException from being wrapped twice,
                    // because the error handler unwraps only once.
                    m_Inner.DeserializeRequest(message, parameters);
                }
                catch (Exception ex) when (!(ex is TargetInvocationException))
                {
                    // A body that cannot be read (a required member missing) is answered as a fault too.
                    throw new TargetInvocationException(ex);
                }
            }

            public Message SerializeReply(MessageVersion messageVersion, object[] parameters, object result)
            {
                // Replies are passed through; this wrapper acts on requests only.
                return m_Inner.SerializeReply(messageVersion, parameters, result);
            }
        }

        /// <summary>
        /// Re-reads a raw reply (bytes in a Binary element) through the web message encoder, so the reply is
        /// in the raw form every WCF host, Mono's included, can write.
        /// </summary>
        private class StreamReplyInvoker : IOperationInvoker
        {
            /// <summary>
            /// The mapper reports every content type as Raw, so ReadMessage produces a raw-body
            /// message whatever the content type. One encoder is shared by all instances.
            /// </summary>
            private static readonly MessageEncoder RawEncoder = new WebMessageEncodingBindingElement { ContentTypeMapper = new RawContentTypeMapper() }.CreateMessageEncoderFactory().Encoder;
            private readonly IOperationInvoker m_Inner;

            public StreamReplyInvoker(IOperationInvoker inner)
            {
                m_Inner = inner;
            }

            public bool IsSynchronous => true;

            public object[] AllocateInputs() => m_Inner.AllocateInputs();

            public object Invoke(object instance, object[] inputs, out object[] outputs)
            {
                // The help invoker runs without reply serialization, so its result is a Message.
                var reply = (Message)m_Inner.Invoke(instance, inputs, out outputs);
                object format;
                // Only replies marked Raw are rebuilt; replies in any other format are returned as
                // they are.
                if (!reply.Properties.TryGetValue(WebBodyFormatMessageProperty.Name, out format) || ((WebBodyFormatMessageProperty)format).Format != WebContentFormat.Raw)
                {
                    return reply;
                }
                byte[] body;
                using (XmlDictionaryReader reader = reply.GetReaderAtBodyContents())
                {
                    // The raw body is stored base64-encoded in the single body element.
                    body = reader.ReadElementContentAsBase64();
                }
                // The content type comes from the current outgoing response, and the same value is
                // written back to the response headers below.
                string contentType = WebOperationContext.Current.OutgoingResponse.ContentType;
                // int.MaxValue sets no practical limit on header size.
                Message rawReply = RawEncoder.ReadMessage(new MemoryStream(body), int.MaxValue, contentType);
                var httpResponse = (HttpResponseMessageProperty)reply.Properties[HttpResponseMessageProperty.Name];
                httpResponse.Headers[HttpResponseHeader.ContentType] = contentType;
                // Copying the format and the HTTP response property keeps the status, the headers
                // and the Raw marking on the rebuilt message.
                rawReply.Properties[WebBodyFormatMessageProperty.Name] = format;
                rawReply.Properties[HttpResponseMessageProperty.Name] = httpResponse;
                return rawReply;
            }

            /// <summary>
            /// IsSynchronous is true, so the dispatcher calls Invoke and not this asynchronous
            /// pair.
            /// </summary>
            public IAsyncResult InvokeBegin(object instance, object[] inputs, AsyncCallback callback, object state) => throw new NotSupportedException();

            public object InvokeEnd(object instance, out object[] outputs, IAsyncResult result) => throw new NotSupportedException();
        }

        private class RawContentTypeMapper : WebContentTypeMapper
        {
            /// <summary>
            /// Every content type, JSON included, is treated as raw bytes.
            /// </summary>
            public override WebContentFormat GetMessageFormatForContentType(string contentType) => WebContentFormat.Raw;
        }

        /// <summary>
        /// Help URIs first, then the endpoint's own routes. It also runs as the first message inspector, so the
        /// properties selection puts on the message (UriMatched, HelpDescription) are there for the HMAC
        /// inspector on hosts that select the operation after the inspectors (Mono); the choice is made once.
        /// </summary>
        private class IaOperationSelector : IDispatchOperationSelector, IDispatchMessageInspector
        {
            private const string SelectedOperationKey = "IaSelectedOperation";
            private const string UriMatchedKey = "UriMatched";
            /// <summary>
            /// Filled in ApplyDispatchBehavior, together with BaseAddress, before any request
            /// arrives.
            /// </summary>
            public readonly System.Collections.Generic.List<Tuple<UriTemplate, string>> GetForms = new System.Collections.Generic.List<Tuple<UriTemplate, string>>();
            public Uri BaseAddress;
            private readonly IDispatchOperationSelector m_Help;
            private readonly IDispatchOperationSelector m_Routes;

            public IaOperationSelector(IDispatchOperationSelector help, IDispatchOperationSelector routes)
            {
                m_Help = help;
                m_Routes = routes;
            }

            public string SelectOperation(ref Message message)
            {
                object selected;
                // The first call stores its choice on the message. The later call as the selector
                // returns the same operation without matching again, even when the stored value is
                // null.
                if (message.Properties.TryGetValue(SelectedOperationKey, out selected))
                {
                    return (string)selected;
                }
                // The order is help URIs first, then GET forms, then the endpoint's own routes.
                string operation = m_Help.SelectOperation(ref message) ?? SelectGetForm(message) ?? m_Routes.SelectOperation(ref message);
                message.Properties[SelectedOperationKey] = operation;
                object uriMatched;
                // Only a non-bool value is replaced. When the key is absent, it stays absent.
                if (message.Properties.TryGetValue(UriMatchedKey, out uriMatched) && !(uriMatched is bool))
                {
                    // Mono marks a matched URI with an object, the .NET Framework with true.
                    message.Properties[UriMatchedKey] = true;
                }
                return operation;
            }

            private string SelectGetForm(Message message)
            {
                var http = message.Properties[HttpRequestMessageProperty.Name] as HttpRequestMessageProperty;
                // Only GET requests can select a GET form; any other method goes to the routes.
                if (http == null || http.Method != "GET")
                {
                    return null;
                }
                foreach (var getForm in GetForms)
                {
                    UriTemplateMatch match = getForm.Item1.Match(BaseAddress, message.Headers.To);
                    // A match must carry at least one query parameter. For example,
                    // "items?filter={filter}" selects the GET form for "items?filter=x", but not
                    // for plain "items", which goes to the normal route.
                    if (match != null && match.QueryParameters.Count > 0)
                    {
                        message.Properties[UriTemplateMatchResultsKey] = match;
                        message.Properties[UriMatchedKey] = true;
                        return getForm.Item2;
                    }
                }
                return null;
            }

            public object AfterReceiveRequest(ref Message request, System.ServiceModel.IClientChannel channel, System.ServiceModel.InstanceContext instanceContext)
            {
                // Running the selection here fills the cache before the HMAC inspector runs; no
                // correlation state is needed.
                SelectOperation(ref request);
                return null;
            }

            public void BeforeSendReply(ref Message reply, object correlationState)
            {
            }
        }

        /// <summary>
        /// An exception carrying an error code becomes a 400 reply whose JSON body is a BaseServiceServerFault,
        /// the form the client reads back; administrators are notified as configured.
        /// </summary>
        private class IaErrorHandler : IErrorHandler
        {
            public bool HandleError(Exception error)
            {
                // Returning true tells WCF the error is handled, so it does not abort the session
                // or channel.
                return true;
            }

            public void ProvideFault(Exception error, MessageVersion version, ref Message fault)
            {
                // Only one level is unwrapped, which is the wrapping DeferredFaultFormatter adds.
                if (error is TargetInvocationException && error.InnerException != null)
                {
                    error = error.InnerException;
                }
                // The code is taken from the first available source, in this order:
                // IHasSimpleErrorText, then IHasErrorTextWithParameters, then the ErrorCode of a
                // FaultException detail, and NotSet when none applies.
                var errorCode = error as IHasSimpleErrorText;
                var errorWithParameters = error as IHasErrorTextWithParameters;
                // A typed fault (FaultException<T>) carries its code in the detail's ErrorCode.
                object faultDetail = error is System.ServiceModel.FaultException ? error.GetType().GetProperty("Detail")?.GetValue(error, null) : null;
                // A detail without an int ErrorCode property gives null here, so the NotSet
                // default is used.
                var faultCode = faultDetail?.GetType().GetProperty("ErrorCode")?.GetValue(faultDetail, null) as int?;
                var detail = new BaseServiceServerFault
                {
                    ErrorCode = errorCode != null ? errorCode.ErrorCode : errorWithParameters != null ? errorWithParameters.ErrorCode : faultCode ?? Common.ErrorCode.NotSet,
                    ErrorMessage = error.Message,
                    RequestId = CoreRequest.CurrentInstance != null ? CoreRequest.CurrentInstance.RequestId : Guid.Empty.ToString(),
                    ExceptionHandled = error
                };

                // The body is a BaseServiceServerFault serialized as JSON, with no action.
                fault = Message.CreateMessage(version, null, detail, new DataContractJsonSerializer(typeof(BaseServiceServerFault)));
                fault.Properties.Add(WebBodyFormatMessageProperty.Name, new WebBodyFormatMessageProperty(WebContentFormat.Json));
                // Every fault gets status 400, whatever its error code.
                var httpResponse = new HttpResponseMessageProperty { StatusCode = HttpStatusCode.BadRequest };
                httpResponse.Headers[HttpResponseHeader.ContentType] = "application/json";
                fault.Properties.Add(HttpResponseMessageProperty.Name, httpResponse);

                // A failure while notifying administrators is logged with the request id and
                // swallowed, so the fault reply is still sent.
                try
                {
                    BehaviorHelper.NotifyAdminAboutError(detail);
                }
                catch (Exception ex)
                {
                    Logger.LogException("NotifyAdminAboutError", detail.RequestId, ex);
                }
            }
        }
    }
}
