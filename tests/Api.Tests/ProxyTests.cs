/*
 * Hosts the REST services in-process on a free loopback port and drives them through the client
 * proxies. ApiServerFixture, shared by the ProxyTests class through IClassFixture, finds each
 * service class by its .svc path, opens a host for it and closes them all on dispose.
 * TestConnection supplies fixed user name and password credentials to each call. The tests sign in
 * and call the system, project and CRM services, and check that a request signed with a different
 * client key is refused.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using Xunit;
using ZalsaRen.InterAction.API.Common;
using ZalsaRen.InterAction.API.Common.Enumeration;
using ZalsaRen.InterAction.API.Common.Exceptions;
using ZalsaRen.InterAction.API.REST.Proxy;
using ZalsaRen.InterAction.API.ServiceInfrastructure.Behaviors;
using ZalsaRen.InterAction.API.Transport.Objects;
using ZalsaRen.InterAction.API.Transport.Requests;
using ZalsaRen.InterAction.API.WebServer;

namespace Api.Tests
{
    /// <summary>Starts 009's services on a free loopback port, as the server's start does (through RestServiceFactory).</summary>
    public sealed class ApiServerFixture : RestServiceFactory, IDisposable
    {
        /// <summary>
        /// Every host opened by the constructor, so Dispose can close each one.
        /// </summary>
        private readonly List<ServiceHost> m_Hosts = new List<ServiceHost>();
        public readonly string BaseAddress;

        public ApiServerFixture()
        {
            // Mono: the first HttpUtility call looks its encoder up in the web configuration, which then replaces the
            // process's appSettings (the reserved services' partner key); with the encoder set, they stay
            System.Web.Util.HttpEncoder.Current = new System.Web.Util.HttpEncoder();
            // Port 0 lets the OS pick a free port; the listener is released so the service hosts
            // can bind it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            BaseAddress = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/api/";
            listener.Stop();

            // each .svc path and its service class, as the server's start names them; a class not (yet) built is left out
            foreach (string path in new[] { "ConfigurationService.svc", "Authentication/ConnectionService.svc", "SystemService.svc", "ProjectService.svc",
                "UnauthenticatedService.svc", "AnalysisService.svc", "IAAppServerService.svc", "CRMService.svc", "ReservedCRMService.svc" })
            {
                // Maps a path to a class name in SystemService's namespace:
                // "Authentication/ConnectionService.svc" becomes that namespace plus
                // ".Authentication.ConnectionService".
                Type service = typeof(RestServiceFactory).Assembly.GetType(typeof(SystemService).Namespace + "." + path.Replace('/', '.').Replace(".svc", ""));
                // GetType gives null for a name with no class, and such a path gets no host.
                if (service != null)
                {
                    Start(service, path);
                }
            }
        }

        private void Start(Type service, string path)
        {
            // CreateServiceHost, inherited from RestServiceFactory, builds the host for the
            // service at its full address; Open starts it listening.
            ServiceHost host = CreateServiceHost(service, new[] { new Uri(BaseAddress + path) });
            host.Open();
            m_Hosts.Add(host);
        }

        public void Dispose()
        {
            m_Hosts.ForEach(host => host.Close());
        }
    }

    public class TestConnection : IConnection, IPasswordAccessibility
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// Sign-in is by user name and password; the session token, proxy user id and reserved key
        /// code are left null.
        /// </summary>
        public AuthenticationType AuthenticationMethod => AuthenticationType.UserNamePassword;
        public string CallerAppName => "ProxyTests";
        public string SessionToken => null;
        public Version DotNetAPIVersion => new Version(1, 0);
        public string ProxyUserId => null;
        public string ReservedKeyCode => null;
        public void Reauthenticate() { }
    }

    public class ProxyTests : IClassFixture<ApiServerFixture>
    {
        private readonly ApiServerFixture m_Server;

        public ProxyTests(ApiServerFixture server)
        {
            m_Server = server;
        }

        /// <summary>
        /// Expects the call to throw IaFaultException and returns the error code carried in its
        /// fault reason.
        /// </summary>
        private static int RefusedCode(Action call)
        {
            return ((IaFaultReason)Assert.Throws<IaFaultException>(call).Reason).ErrorCode;
        }

        [Fact]
        public void SignedInUserCallsTheSystemProjectAndCRMServices()
        {
            var connection = new TestConnection { UserName = "jsmith", Password = "Welcome1" };

            // Authenticating first yields the session and the user id used by the calls below.
            var session = new ConnectionProxy(m_Server.BaseAddress).AuthenticateInterActionSession(connection, "jsmith");
            Assert.Equal(0, session.ErrorCode);
            Assert.Equal("1001", session.UserId);
            Assert.False(string.IsNullOrEmpty(session.SessionToken));

            var users = new SystemProxy(m_Server.BaseAddress).GetUser(connection, session.UserId);
            Assert.Equal(0, users.ErrorCode);
            Assert.Equal("jsmith", Assert.Single(users.Users).AccountName);

            var types = new ProjectProxy(m_Server.BaseAddress).GetProjectType(connection, "5101");
            Assert.Equal(0, types.ErrorCode);
            Assert.Equal("Litigation", Assert.Single(types.ProjectTypes).Name);

            var crm = new CRMProxy(m_Server.BaseAddress);
            // A Guid in the last name makes the contact search below match only the contact added
            // here.
            string lastName = "Quill" + Guid.NewGuid().ToString("N");
            var added = crm.AddContact(connection, new ContactData { FirstName = "Nora", LastName = lastName, ContactEntityType = "Person", UserFirmScope = "Firm" }, null);
            Assert.Equal(0, added.ErrorCode);
            var found = crm.FindContacts(connection, new ContactSearchCriteriaData { LastName = lastName, UserFirmScope = "Firm" }, new ContactReturnOptionsData(), new PageContextData { PageNumber = 1, PageSize = 10 });
            // The found contact's id must equal the firm contact id returned by the add.
            Assert.Equal(added.FirmContactId, Assert.Single(found.Contacts).Id);
        }

        [Fact]
        public void RequestSignedWithAnotherKeyIsRefused()
        {
            var proxy = new ConnectionProxy(m_Server.BaseAddress);
            // The client's HMAC key is a static setting, so the original is kept and put back in
            // finally, whatever the assertion does, to keep other tests signing correctly.
            string key = BehaviorConstants.HmacKeyForClient;
            BehaviorConstants.HmacKeyForClient = "0000";
            try
            {
                var connection = new TestConnection { UserName = "jsmith", Password = "Welcome1" };
                // The server answers a request signed with the wrong key as an invalid login.
                Assert.Equal(ErrorCode.AuthenticateInvalidLogin, RefusedCode(() => proxy.AuthenticateInterActionSession(connection, "jsmith")));
            }
            finally
            {
                BehaviorConstants.HmacKeyForClient = key;
            }
        }
    }
}
