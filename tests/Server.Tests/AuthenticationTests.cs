/*
 * Hosts a small WCF REST service in-process behind the server's HMAC authentication provider and
 * checks that signed requests open a session for the named account. ServerFixture loads
 * application defaults from a core director into the static infrastructure providers, picks a free
 * loopback port, and opens a WebServiceHost with the REST behavior and authentication providers
 * attached. The host is opened before any test runs and closed after the last one. Each test
 * builds signed headers, sends a plain HttpWebRequest through Send, and compares the status and
 * JSON body. AccountService reads the caller's account from the session cache, using the token
 * that authentication put on the current identity.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.ServiceModel;
using System.ServiceModel.Web;
using Interface.Foundation.Common;
using Xunit;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Core;
using ZalsaRen.InterAction.API.Core.Directors;
using ZalsaRen.InterAction.API.ServiceInfrastructure;
using ZalsaRen.InterAction.API.ServiceInfrastructure.Behaviors;
using ZalsaRen.InterAction.API.ServiceInfrastructure.Behaviors.Authentication;
using ZalsaRen.InterAction.API.ServiceInfrastructure.Provider;
using ZalsaRen.InterAction.API.ServiceInfrastructure.RestToolkit;
using AuthProvider = ZalsaRen.InterAction.API.ServiceInfrastructure.Behaviors.AuthenticationProvider.AuthenticationProvider;

namespace Server.Tests
{
    [ServiceContract]
    public interface IAccountService
    {
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "/Account/{name}", ResponseFormat = WebMessageFormat.Json)]
        string GetAccount(string name);

        /// <summary>
        /// Bound twice: the IaWebInvoke template lets a GET carry the criteria as JSON in the query
        /// string, while the WebInvoke form takes a POST with a wrapped JSON body.
        /// </summary>
        [OperationContract]
        [IaWebInvoke(UriTemplate = "/Account/search?query={criteria}")]
        [WebInvoke(Method = "POST", UriTemplate = "/Account/search", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.WrappedRequest)]
        string FindAccount(AccountCriteria criteria);
    }

    [DataContract]
    public class AccountCriteria
    {
        [DataMember]
        public string Name { get; set; }
    }

    /// <summary>Answers with the account of the session the HMAC inspector opened for the call.</summary>
    public class AccountService : IAccountService
    {
        public string GetAccount(string name)
        {
            // Resolves the identity set by the authentication behavior to its session token, then
            // reads the account name from the cached core session.
            return CoreSessionCache.Instance.GetByToken(BehaviorHelper.GetCurrentIdentity().SessionToken).AccountName;
        }

        public string FindAccount(AccountCriteria criteria)
        {
            // Reuses GetAccount for the session's account, so a criteria name N yields "N for "
            // followed by the signed-in account name.
            return criteria.Name + " for " + GetAccount(null);
        }
    }

    /// <summary>A REST host set up as the server does: app defaults from the core, HMAC provider, REST behavior.</summary>
    public sealed class ServerFixture : IDisposable
    {
        public readonly WebServiceHost Host;
        public readonly string BaseAddress;

        public ServerFixture()
        {
            // One director supplies every default the host reads, including the hidden HMAC and
            // encryption keys that are copied into the client-side settings below.
            var director = new ApplicationDefaultDirector(new CoreRequest(new CoreSession()));
            InfrastructureProviders.AppDefaultDirector = director;
            InfrastructureProviders.GetAppDefault = (id, throwIfNull) => director.GetHiddenAppDefaultValue(id);
            BehaviorConstants.HmacKeyForClient = director.GetHiddenAppDefaultValue(InterActionConstants.ApplicationDefaultId.APIHMACKey);
            BehaviorConstants.APIPublicKeyForClient = director.GetHiddenAppDefaultValue(InterActionConstants.ApplicationDefaultId.APIPublicKeyForEncryption);

            // Binding port 0 lets the OS choose a free port; the listener is stopped once the port
            // is read, so the service host can bind it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            BaseAddress = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/AccountService.svc";
            listener.Stop();

            Host = new WebServiceHost(typeof(AccountService), new Uri(BaseAddress));
            Host.AddServiceEndpoint(typeof(IAccountService), new WebHttpBinding(), "").Behaviors.Add(new IaWebHttpBehavior());
            // Providers are attached after the endpoint exists and before Open, because a WCF
            // host's description cannot change once it is open.
            AuthProvider.CreateAuthenticationProviders(Host);
            Host.Open();
        }

        public void Dispose()
        {
            Host.Close();
        }
    }

    /// <summary>
    /// xUnit builds one ServerFixture for this class before its first test and disposes it after
    /// the last.
    /// </summary>
    public class AuthenticationTests : IClassFixture<ServerFixture>
    {
        private readonly ServerFixture m_Server;

        public AuthenticationTests(ServerFixture server)
        {
            m_Server = server;
        }

        /// <summary>Status and body of the reply; the connection is released.</summary>
        private Tuple<HttpStatusCode, string> Send(string relativeUrl, Action<WebHeaderCollection> addHeaders)
        {
            var request = (HttpWebRequest)WebRequest.Create(m_Server.BaseAddress + relativeUrl);
            addHeaders(request.Headers);
            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException ex) when (ex.Response != null)
            {
                // An error status arrives as a WebException that carries a response, and that
                // response is read like a normal reply; failures with no response still propagate.
                response = (HttpWebResponse)ex.Response;
            }
            using (response)
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                return Tuple.Create(response.StatusCode, reader.ReadToEnd());
            }
        }

        private static void SignedHeaders(WebHeaderCollection headers, string relativeUrl, string user, string password, DateTime timestamp, string signedUser = null)
        {
            // The same stamp string goes into both the timestamp header and the signature, so the
            // two carry identical text.
            string stamp = timestamp.ToString(BehaviorConstants.UniversalDateTimeFormat);
            headers["x-ln-username"] = user;
            headers["x-ln-password"] = AuthHelper.EncryptForTransport(password);
            headers["x-ln-authtype"] = "InterActionLogin";
            headers["x-ln-timestamp"] = stamp;
            // The signature covers the method and the given relative URL, the user (signedUser
            // when supplied, else the header's user) and the stamp; callers pass the URL in lower
            // case.
            headers["x-ln-authentication"] = ClientBehaviorHelper.GenerateSignature("GET " + relativeUrl, signedUser ?? user, stamp);
        }

        [Fact]
        public void SignedRequestOpensSessionForTheUser()
        {
            // The request path is mixed case but the signed path is its lower-case form; the reply
            // is a JSON string, hence the quotes in the expected body.
            var response = Send("/Account/me", h => SignedHeaders(h, "/account/me", "jsmith", "Welcome1", DateTime.Now));

            Assert.Equal(HttpStatusCode.OK, response.Item1);
            Assert.Equal("\"jsmith\"", response.Item2);
        }

        [Fact]
        public void SearchAcceptsTheGetFormWithJsonInTheQuery()
        {
            string url = "/Account/search?query=" + Uri.EscapeDataString("{\"Name\":\"Smith\"}");
            // The signed URL is the query unescaped and lower-cased, so {"Name": ...} is signed as
            // {"name": ...}, while the request keeps the escaped, original-case text.
            var response = Send(url, h => SignedHeaders(h, Uri.UnescapeDataString(url).ToLowerInvariant(), "jsmith", "Welcome1", DateTime.Now));

            Assert.Equal(HttpStatusCode.OK, response.Item1);
            Assert.Equal("\"Smith for jsmith\"", response.Item2);
        }
    }
}
