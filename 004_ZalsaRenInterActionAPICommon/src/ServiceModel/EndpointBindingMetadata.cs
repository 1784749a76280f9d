/*
 * Describes WCF binding settings for basic, WS and web HTTP bindings, each with reader quotas and
 * security, and keeps one process-wide instance created lazily under a lock. On first use
 * GetInstance calls Load, which reads the ServiceModelOverrideURL app setting and, if it is
 * present, loads XML from that location into RawXml. When RawXml is non-empty the instance is
 * deserialized from it; otherwise every value comes from the nested classes' constructors. Clear
 * drops both the cached instance and RawXml so the next GetInstance loads again.
 * GetXmlFromInstance and CreateInstanceFromXml turn an instance into text and back, and
 * CreateInstanceFromXml also replaces the cached instance.
 */
using System;
using System.Xml;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Security;
using System.Configuration;
using System.Xml.XPath;
using System.Xml.Xsl;

namespace ZalsaRen.InterAction.API.Common.ServiceModel
{
    public class EndpointBindingMetadata
    {
        /// <summary>
        /// BasicHttpBinding and WebHttpBinding are aliases with the same values as BasicHttp and
        /// WebHttp, so either spelling parses to the same value. DefaultBinding has no initializer,
        /// so it starts as BasicHttp, the zero value.
        /// </summary>
        public enum BindingType
        {
            BasicHttp,
            WsHttp,
            WebHttp,
            BasicHttpBinding = BasicHttp,
            WebHttpBinding = WebHttp
        }

        /// <summary>
        /// Cached result shared by every GetInstance caller; Clear and CreateInstanceFromXml also
        /// assign it.
        /// </summary>
        private static EndpointBindingMetadata m_instance;

        #region Construction

