/*
 * Runs REST calls for the client proxies. Each subclass method passes a lambda to
 * InvokeRestService, which builds a fresh WCF web channel, runs the lambda inside an operation
 * context under performance measurement, and closes the channel factory afterwards. Initialize
 * must run first, from the subclass constructor, so that the binding, base URI and relative path
 * exist when CreateRESTServiceProxy resolves the address. HTTP error replies become an
 * IaFaultException, an ApplicationException, or a response read from the error body. The factory
 * and channel live in instance fields and are replaced on every call, so concurrent calls on one
 * instance overwrite each other's channel.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Web;
using System.Runtime.Serialization.Json;
using ZalsaRen.InterAction.API.REST.Proxy.AuthProviders;
using System.Reflection;
using ZalsaRen.InterAction.API.Transport.Responses;
using ZalsaRen.InterAction.API.REST.Proxy.RestConsumer;
using ZalsaRen.InterAction.API.ServiceInfrastructure.Behaviors;
using System.ServiceModel.Description;
using ZalsaRen.InterAction.API.ServiceInfrastructure;
using System.Net;
using ZalsaRen.InterAction.API.ServiceInfrastructure.RestToolkit;
using System.IO;
using System.Security.Permissions;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Exceptions;
using ZalsaRen.InterAction.API.WebServer;

namespace ZalsaRen.InterAction.API.REST.Proxy
{
    public abstract class ProxyBase< TRESTServiceContract > where TRESTServiceContract : class
    {
        /// <summary>
        /// Subclasses supply this as a lambda over m_RESTService. The lambda is valid only while
        /// InvokeRestService runs it, because the channel is created just before the lambda is
        /// invoked.
        /// </summary>
        protected delegate ResponseType ServiceCaller< ResponseType >() where ResponseType : BaseResponse;

        private const string ContactApiAdministrator  = "Contact InterAction API system administrator.";
        private const string Uri_Suffix               = "/";

        /// <summary>
        /// Set by subclass constructors and passed to the VersionCheckClientBehavior that
        /// AddBehaviors adds to each operation.
        /// </summary>
        protected Version      ClientApiAssemblyVersion;
        protected string       ProxyForUserId;
        protected TRESTServiceContract m_RESTService;
        EndpointAddress        m_address;
        protected Binding      m_binding;
        private string         m_RelativeServicePath = string.Empty;
        /// <summary>
        /// Base URI from the settings. RetrieveUri appends a trailing slash to it in place the
        /// first time it resolves an address.
        /// </summary>
        private string         BaseApiPath;

        /// <summary>
        /// Set by each CreateRESTServiceProxy, then closed and nulled in InvokeRestService's
        /// finally block, so it holds a factory only during a call.
        /// </summary>
        protected WebChannelFactory< TRESTServiceContract > webChannelFactory;

        protected ResponseType InvokeRestService< ResponseType >( IConnection connection, ServiceCaller< ResponseType > caller ) where ResponseType : BaseResponse
        {
            // Under code access security this asserts unrestricted web access, so callers higher
            // on the stack need not hold WebPermission for the HTTP request.
            new System.Net.WebPermission ( PermissionState.Unrestricted ).Assert ();
            ResponseType response = null;

            Interface.Foundation.Common.PerformanceMeasure.PerformanceMeasure.Execute ( Interface.Foundation.Common.PerformanceMeasure.Layer.Proxy , "ProxyBase.InvokeRestService" , "InvokeRestService<ResponseType>(IConnection, ServiceCaller<ResponseType>)" , 
                () =>
                {
                    try
                    { 
                        string methodCalled = ( null != caller.Method )                               // might be null if using a delegate and the target is null
                                                      ? caller.Method.Name
                                                      : string.Empty;

                        // for an anonymous method use the name of the enclosing method
                        if ( false == string.IsNullOrWhiteSpace ( methodCalled ) && methodCalled.Contains ( "<" ) && methodCalled.Contains ( ">" ) )
                        {
                            // A lambda's method name has the form '<Enclosing>b__0_0'. For
                            // '<FindContactUpdates>b__0_0', startPos is 1 and '>' is at 19, so the
                            // substring of length 18 gives 'FindContactUpdates'.
                            int startPos  = methodCalled.IndexOf ( "<" ) + 1;
                            methodCalled  = methodCalled.Substring ( startPos , methodCalled.IndexOf ( ">" ) - startPos );
                        }

                        // Builds a new factory and channel for this call from the stored binding
                        // and resolved URI; the connection goes to the factory and to the
                        // behaviors.
                        CreateRESTServiceProxy( connection );

                        // Makes this channel's operation context current on the thread while the
                        // caller runs, so OperationContext.Current inside the call refers to this
                        // channel.
                        using ( new OperationContextScope( m_RESTService as IContextChannel ) )
                        {
                            // The inner measurement is named after the subclass method, e.g.
                            // 'ProxyBase.InvokeRestService -> FindContactUpdates'.
                            string executeName = string.Format ( "ProxyBase.InvokeRestService -> {0}" , methodCalled );

                            Interface.Foundation.Common.PerformanceMeasure.PerformanceMeasure.Execute ( executeName , executeName ,
                                () =>
                                {
                                    response = caller();
                                }
                            );
                        }

                        // Reached only on success. The catch path either throws or returns a
                        // deserialized error body without merging its performance data.
                        Interface.Foundation.Common.PerformanceMeasure.PerformanceMeasure.AppendToCurentMethod ( response.PerformanceData );
                    }
                    catch ( Exception ce ) when ( ce is CommunicationException || ce is WebException )
                    {
                        Stream responseData = null;

                        // Mono's HTTP channel throws the WebException of an error reply itself;
                        // .NET wraps it in a CommunicationException.
                        WebException webException = ce as WebException ?? ce.InnerException as WebException;

                        // Only HTTP error replies (ProtocolError) carry a body to read. Timeouts,
                        // connection failures and other communication errors are rethrown
                        // unchanged.
                        if ( null == webException || WebExceptionStatus.ProtocolError != webException.Status )
                        {
                            throw;
                        }

                        // With ProtocolError the exception's Response is the HTTP reply, so the
                        // cast relies on an HTTP transport.
                        var restResponse = (HttpWebResponse) webException.Response;
                        // Read into memory as .NET buffers error replies; Mono's stream has no
                        // length.
                        responseData = new MemoryStream ();
                        restResponse.GetResponseStream ().CopyTo ( responseData );
                        // Rewinds the copy so that the length checks and deserializers below read
                        // it from the start.
                        responseData.Position = 0;

                        // Either an advertised zero length or an empty copied body ends here. For
                        // example, a 500 reply with no content becomes 'No data ... - 500 '
                        // followed by the status description.
                        if ( 0 == restResponse.ContentLength || ( false == responseData.CanRead ) || 0 == responseData.Length )
                        {
                            throw new ApplicationException ( string.Concat ( "No data was retrieved from the server. The Server responded with HTTP Status Code - " , (int) restResponse.StatusCode , " " , restResponse.StatusDescription ) , ce );
                        }

                        if ( restResponse.StatusCode == HttpStatusCode.BadRequest )
                        {
                            // A 400 body is read as the server's fault contract and rethrown as
                            // IaFaultException carrying its error code, message and request id;
                            // other status codes fall through.
                            DataContractJsonSerializer serializerForFaultInfo = new DataContractJsonSerializer ( typeof ( BaseServiceServerFault ) ); 
                            BaseServiceServerFault     faultDetail            = serializerForFaultInfo.ReadObject( responseData ) as BaseServiceServerFault;
                            throw new IaFaultException ( new IaFaultReason( faultDetail.ErrorCode , faultDetail.ErrorMessage ) , faultDetail.RequestId );
                        }

                        // Any content type containing 'html' is reported with the whole body text
                        // inside the exception message.
                        if ( restResponse.ContentType.Contains ( "html" ) )
                        {
                            var reader = new StreamReader ( responseData );
                            var ae     = new ApplicationException ( "The InterAction REST API Server returned an unexpected HTML result. Review the response received to determine the cause of the problem. HTTP Status Code - " + (int) restResponse.StatusCode + Environment.NewLine + "The content received was :" + Environment.NewLine + reader.ReadToEnd () , ce );
                            throw ae;
                        }

                        try
                        {
                            // Every other error reply is deserialized as the expected response
                            // type. It is then returned to the caller like a normal result rather
                            // than thrown.
                            DataContractJsonSerializer serializerForResponse = new DataContractJsonSerializer ( typeof ( ResponseType ) );

                            response = (ResponseType) serializerForResponse.ReadObject ( responseData );
                        }
                        catch ( System.Runtime.Serialization.SerializationException se )
                        {
                            // A body that is not valid JSON for ResponseType is wrapped in a
                            // message that points the user to the API administrator.
                            throw new ApplicationException ( ContactApiAdministrator , se );
                        }
                        finally 
                        {
                            responseData?.Close();          // closing stream
                            responseData = null;
                        }
                    }
                    finally
                    {
                        // Runs on success and failure alike. Close is called only on an open
                        // factory, since closing a faulted communication object throws; nulling
                        // the field means each call needs a new CreateRESTServiceProxy.
                        if ( null != webChannelFactory && CommunicationState.Opened == webChannelFactory.State )
                        {
                            webChannelFactory.Close ();
                        }
                        webChannelFactory = null;
                    }
                } 
            );

            return response;
        }

        /// <summary>
        /// Builds the binding once per proxy from the base URI. Every channel factory created later
        /// reuses this binding.
        /// </summary>
        protected void Initialize ( ProxySettings settings )
        {
            BaseApiPath = settings.ApiRestBaseUri;

            m_binding = ProviderFactory.CreateBinding<TRESTServiceContract>( settings.ApiRestBaseUri );

            m_RelativeServicePath = settings.RelativeServiceUriPath;
        }

        /// <summary>
        /// Replaces both webChannelFactory and m_RESTService. The factory created here is closed
        /// only by InvokeRestService's finally block.
        /// </summary>
        public void CreateRESTServiceProxy ( IConnection connection )
        {
            Interface.Foundation.Common.PerformanceMeasure.PerformanceMeasure.Execute ( "ProxyBase.CreateRESTServiceProxy" , "CreateRESTServiceProxy(IConnection)" , 
                () =>
                { 
                    string uriOfRestServer = RetrieveUri ();
                    webChannelFactory      = CreateWebChannel ( connection , uriOfRestServer );
                    m_RESTService          = webChannelFactory.CreateChannel ();
                }
            );
        }

        protected virtual string RetrieveUri ()
        {
            // The trailing slash decides how the relative path resolves. A base ending '/api'
            // resolves 'AnalysisService.svc' next to 'api', replacing that segment, while '/api/'
            // resolves it beneath 'api'.
            if ( false == BaseApiPath.EndsWith ( Uri_Suffix ) )
            {
                BaseApiPath = BaseApiPath + Uri_Suffix;
            }

            Uri uri = new Uri ( new Uri ( BaseApiPath ) , m_RelativeServicePath );

            return uri.AbsoluteUri;
        }

        WebChannelFactory< TRESTServiceContract > CreateWebChannel ( IConnection connection , string uriOfRestServer )
        {
            // The stored binding is passed as a WebHttpBinding, and the connection travels with
            // the address into IaWebChannelFactory.
            var webChannelFactory = new IaWebChannelFactory< TRESTServiceContract > ( uriOfRestServer , connection , m_binding as WebHttpBinding );

            AddBehaviors ( webChannelFactory , connection );

            return webChannelFactory;
        }

        /// <summary>
        /// Adds behaviors to each contract operation. The version check is always added; the
        /// application-name and proxy-for behaviors only when the connection supplies those values;
        /// the reserved-id behavior only for the reserved CRM contract. One instance of each
        /// behavior is shared across all operations, and the optional ones are created on the first
        /// operation that needs them.
        /// </summary>
        internal void AddBehaviors ( IaWebChannelFactory< TRESTServiceContract > webChannelFactory , IConnection connection )
        {
            var versionCheckClientBehavior = new VersionCheckClientBehavior( ClientApiAssemblyVersion );
            ProxyForClientBehavior    proxyForClientBehavior    = null;
            // Created for every contract, although only the reserved CRM contract has it added
            // below.
            var reservedIdBehavior         = new ReservedIdAdditionBehavior( connection );
            ApplicationNameBehavior   applicationNameBehavior   = null;

            foreach ( OperationDescription operation in webChannelFactory.Endpoint.Contract.Operations )
            {
                SetMaxObjectsInGraph ( operation );

                AddClientVersionBehavior ( operation , versionCheckClientBehavior );

                if ( null != connection && false == string.IsNullOrWhiteSpace( connection.CallerAppName ) )
                {
                    if ( null == applicationNameBehavior )
                    {
                        applicationNameBehavior = new ApplicationNameBehavior( connection.CallerAppName );
                    }

                    AddApplicationNameBehavior( operation , applicationNameBehavior );
                }

                // Uses IsNullOrEmpty, so a whitespace-only ProxyUserId still adds the proxy-for
                // behavior, unlike the CallerAppName check above.
                if ( null != connection && false == string.IsNullOrEmpty ( connection.ProxyUserId ) )
                {
                    if ( null == proxyForClientBehavior )
                    {
                        proxyForClientBehavior = new ProxyForClientBehavior ( connection.ProxyUserId );
                    }

                    AddProxyForBehavior ( operation , proxyForClientBehavior );
                }

                // True when the contract is IReservedCRMService or an interface it inherits, which
                // covers ReservedCRMProxy.
                if ( typeof ( TRESTServiceContract ).IsAssignableFrom ( typeof ( IReservedCRMService ) ) )
                {
                    AddReservedIdBehavior ( operation , reservedIdBehavior );
                }
            }
        }

        /// <summary>
        /// Lifts the serializer's object count limit so large result sets are not rejected. Mono's
        /// contract description has no DataContractSerializerOperationBehavior (adding one makes
        /// its web formatter write XML into JSON bodies), and there is nothing to lift.
        /// </summary>
        void SetMaxObjectsInGraph( OperationDescription operation )
        {
            DataContractSerializerOperationBehavior dataContractSerializerOperationBehavior = operation.Behaviors.Find< DataContractSerializerOperationBehavior > ();
            if ( null != dataContractSerializerOperationBehavior )
            {
                dataContractSerializerOperationBehavior.MaxItemsInObjectGraph = Int32.MaxValue;
            }
        }

        /// <summary>
        /// Operation behaviors are keyed by type, so adding a second behavior of the same type
        /// throws. Each call builds a new factory whose operations AddBehaviors visits once, so
        /// each behavior type is added once per operation.
        /// </summary>
        void AddClientVersionBehavior ( OperationDescription operation , VersionCheckClientBehavior versionCheckClientBehavior )
        {
            operation.Behaviors.Add ( versionCheckClientBehavior );
        }

        void AddProxyForBehavior ( OperationDescription operation , ProxyForClientBehavior proxyForClientBehavior )
        {
            operation.Behaviors.Add ( proxyForClientBehavior );
        }

        void AddReservedIdBehavior ( OperationDescription operation , ReservedIdAdditionBehavior reservedIdBehavior )
        {
            operation.Behaviors.Add ( reservedIdBehavior );
        }

        void AddApplicationNameBehavior ( OperationDescription operation , ApplicationNameBehavior applicationNameBehavior )
        { 
            operation.Behaviors.Add ( applicationNameBehavior );
        }
    }
}
