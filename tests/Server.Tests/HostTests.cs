using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization.Json;
using System.ServiceModel;
using System.Text;
using Xunit;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.ServiceInfrastructure;
using ZalsaRen.InterAction.API.ServiceInfrastructure.Behaviors;
using ZalsaRen.InterAction.API.ServiceInfrastructure.Behaviors.Authentication;
using ZalsaRen.InterAction.API.ServiceInfrastructure.RestToolkit;
using ZalsaRen.InterAction.API.Transport.Responses;

// Mono's configuration reading is not safe while hosts are built in parallel fixtures.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Server.Tests
{
    /// <summary>The nine services and the status pages as examples/WebServerHost serves them, on a free loopback port.</summary>
    public sealed class HostFixture : IDisposable
    {
        public readonly List<ServiceHost> Hosts;
        public readonly HttpListener Pages;
        public readonly string BaseAddress;

        public HostFixture()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            BaseAddress = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/IAServer/";
            listener.Stop();
            Hosts = WebServerHost.Program.Start(BaseAddress, text => { });
            Pages = WebServerHost.Program.ServePages(BaseAddress);
        }

        public void Dispose()
        {
            Hosts.ForEach(host => host.Close());
            Pages.Stop();
        }
    }

    public class HostTests : IClassFixture<HostFixture>
    {
        private readonly HostFixture m_Server;

        public HostTests(HostFixture server)
        {
            m_Server = server;
        }

        /// <summary>Status and body of a call to a service path; headers and a JSON body as a REST client sends them.</summary>
        private Tuple<HttpStatusCode, string> Send(string method, string path, string body = null, Action<WebHeaderCollection> addHeaders = null)
        {
            var request = (HttpWebRequest)WebRequest.Create(m_Server.BaseAddress + path);
            request.Method = method;
            addHeaders?.Invoke(request.Headers);
            if (body != null)
            {
                request.ContentType = "application/json";
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                using (var stream = request.GetRequestStream())
                {
                    stream.Write(bytes, 0, bytes.Length);
                }
            }
            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException ex) when (ex.Response != null)
            {
                response = (HttpWebResponse)ex.Response;
            }
            using (response)
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                return Tuple.Create(response.StatusCode, reader.ReadToEnd());
            }
        }

        private static T Read<T>(Tuple<HttpStatusCode, string> response)
        {
            return (T)new DataContractJsonSerializer(typeof(T)).ReadObject(new MemoryStream(Encoding.UTF8.GetBytes(response.Item2)));
        }

        /// <summary>
        /// The x-ln-* headers of a user signing in with name and password: the password encrypted with the public key and the
        /// call signed with the HMAC key, both as the ConfigurationService hands them to clients.
        /// </summary>
        private Action<WebHeaderCollection> SignedBy(string method, string relativeUrl, string user, string password, DateTime timestamp, string signedUrl = null)
        {
            var configuration = Read<GetAuthenticationConfigurationResponse>(Send("GET", "ConfigurationService.svc/IAServer/AuthenticationConfiguration"));
            BehaviorConstants.HmacKeyForClient = configuration.HMACKey;
            BehaviorConstants.APIPublicKeyForClient = configuration.APIPublicKeyForEncryption;
            string stamp = timestamp.ToString(BehaviorConstants.UniversalDateTimeFormat);
            return headers =>
            {
                headers["x-ln-username"] = user;
                headers["x-ln-password"] = AuthHelper.EncryptForTransport(password);
                headers["x-ln-authtype"] = "InterActionLogin";
                headers["x-ln-timestamp"] = stamp;
                headers["x-ln-authentication"] = ClientBehaviorHelper.GenerateSignature(method + " " + (signedUrl ?? relativeUrl), user, stamp);
            };
        }

        [Fact]
        public void StartOpensEachBuiltServiceWithItsTrustEndpoint()
        {
            foreach (ServiceHost host in m_Server.Hosts)
            {
                Assert.Equal(new[] { "", "/trust" }, host.Description.Endpoints.Select(e => e.Address.Uri.AbsoluteUri.Substring(host.BaseAddresses[0].AbsoluteUri.Length)));
            }
            Assert.Contains(m_Server.Hosts, host => host.Description.ServiceType.Name == "ConnectionService");
        }

        [Fact]
        public void HealthCheckReportsTheAppServerSetUp()
        {
            var response = Send("GET", "UnauthenticatedService.svc/IAServer/Unauthenticated/HealthCheck");

            Assert.Equal(HttpStatusCode.OK, response.Item1);
            Assert.Contains("\"ErrorCode\":0", response.Item2);
            Assert.Contains("\"AppServerAuthenticationMode\":\"UsernamePassword\"", response.Item2);
        }

        [Fact]
        public void LogConfigurationSearchFindsTheConfiguredEntries()
        {
            var response = Send("POST", "UnauthenticatedService.svc/IAServer/Unauthenticated/Log/Configuration/search", "{\"logConfigurationSearchCriteria\":{}}");

            Assert.Equal(HttpStatusCode.OK, response.Item1);
            Assert.Contains("\"LogConfigEntries\":[{\"ApplicationId\":\"41\"", response.Item2);
        }

        [Fact]
        public void MockEchoesTheValuesSent()
        {
            var response = Send("POST", "UnauthenticatedService.svc/IAServer/Unauthenticated/MockOutputSubclass", "{\"input\":{\"Text1\":\"abc\",\"IntValue1\":7,\"BoolValue1\":true}}");

            Assert.Contains("\"Info\":\"Text1=abc, IntValue1=7, BoolValue1=True\"", response.Item2);
        }

        [Fact]
        public void ConfigurationServiceGivesBindingAndAuthenticationSettings()
        {
            var binding = Send("GET", "ConfigurationService.svc/IAServer/BindingConfiguration");
            var authentication = Read<GetAuthenticationConfigurationResponse>(Send("GET", "ConfigurationService.svc/IAServer/AuthenticationConfiguration"));

            Assert.Contains("<WebHttpBindingDefaults MaxReceivedMessageSize=", binding.Item2.Replace("\\/", "/"));
            Assert.Equal("INTERACTIONHMAC", authentication.AuthenticationMode);
            Assert.StartsWith("<RSAKeyValue><Modulus>", authentication.APIPublicKeyForEncryption);
        }

        [Fact]
        public void SignedUserLogsInCallsAndClosesTheSession()
        {
            const string service = "Authentication/ConnectionService.svc";
            var login = Read<AuthenticateSessionResponse>(Send("PUT", service + "/IAServer/IAAuthenticate", "{\"accountName\":\"jsmith\"}", SignedBy("PUT", "/iaserver/iaauthenticate", "jsmith", "Welcome1", DateTime.Now)));
            Assert.Equal("jsmith", login.AccountName);
            Assert.False(string.IsNullOrEmpty(login.SessionToken));

            var proxyFor = Read<GetProxyForResponse>(Send("GET", service + "/IAServer/User/ProxyFor/1002", null, SignedBy("GET", "/iaserver/user/proxyfor/1002", "jsmith", "Welcome1", DateTime.Now)));
            Assert.Equal("Mary", proxyFor.ProxyForFirstName);

            var close = Send("GET", service + "/CloseSession?sessionToken=" + login.SessionToken, null, SignedBy("GET", "/closesession?sessiontoken=" + login.SessionToken, "jsmith", "Welcome1", DateTime.Now));
            Assert.Equal(HttpStatusCode.OK, close.Item1);
        }

        [Fact]
        public void ProxyActsForTheUserItMayActFor()
        {
            const string service = "Authentication/ConnectionService.svc";
            Action<WebHeaderCollection> signed = SignedBy("PUT", "/iaserver/iaauthenticate", "jsmith", "Welcome1", DateTime.Now);
            var actingFor = Read<AuthenticateSessionResponse>(Send("PUT", service + "/IAServer/IAAuthenticate", "{\"accountName\":\"mjones\"}", h => { signed(h); h["x-ln-proxyfor-userid"] = "1002"; }));
            var proxies = Send("POST", service + "/IAServer/User/Proxy/search", "{\"proxyForSearchCriteria\":{\"UserId\":\"1002\",\"ProxyUse\":\"IsAProxyFor\"}}", SignedBy("POST", "/iaserver/user/proxy/search", "jsmith", "Welcome1", DateTime.Now));

            Assert.Equal("Jones", actingFor.LastName);
            Assert.Contains("\"TotalCount\":1,\"Users\":[{\"AccountName\":\"jsmith\"", proxies.Item2);
        }

        [Fact]
        public void ProjectTypeSearchReadsEveryWrappedParameter()
        {
            var response = Send("POST", "ProjectService.svc/ProjectType/search", "{\"projectTypeSearchCriteria\":{\"Id\":\"5101\"},\"projectTypeReturnOptions\":{}}",
                SignedBy("POST", "/projecttype/search", "jsmith", "Welcome1", DateTime.Now));

            var types = Read<FindProjectTypesResponse>(response);
            Assert.Equal("Litigation", Assert.Single(types.ProjectTypes).Name);
        }

        [Fact]
        public void AppServerMethodPassesThroughUntilTheServerFails()
        {
            var port = new TcpListener(IPAddress.Loopback, 0);
            port.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)port.LocalEndpoint).Port + "/IAAppServer";
            port.Stop();
            ZalsaRen.InterAction.API.Data.CoreDataStore.GetSection("AppServer")["Url"] = url;
            HttpListener server = AppServer.AppServerStandIn.Start(url + "/");
            bool running = ZalsaRen.InterAction.API.WebServer.AppServerStatus.IsApplicationServerRunning;
            ZalsaRen.InterAction.API.WebServer.AppServerStatus.IsApplicationServerRunning = true;
            // This contract answers in XML.
            Func<ExecuteIAAppServerMethodResponse> call = () => (ExecuteIAAppServerMethodResponse)new System.Runtime.Serialization.DataContractSerializer(typeof(ExecuteIAAppServerMethodResponse))
                .ReadObject(new MemoryStream(Encoding.UTF8.GetBytes(Send("PUT", "IAAppServerService.svc/AppServer/ExecuteMethod",
                "{\"request\":{\"MethodName\":\"getMatterList\",\"Parameters\":[{\"Name\":\"client\",\"Value\":\"4711\"}]}}",
                SignedBy("PUT", "/appserver/executemethod", "jsmith", "Welcome1", DateTime.Now)).Item2)));

            Assert.Contains("<result name=\"client\" value=\"4711\" />", call().XMLResult);
            Assert.Contains("methodname=\"getMatterList\"", call().XMLResult);

            server.Stop();
            Assert.Equal(ErrorCode.IaAppServerNonZeroReturnCode, call().ErrorCode);
            // Once down, the service answers an empty result without an error code.
            Assert.Equal(0, call().ErrorCode);
            Assert.Equal("", call().XMLResult);
            ZalsaRen.InterAction.API.WebServer.AppServerStatus.IsApplicationServerRunning = running;
        }

        [Fact]
        public void GetFormWithPathVariablesOnlyReadsThePath()
        {
            var response = Send("GET", "ProjectService.svc/Project/999", null, SignedBy("GET", "/project/999", "jsmith", "Welcome1", DateTime.Now));

            Assert.Equal(HttpStatusCode.NotFound, response.Item1);
            Assert.Contains("999", response.Item2);
        }

        [Fact]
        public void SignInRefusesWrongPasswordBadSignatureAndOldTimestamp()
        {
            const string path = "Authentication/ConnectionService.svc/IAServer/IAAuthenticate";
            Func<Action<WebHeaderCollection>, int> errorCode = headers => Read<BaseServiceServerFault>(Send("PUT", path, "{\"accountName\":\"jsmith\"}", headers)).ErrorCode;

            Assert.Equal(ErrorCode.AuthenticateInvalidLogin, errorCode(SignedBy("PUT", "/iaserver/iaauthenticate", "jsmith", "Spring2024", DateTime.Now)));
            Assert.Equal(ErrorCode.AuthenticateInvalidLogin, errorCode(SignedBy("PUT", "/iaserver/iaauthenticate", "jsmith", "Welcome1", DateTime.Now, "/iaserver/other")));
            Assert.Equal(ErrorCode.InvalidSessionToken, errorCode(SignedBy("PUT", "/iaserver/iaauthenticate", "jsmith", "Welcome1", DateTime.Now.AddMinutes(-30))));
        }

        [Fact]
        public void HelpPagesDescribeServiceAndOperation()
        {
            var service = Send("GET", "ConfigurationService.svc/help");
            var operation = Send("GET", "ConfigurationService.svc/IAServer/BindingConfiguration/help");

            Assert.Contains("<a href=\"IAServer/help\">IAServer</a>", service.Item2);
            Assert.Contains("<h3>GetBindingConfiguration</h3>", operation.Item2);
            Assert.Contains("<td>/IAServer/BindingConfiguration</td>", operation.Item2);
        }

        [Fact]
        public void StatusPagesRunThroughAspNet()
        {
            var status = Send("GET", "SystemStatus.aspx");

            Assert.Equal(HttpStatusCode.OK, status.Item1);
            Assert.Contains("Authentication method:</td><td class=\"configValue\">INTERACTIONHMAC", status.Item2);
            Assert.Contains("WCF service status:</td><td class=\"configValue\">OK", status.Item2);
            Assert.Contains("<form method=\"post\" action=\"PerformanceLogs.aspx\"", Send("GET", "PerformanceLogs.aspx").Item2);
            Assert.Contains("<form method=\"post\" action=\"PerformanceStatistics.aspx\"", Send("GET", "PerformanceStatistics.aspx").Item2);
        }
    }
}