        public EndpointBindingMetadata()
        {
            //// Set the defaults whenever a new instance is created so that we can mutate the data
            //// from an external configuration source, i.e. the default & derivation process is NOT limited to simply loading the default construction
            if (this.AuthBasicHttpBindingDefaults == null)
            {
                // The authenticated and plain variants get separate objects, so changing a value
                // in one does not change the other.
                this.AuthBasicHttpBindingDefaults = new BasicHttpBindingMetadata();
            }
            if (this.BasicHttpBindingDefaults == null)
            {
                this.BasicHttpBindingDefaults = new BasicHttpBindingMetadata();
            } 
            if (this.AuthWsHttpBindingDefaults == null)
            {
                this.AuthWsHttpBindingDefaults = new WsHttpBindingMetadata();
            }
            if (this.WsHttpBindingDefaults == null)
            {
                this.WsHttpBindingDefaults = new WsHttpBindingMetadata();
            }
            if (this.WebHttpBindingDefaults == null)
            {
                this.WebHttpBindingDefaults = new WebHttpBindingMetadata();
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Call this before changing the app setting or RawXml so the next GetInstance rebuilds
        /// from the new source; an instance already handed out is not changed.
        /// </summary>
        public static void Clear()
        {
            RawXml = null;
            m_instance = null;
        }

        private static void Load()
        {
            // url starts empty so the exception message still has a value if reading the app
            // setting itself throws.
            string url = String.Empty;
            try
            {
                //// The xml configuration is separate from the InterAction object graph so that
                //// the enum underlying types and other similar constructs necessary to represent
                //// the WCF configuration aren't exposed.
                url = ConfigurationManager.AppSettings["ServiceModelOverrideURL"];
                // When the setting is absent RawXml is left as it is, so XML assigned to RawXml
                // before the first GetInstance is still used.
                if (url != null)
                {
                    var xml = new XmlDocument();
                    xml.Load(url);

                    //// This 'roundtrips' the XML via an XmlTextWriter so that the XML data is properly formatted when serialized.
                    var stringWriter = new StringWriter();
                    var writer = new XmlTextWriter(stringWriter);
                    xml.WriteTo(writer);
                    RawXml = stringWriter.ToString();
                }
            }
            catch (Exception e)
            {
                // Any failure, such as an unreachable location or malformed XML, is rethrown with
                // the location in the message and the original exception as the inner exception.
                throw new InvalidServiceModelOverrideException(url, e);
            }

        }

        public bool SiteConfigurationApplied
        {
            get;
            set;
        }

        /// <summary>
        /// Only the first caller pays for Load and deserialization; concurrent first callers wait
        /// on the lock and then receive the same object. An exception from Load or
        /// CreateInstanceFromXml propagates and leaves m_instance null, so the next call tries
        /// again.
        /// </summary>
        public static EndpointBindingMetadata GetInstance()
        {
            lock (m_instanceLock)
            {
                if (m_instance != null)
                {
                    return m_instance;
                }

                Load();

                if (m_instance == null)
                {
                    // An empty string counts as no XML, so the defaults are used.
                    if (!string.IsNullOrEmpty(RawXml))
                    {
                        m_instance = CreateInstanceFromXml(RawXml);
                    }
                    else
                    {    
                        m_instance = new EndpointBindingMetadata();
                    }
                }
            }            

            return m_instance;
        }

        public static string GetXmlFromInstance()
        {
            // Builds the instance first if needed, so this call can trigger Load and its
            // exception.
            return GetXmlFromInstance(GetInstance());
        }

       
        public static string GetXmlFromInstance(EndpointBindingMetadata instance)
        {
            XmlDocument xmlDoc;

            // XmlDataReflector does the mapping and is given the namespace this class lives in
            // along with the instance.
            XmlDataReflector.Serialize(instance, "ZalsaRen.InterAction.API.Common.ServiceModel", out xmlDoc);

            var stringWriter = new StringWriter();
            var writer = new XmlTextWriter(stringWriter);
            xmlDoc.WriteTo(writer);

            return stringWriter.ToString();
        }

        public static EndpointBindingMetadata CreateInstanceFromXml(string payload)
        {
            // The payload is checked before parsing, so a missing payload raises this specific
            // exception instead of an XmlException.
            if (string.IsNullOrEmpty(payload))
            {
                throw new InvalidBindingMetadataPayloadException();
            }

            var instance = new EndpointBindingMetadata();
            var strReader = new StringReader(payload);
            // Prohibiting DTDs makes a payload with a DOCTYPE fail with XmlException, and the null
            // resolver stops the reader from fetching any external resource.
            var readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            var xmlDoc = new XPathDocument(XmlReader.Create(strReader, readerSettings));
            XmlDataReflector.Deserialize(xmlDoc, out instance);
            // The result becomes the shared instance and replaces whatever GetInstance had cached.
            m_instance = instance;
            return m_instance;
        }

        #endregion

        #region Properties

        public BindingType DefaultBinding { get; set; }

        public BasicHttpBindingMetadata BasicHttpBindingDefaults { get; set; }

        public WsHttpBindingMetadata WsHttpBindingDefaults { get; set; }

        public BasicHttpBindingMetadata AuthBasicHttpBindingDefaults { get; set; }

        public WsHttpBindingMetadata AuthWsHttpBindingDefaults { get; set; }

        public WebHttpBindingMetadata WebHttpBindingDefaults { get; set; }

        /// <summary>
        /// Text of the last loaded override document; it is public so it can be set or inspected
        /// directly.
        /// </summary>
        public static string RawXml { get; set; }

        /// <summary>
        /// Guards the check-and-create sequence in GetInstance.
        /// </summary>
        static object m_instanceLock = new object();
        
        #endregion

        #region Nested Classes

        /// <summary>
        /// Each binding class's constructor creates its quota and security objects, so a fresh
        /// instance never has null sub-objects, and it sets MaxReceivedMessageSize to 6553600.
        /// Nullable members start as null and stay unset unless configuration supplies them.
        /// </summary>
        public class BasicHttpBindingMetadata
        {
            #region Construction

            public BasicHttpBindingMetadata()
            {
                ReaderQuotas = new ReaderQuotaData();

                Security = new BasicHttpSecurityData();

                MaxReceivedMessageSize = 6553600;
            }

            #endregion


            public bool? AllowCookies { get; set; }
            public bool? BypassProxyOnLocal { get; set; }
            public HostNameComparisonMode? HostNameComparisonMode { get; set; }
            public long? MaxBufferPoolSize { get; set; }
            public int? MaxBufferSize { get; set; }
            public long? MaxReceivedMessageSize { get; set; }
            public WSMessageEncoding? MessageEncoding { get; set; }
            public TimeSpan? CloseTimeout { get; set; }
            public TimeSpan? OpenTimeout { get; set; }
            public TimeSpan? ReceiveTimeout { get; set; }
            public TimeSpan? SendTimeout { get; set; }            
            public System.Text.Encoding TextEncoding { get; set; }
            public bool? UseDefaultWebProxy { get; set; }
            public ReaderQuotaData ReaderQuotas { get; set; }
            public BasicHttpSecurityData Security { get; set; }
        }

        public class WsHttpBindingMetadata
        {
            #region Construction

            public WsHttpBindingMetadata()
            {
                ReaderQuotas = new ReaderQuotaData();

                Security = new WsHttpSecurityData();

                MaxReceivedMessageSize = 6553600;
            }

            #endregion

            public bool? AllowCookies { get; set; }
            public bool? BypassProxyOnLocal { get; set; }
            public TimeSpan? CloseTimeout { get; set; }
            public HostNameComparisonMode? HostNameComparisonMode { get; set; }
            public long? MaxBufferPoolSize { get; set; }
            public long? MaxReceivedMessageSize { get; set; }
            public WSMessageEncoding? MessageEncoding { get; set; }
            public TimeSpan? OpenTimeout { get; set; }
            public TimeSpan? ReceiveTimeout { get; set; }
            public TimeSpan? SendTimeout { get; set; }            
            public System.Text.Encoding TextEncoding { get; set; }
            public bool? UseDefaultWebProxy { get; set; }
            public ReaderQuotaData ReaderQuotas { get; set; }
            public WsHttpSecurityData Security { get; set; }
        }

        public class ReaderQuotaData
        {
            #region Construction

            public ReaderQuotaData()
            {
                //// These are here so the default can be overridden at the time the instance is created.
                MaxByteArrayContentLength = 1000000;
                MaxBytesPerRead = 32000;
                MaxStringContentLength = 10000000;
            }

            #endregion

            /// <summary>
            /// MaxDepth and MaxNameTableCharCount get no value in the constructor and stay null.
            /// </summary>
            public int? MaxDepth { get; set; }
            public int? MaxStringContentLength { get; set; }
            public int? MaxByteArrayContentLength { get; set; }
            public int? MaxBytesPerRead { get; set; }
            public int? MaxNameTableCharCount { get; set; }
        }

        public class BasicHttpSecurityData
        {
            #region Construction

            public BasicHttpSecurityData()
            {
                Message = new BasicHttpMessageSecurityData();
                Transport = new HttpTransportSecurityData();
            }

            #endregion

            public BasicHttpMessageSecurityData Message { get; set; }

            public HttpTransportSecurityData Transport { get; set; }

            /// <summary>
            /// This property is not nullable, so it always has a value; without configuration it is
            /// the enum's zero value, BasicHttpSecurityMode.None.
            /// </summary>
            public BasicHttpSecurityMode Mode { get; set; }
        }

        public class WsHttpSecurityData
        {
            #region Construction

            public WsHttpSecurityData()
            {
                Message = new WsHttpMessageSecurityData();
                Transport = new HttpTransportSecurityData();
            }

            #endregion

            public SecurityMode? Mode { get; set; }

            public WsHttpMessageSecurityData Message { get; set; }

            public HttpTransportSecurityData Transport { get; set; }
        }

        public class BasicHttpMessageSecurityData
        {
            /// <summary>
            /// SecurityAlgorithmSuite is a class rather than a nullable struct, so this property is
            /// null until set.
            /// </summary>
            public SecurityAlgorithmSuite AlgorithmSuite { get; set; }
            public BasicHttpMessageCredentialType? ClientCredentialType { get; set; }
        }

        public class WsHttpMessageSecurityData
        {
            public SecurityAlgorithmSuite AlgorithmSuite { get; set; }
            public MessageCredentialType? ClientCredentialType { get; set; }
            public bool? EstablishSecurityContext { get; set; }
            public bool? NegotiateServiceCredential { get; set; }
        }

        public class HttpTransportSecurityData
        {
            public HttpClientCredentialType? ClientCredentialType { get; set; }
            public HttpProxyCredentialType? ProxyCredentialType { get; set; }
            public string Realm { get; set; }
        }

        public class WebHttpBindingMetadata
        {
            #region Construction

            public WebHttpBindingMetadata()
            {
                ReaderQuotas = new ReaderQuotaData();

                Security = new WebHttpSecurityData();
                // Unlike the other two binding classes, web bindings start with a security mode
                // and a client credential type already set: TransportCredentialOnly and Windows.
                Security.Mode = WebHttpSecurityMode.TransportCredentialOnly;
                Security.Message.ClientCredentialType = MessageCredentialType.Windows;

                MaxReceivedMessageSize = 6553600;
            }

            #endregion

            public bool? AllowCookies { get; set; }
            public bool? BypassProxyOnLocal { get; set; }
            public TimeSpan? CloseTimeout { get; set; }
            public HostNameComparisonMode? HostNameComparisonMode { get; set; }
            public long? MaxBufferPoolSize { get; set; }
            public long? MaxReceivedMessageSize { get; set; }
            public WSMessageEncoding? MessageEncoding { get; set; }
            public TimeSpan? OpenTimeout { get; set; }
            public TimeSpan? ReceiveTimeout { get; set; }
            public TimeSpan? SendTimeout { get; set; }            
            public System.Text.Encoding TextEncoding { get; set; }
            public bool? UseDefaultWebProxy { get; set; }
            public ReaderQuotaData ReaderQuotas { get; set; }
            public WebHttpSecurityData Security { get; set; }
        }

        public class WebHttpMessageSecurityData
        {
            public SecurityAlgorithmSuite AlgorithmSuite { get; set; }
            public MessageCredentialType? ClientCredentialType { get; set; }
            public bool? EstablishSecurityContext { get; set; }
            public bool? NegotiateServiceCredential { get; set; }
        }

        public class WebHttpSecurityData
        {
            #region Construction

            public WebHttpSecurityData()
            {
                Message = new WebHttpMessageSecurityData();
                // Set here as well, so a WebHttpSecurityData built on its own also starts with
                // Windows.
                Message.ClientCredentialType = MessageCredentialType.Windows;
                Transport = new HttpTransportSecurityData();
            }

            #endregion

            public WebHttpSecurityMode? Mode { get; set; }

            public WebHttpMessageSecurityData Message { get; set; }

            public HttpTransportSecurityData Transport { get; set; }
        }
        #endregion
    }

    /// <summary>
    /// Thrown by Load; the message names the location that failed, and the cause is kept as the
    /// inner exception.
    /// </summary>
    public class InvalidServiceModelOverrideException : System.ApplicationException
    {
        public InvalidServiceModelOverrideException(string url, Exception e)
            : base(string.Format("Failed to load service model overrides from '{0}'", url), e)
        {
        }
    }

    /// <summary>
    /// Thrown by CreateInstanceFromXml for a null or empty payload.
    /// </summary>
    public class InvalidBindingMetadataPayloadException : System.ApplicationException
    {
        public InvalidBindingMetadataPayloadException()
            : base()
        {
        }
    }
}
