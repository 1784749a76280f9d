/*
 * Runs the web services end to end over real HTTP. One fixture starts every service host and the
 * status-page listener on a free loopback port, and each test sends HttpWebRequest calls and
 * checks status codes and the raw JSON or XML bodies. Signed calls first fetch the HMAC and public
 * keys from the configuration service, then add username, encrypted password, timestamp and
 * signature headers; Call wraps this for the CRM and reserved services. All tests in the class
 * share the fixture and the static client keys, and the assembly attribute keeps tests from
 * running in parallel. Most tests create data, update and search it, then delete it and expect 404
 * or empty results.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization.Json;
using System.ServiceModel;
using System.Text;
using System.Text.RegularExpressions;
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
        /// <summary>
        /// Holds every opened service host; Dispose closes them, and a test counts them and
        /// inspects their endpoints.
        /// </summary>
        public readonly List<ServiceHost> Hosts;
        /// <summary>
        /// This listener serves the .aspx status pages under the same base address.
        /// </summary>
        public readonly HttpListener Pages;
        /// <summary>
        /// Every request path is appended to this loopback address, which ends in /IAServer/, so
        /// paths given to Send start without a slash.
        /// </summary>
        public readonly string BaseAddress;

        public HostFixture()
        {
            // Binding to port 0 lets the OS pick a free port. The listener stops again at once so
            // the hosts can bind that port themselves.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            BaseAddress = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/IAServer/";
            listener.Stop();
            // The second argument is a callback that ignores the text it receives.
            Hosts = WebServerHost.Program.Start(BaseAddress, text => { });
            Pages = WebServerHost.Program.ServePages(BaseAddress);
        }

        public void Dispose()
        {
            // Hosts close first and the page listener stops after them; xunit calls this once,
            // after the last test of the class.
            Hosts.ForEach(host => host.Close());
            Pages.Stop();
        }
    }

    public class HostTests : IClassFixture<HostFixture>
    {
        private readonly HostFixture m_Server;

        /// <summary>
        /// xunit builds one HostFixture for the class and hands the same instance to every test, so
        /// all tests share the running hosts and their data.
        /// </summary>
        public HostTests(HostFixture server)
        {
            m_Server = server;
        }

        /// <summary>Status and body of a call to a service path; headers and a JSON body as a REST client sends them.</summary>
        private Tuple<HttpStatusCode, string> Send(string method, string path, string body = null, Action<WebHeaderCollection> addHeaders = null)
        {
            var request = (HttpWebRequest)WebRequest.Create(m_Server.BaseAddress + path);
            request.Method = method;
            // Headers are set before the body is written, because HttpWebRequest does not allow
            // header changes once the request stream has been opened.
            addHeaders?.Invoke(request.Headers);
            // With no body, neither content type nor content is sent, which is how GET calls go
            // out.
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
                // Error statuses such as 400 or 404 raise WebException. Taking its response lets
                // tests check those codes and error bodies, while failures with no response still
                // throw.
                response = (HttpWebResponse)ex.Response;
            }
            // The whole body is read as text, so Item1 is the status and Item2 the raw body that
            // Read and Value parse.
            using (response)
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                return Tuple.Create(response.StatusCode, reader.ReadToEnd());
            }
        }

        private static T Read<T>(Tuple<HttpStatusCode, string> response)
        {
            // Parses the raw body as JSON into T; a body that is not JSON for T makes ReadObject
            // throw.
            return (T)new DataContractJsonSerializer(typeof(T)).ReadObject(new MemoryStream(Encoding.UTF8.GetBytes(response.Item2)));
        }

        /// <summary>
        /// The x-ln-* headers of a user signing in with name and password: the password encrypted with the public key and the
        /// call signed with the HMAC key, both as the ConfigurationService hands them to clients.
        /// </summary>
        private Action<WebHeaderCollection> SignedBy(string method, string relativeUrl, string user, string password, DateTime timestamp, string signedUrl = null)
        {
            // Each call fetches the authentication configuration anew, without signing, and stores
            // its keys in static BehaviorConstants fields before any encryption or signing below.
            // These statics are shared by every test.
            var configuration = Read<GetAuthenticationConfigurationResponse>(Send("GET", "ConfigurationService.svc/IAServer/AuthenticationConfiguration"));
            BehaviorConstants.HmacKeyForClient = configuration.HMACKey;
            BehaviorConstants.APIPublicKeyForClient = configuration.APIPublicKeyForEncryption;
            // The timestamp is formatted once, when SignedBy is called, so the headers carry the
            // time passed in rather than the time of sending; passing an old time produces a stale
            // request.
            string stamp = timestamp.ToString(BehaviorConstants.UniversalDateTimeFormat);
            // An action is returned so callers can add or remove headers after these, as Call and
            // the sign-in tests do.
            return headers =>
            {
                headers["x-ln-username"] = user;
                headers["x-ln-password"] = AuthHelper.EncryptForTransport(password);
                headers["x-ln-authtype"] = "InterActionLogin";
                headers["x-ln-timestamp"] = stamp;
                // The signature covers method, a space and the service-relative URL, or signedUrl
                // when given, together with user and timestamp. A signedUrl that differs from the
                // path sent gives a signature that does not fit the request.
                headers["x-ln-authentication"] = ClientBehaviorHelper.GenerateSignature(method + " " + (signedUrl ?? relativeUrl), user, stamp);
            };
        }

        [Fact]
        public void StartOpensEachBuiltServiceWithItsTrustEndpoint()
        {
            foreach (ServiceHost host in m_Server.Hosts)
            {
                // Cutting off the host's base address leaves each endpoint's relative address.
                // Each host must therefore have exactly two endpoints, the base itself and /trust,
                // in that order.
                Assert.Equal(new[] { "", "/trust" }, host.Description.Endpoints.Select(e => e.Address.Uri.AbsoluteUri.Substring(host.BaseAddresses[0].AbsoluteUri.Length)));
            }
            Assert.Contains(m_Server.Hosts, host => host.Description.ServiceType.Name == "ConnectionService");
            Assert.Equal(9, m_Server.Hosts.Count);
        }
        /// <summary>
        /// Status and body of a signed jsmith call below a service (the CRM service unless named), with the partner key the
        /// reserved service asks for; the body is JSON written with ' for ", and a POST or PUT without one sends {}.
        /// </summary>
        private Tuple<HttpStatusCode, string> Call(string method, string path, string body = null, string service = "CRMService.svc")
        {
            // The signing headers are built before the reserved-ID header is added, and that
            // header is not among the signature's inputs.
            Action<WebHeaderCollection> signed = SignedBy(method, path, "jsmith", "Welcome1", DateTime.Now);
            // Single quotes become double quotes, so {'a':'b'} goes out as {"a":"b"}. Any non-GET
            // call without a body sends {}, DELETE included.
            return Send(method, service + path, body?.Replace('\'', '"') ?? (method == "GET" ? null : "{}"),
                headers => { signed(headers); headers["X-LN-InterAction-Reserved-ID"] = "5b0f7c1e-3a2d-4e6f-9b8a-1c2d3e4f5a6b"; });
        }

        /// <summary>The first value of a JSON member of an answer.</summary>
        private static string Value(Tuple<HttpStatusCode, string> response, string name)
        {
            // Matches the quoted name, a colon and an optional opening quote, then takes
            // characters up to the next quote, comma or closing brace. For
            // {"FirmContactId":"42",...} this gives 42, for "TotalCount":3} it gives 3, and with
            // no match it gives an empty string.
            return Regex.Match(response.Item2, "\"" + name + "\":\"?([^\",}]+)").Groups[1].Value;
        }

        private string AddPerson(string lastName)
        {
            // Each person gets a phone, an address and an e-mail address built from the last name,
            // which later searches look for; the new FirmContactId is returned.
            return Value(Call("POST", "/Contact", "{'contact':{'FirstName':'Hanna','LastName':'" + lastName + "','ContactEntityType':'Person','UserFirmScope':'Firm'," +
                "'Phones':[{'PhoneNumber':'555-0101','TypeId':'1','LocationTypeId':'1'}],'Addresses':[{'Street':'1 Main St','City':'Leeds','CountryId':'2','LocationTypeId':'1'}]," +
                "'ElectronicAddresses':[{'AddressText':'" + lastName + "@berg.test','TypeId':'1','LocationTypeId':'1'}]},'addOptions':{}}"), "FirmContactId");
        }

        [Fact]
        public void ContactWithPhonesAndAddressesIsAddedFoundUpdatedAndDeletedOverHttp()
        {
            string id = AddPerson("Bergwall");
            // Sub-records sent with the contact must be stored. The phone search by contact id
            // finds the number, and the address id from the search fetches the street through the
            // nested Contact/Address route.
            Assert.Contains("\"PhoneNumber\":\"555-0101\"", Call("POST", "/Phone/search", "{'criteria':{'ContactId':'" + id + "'}}").Item2);
            string addressId = Value(Call("POST", "/Address/search", "{'criteria':{'ContactId':'" + id + "'}}"), "Id");
            Assert.Contains("\"Street\":\"1 Main St\"", Call("GET", "/Contact/" + id + "/Address/" + addressId).Item2);

            // The update sends only the new job title with UpdateAction Update, and the following
            // search expects the contact under that title.
            Call("PUT", "/Contact/" + id, "{'contact':{'Id':'" + id + "','UpdateAction':'Update','ContactEntityType':'Person','UserFirmScope':'Firm','JobTitle':'Harbour pilot'}}");
            Assert.Contains("\"Id\":\"" + id + "\"", Call("POST", "/Contact/search", "{'searchCriteria':{'JobTitle':'Harbour pilot'},'pageContext':{'PageSize':5,'PageNumber':1}}").Item2);
            // A terms search on the unique last name must count exactly one contact.
            Assert.Contains("\"TotalCount\":1", Call("POST", "/Contact/searchByTerms", "{'contactSearchCriteria':{'SearchTerms':'Bergwall'}}").Item2);

            Call("DELETE", "/Contact/" + id);
            // After DELETE, the contact's GET answers 404.
            Assert.Equal(HttpStatusCode.NotFound, Call("GET", "/Contact/" + id).Item1);
        }

        [Fact]
        public void FolderTakesAndLosesContactsAndIsDeletedOverHttp()
        {
            string first = AddPerson("Foldwall"), second = AddPerson("Foldberg");
            string folder = Value(Call("POST", "/Folder", "{'folder':{'Name':'Harbour clients','FolderTypeId':'3','OwnerId':'1','PersonCompanyAllowed':'Both'},'accessRights':{}}"), "FolderId");

            // Both contacts go into the folder and one comes out again, so the folder-limited
            // contact search must count one.
            Call("PUT", "/Folder/" + folder + "/addContactIds", "{'firmContactIds':['" + first + "','" + second + "'],'setUserAsSponsor':false}");
            Assert.Equal(HttpStatusCode.OK, Call("PUT", "/Folder/" + folder + "/removeContactIds", "{'firmContactIds':['" + second + "']}").Item1);
            Assert.Contains("\"TotalCount\":1", Call("POST", "/Contact/search", "{'searchCriteria':{'FolderId':'" + folder + "'}}").Item2);
            Assert.Equal(HttpStatusCode.OK, Call("PUT", "/MyFrequentlyUsedFolders/addFolderIds", "{'folderIds':['" + folder + "']}").Item1);
            Assert.Contains("\"CanDeleteFolder\":true", Call("POST", "/Folder/MyAccessRights", "{'folderIds':['" + folder + "']}").Item2);

            // Folder deletion takes its action as a query parameter, and the folder's GET answers
            // 404 afterwards.
            Call("DELETE", "/Folder/" + folder + "?deleteAction=Delete");
            Assert.Equal(HttpStatusCode.NotFound, Call("GET", "/Folder/" + folder).Item1);
        }

        [Fact]
        public void ReferenceDataIsFoundOverHttp()
        {
            Assert.Contains("\"Name\":\"United Kingdom\"", Call("POST", "/Country/search", "{'serverCountrySearchCriteria':{'ISOCode':'GB'},'countryReturnOptions':{}}").Item2);
            Assert.Contains("\"Name\":\"California\"", Call("POST", "/State/search", "{'queryFields':{'CountryId':'1'}}").Item2);
            Assert.Contains("\"DisplayValue\":\"Mr.\"", Call("GET", "/PersonTitle/1").Item2);
            Assert.Contains("\"ISOCode\":\"USD\"", Call("GET", "/UnitOfMeasure/1").Item2);
            // Locale search with empty criteria is refused, and the error names SearchOption.
            Assert.Contains("\"ErrorParameters\":[\"SearchOption\"]", Call("POST", "/Locale/search", "{'searchCriteria':{}}").Item2);
        }

        [Fact]
        public void UserIsAddedDeactivatedAndGroupedOverHttp()
        {
            string contact = AddPerson("Userwall");
            // Without Password and HasAccessToWindowsClient, the add is refused with 400 and the
            // message lists both names, comma-separated, in that order.
            var refused = Call("POST", "/User", "{'accountData':{'AccountName':'hwall','FirstName':'Hanna','LastName':'Userwall'}}");
            Assert.Equal(HttpStatusCode.BadRequest, refused.Item1);
            Assert.Contains("HasAccessToWindowsClient, Password", refused.Item2);

            // The user is linked to the contact just added, and its UserId is read for the group
            // step.
            string user = Value(Call("POST", "/User", "{'accountData':{'AccountName':'hwall','FirstName':'Hanna','LastName':'Userwall','Password':'Pw1','HasAccessToWindowsClient':false,'ContactId':'" + contact + "'}}"), "UserId");
            // Deactivation addresses the user by account name and group association by user id;
            // both results are checked through SystemService rather than the CRM service.
            Call("PUT", "/User/status", "{'statusOptions':{'UserAccountName':'hwall','IsActiveAccount':false}}");
            Call("PUT", "/User/groupAssociation", "{'associationOptions':{'UserId':'" + user + "','GroupName':'Administrators','AssociationAction':'Add'}}");

            Assert.Contains("\"IsActive\":false", Call("POST", "/User/search", "{'userSearchCriteria':{'AccountName':'hwall'}}", "SystemService.svc").Item2);
            // The group's UserIds array must contain the new user id somewhere before its closing
            // bracket.
            Assert.Matches("\"UserIds\":\\[[^\\]]*\"" + user + "\"", Call("POST", "/Group/search", "{'groupSearchCriteria':{'Id':'2002'}}", "SystemService.svc").Item2);
        }

        [Fact]
        public void ActivityIsAddedLinkedUpdatedAndDeletedOverHttp()
        {
            string contact = AddPerson("Actwall");
            // The activity is linked to the contact in the same add call and then found through
            // ActivityContact search by activity id.
            string id = Value(Call("POST", "/Activity", "{'activity':{'ActivityDateTime':'2026-12-01T10:00:00','ActivityTypeId':'1','Summary':'Harbour kick-off','Regarding':{'RegardingType':'Global'}," +
                "'AccessRights':{'RestrictEditIndicator':'Everyone','Visibility':'UseVisibilityGroup'}},'contactIds':['" + contact + "']}"), "ActivityId");
            Assert.Contains("\"ContactId\":\"" + contact + "\"", Call("POST", "/ActivityContact/search", "{'searchCriteria':{'ActivityId':'" + id + "'}}").Item2);

            Call("PUT", "/Activity/" + id, "{'activity':{'Id':'" + id + "','UpdateAction':'Update','Summary':'Harbour kick-off moved'}}");
            // A lowercase start of the new summary with StartsWithSearch must find the activity,
            // which needs a case-insensitive prefix search.
            Assert.Contains("\"Id\":\"" + id + "\"", Call("POST", "/Activity/search", "{'searchCriteriaData':{'Summary':'harbour kick-off m','StartsWithSearch':true}}").Item2);
            // An activity without Regarding is refused, and the error names Activity.Regarding.
            Assert.Contains("\"ErrorParameters\":[\"Activity.Regarding\"]", Call("POST", "/Activity", "{'activity':{'Summary':'No regarding'}}").Item2);

            Call("DELETE", "/Activity/" + id);
            Assert.Equal(HttpStatusCode.NotFound, Call("GET", "/Activity/" + id).Item1);
        }

        [Fact]
        public void TaskAndMilestoneAreAddedUpdatedAndDeletedOverHttp()
        {
            // The task is read from TaskId, updated, found by a lowercase compound search
            // expression, deleted, and then no longer found.
            string task = Value(Call("POST", "/Task", "{'taskData':{'Name':'Call the harbour master','TypeId':'1','StatusId':'1','PriorityId':'2','AssignedToIds':['1001']}}"), "TaskId");
            Call("PUT", "/Task/" + task, "{'taskData':{'Id':'" + task + "','UpdateAction':'Update','Name':'Write to the harbour master','TypeId':'2','StatusId':'2','PriorityId':'1'}}");
            Assert.Contains("\"Id\":\"" + task + "\"", Call("POST", "/Task/search", "{'advancedSearchCriteria':{'CompoundSearchExpression':'write to the harbour','TaskSearchOptions':{}}}").Item2);
            Call("DELETE", "/Task/" + task);
            Assert.Equal(HttpStatusCode.NotFound, Call("GET", "/Task/" + task).Item1);

            // A milestone with one objective is added and its new name is read back after the
            // update. A milestone without PriorityId is refused, and the error names
            // Milestone.PriorityId.
            string milestone = Value(Call("POST", "/Milestone", "{'milestoneData':{'Name':'Harbour fees','TypeId':'1','SubTypeId':'1','StatusId':'1','PriorityId':'3','Objectives':[{'TypeId':'1','TargetValue':'100','ActualValue':'0'}]}}"), "MilestoneId");
            Call("PUT", "/Milestone/" + milestone, "{'milestoneData':{'Id':'" + milestone + "','UpdateAction':'Update','Name':'Harbour dues','TypeId':'1','SubTypeId':'1','StatusId':'3','PriorityId':'3'}}");
            Assert.Contains("\"Name\":\"Harbour dues\"", Call("GET", "/Milestone/" + milestone).Item2);
            Assert.Contains("\"ErrorParameters\":[\"Milestone.PriorityId\"]", Call("POST", "/Milestone", "{'milestoneData':{'TypeId':'1'}}").Item2);
        }

        [Fact]
        public void RelationshipIsAddedGotAndDeletedOverHttp()
        {
            string from = AddPerson("Relwall"), to = AddPerson("Relberg");
            // The relationship links the two new people, and a search with IncludeRelatedContact
            // must return the related person's last name.
            string id = Value(Call("POST", "/Relationship", "{'relationship':{'ContactId':'" + from + "','RelatedContactId':'" + to + "','RelationshipTypeId':'21','IsPrivate':false}}"), "RelationshipId");

            Assert.Contains("\"ContactId\":\"" + from + "\"", Call("GET", "/Relationship/" + id).Item2);
            Assert.Contains("\"LastName\":\"Relberg\"", Call("POST", "/Relationship/search", "{'searchCriteria':{'ContactId':'" + from + "'},'returnOptions':{'IncludeRelatedContact':true}}").Item2);
            // Coworker connection search with empty criteria answers 400.
            Assert.Equal(HttpStatusCode.BadRequest, Call("POST", "/CoworkerConnection/search", "{'searchCriteria':{}}").Item1);

            Call("DELETE", "/Relationship/" + id);
            // After deletion, searching the first person's relationships returns an empty array
            // rather than 404.
            Assert.Contains("\"Relationships\":[]", Call("POST", "/Relationship/search", "{'searchCriteria':{'ContactId':'" + from + "'}}").Item2);
        }

        [Fact]
        public void CustomEntityIsAddedUpdatedAndDeletedOverHttp()
        {
            // The same Source filter is kept as a constant so it can be repeated before and after
            // the update.
            const string search = "{'searchCriteria':{'EntityIdentifier':'Referral','WhereFields':[{'CustomEntityFieldIdentifier':'Source','Value':['Harbour ball']}]},'returnOptions':{'IncludeTotalCount':true}}";
            // The person for ReferredContact is added while the body string is built, so that
            // person exists before the entity is posted.
            string id = Value(Call("POST", "/CustomEntity", "{'customEntity':{'CustomEntityIdentifier':'Referral','Fields':[{'CustomEntityFieldIdentifier':'Source','Value':['Harbour ball']},{'CustomEntityFieldIdentifier':'ReferredContact','Value':['" + AddPerson("Refwall") + "']}]}}"), "CustomEntityId");
            Assert.Contains("\"TotalCount\":1", Call("POST", "/CustomEntity/search", search).Item2);

            Call("PUT", "/CustomEntity/" + id, "{'customEntity':{'Id':'" + id + "','CustomEntityIdentifier':'Referral','Fields':[{'CustomEntityFieldIdentifier':'Source','Value':['Pier party']}]}}");
            // The update replaces Source, so the old value finds nothing; after the delete, the
            // new value finds nothing either.
            Assert.Contains("\"TotalCount\":0", Call("POST", "/CustomEntity/search", search).Item2);
            // Deletion names the entity identifier in the path as well as the id.
            Call("DELETE", "/CustomEntity/Referral/" + id);
            Assert.Contains("\"TotalCount\":0", Call("POST", "/CustomEntity/search", search.Replace("Harbour ball", "Pier party")).Item2);
            // An entity without CustomEntityIdentifier is refused, and the error names that field.
            Assert.Contains("\"ErrorParameters\":[\"CustomEntity.CustomEntityIdentifier\"]", Call("POST", "/CustomEntity", "{'customEntity':{'Fields':[]}}").Item2);
        }

        [Fact]
        public void ReservedServiceBooksAnAppointmentAndFindsContactsByEmailOverHttp()
        {
            const string service = "ReservedCRMService.svc";
            string contact = AddPerson("Reswall");
            // Under the test runner the process settings are gone once a CRM call has run; the partner key is set as App.config sets it.
            System.Configuration.ConfigurationManager.AppSettings["X-LN-InterAction-Reserved-ID"] = "5b0f7c1e-3a2d-4e6f-9b8a-1c2d3e4f5a6b";
            // Appointment calls go to the reserved service, and the AppointmentId from the answer
            // is used below.
            string id = Value(Call("POST", "/Appointment", "{'appointment':{'AppointmentStartDateTime':'2026-12-02T09:00:00','AppointmentEndDateTime':'2026-12-02T10:00:00','ActivityTypeId':'1'," +
                "'Summary':'Harbour board','Regarding':{'RegardingType':'Global'}},'appointmentContacts':[{'ContactId':'" + contact + "'}],'unlinkedAttendees':[]}", service), "AppointmentId");
            // An unlinked attendee is added to the appointment and is then found by its display
            // name.
            Call("POST", "/Appointment/" + id + "/UnlinkedAttendee", "{'unlinkedAttendee':{'DisplayName':'Visitor','ReasonIndicator':'NoMatch'}}", service);

            Assert.Contains("\"DisplayName\":\"Visitor\"", Call("POST", "/Appointment/" + id + "/UnlinkedAttendee/search", "{'unlinkedAttendeeSearchCriteria':{}}", service).Item2);
            // The appointment contact search runs on the default CRM service, using the
            // appointment id from the reserved service.
            Assert.Contains("\"ContactId\":\"" + contact + "\"", Call("POST", "/AppointmentContact/search", "{'searchCriteria':{'AppointmentId':'" + id + "'}}").Item2);
            // The stored address has the last name in mixed case, and searching for it in upper
            // case must still count one contact.
            Assert.Contains("\"TotalCount\":1", Call("POST", "/Contact/searchByEmail", "{'contactSearchByEmailCriteria':{'EmailAddresses':['RESWALL@berg.test'],'UserFirmScope':'Firm'}}", service).Item2);
            Assert.Contains("\"LastName\":\"Reswall\"", Call("POST", "/Contact/Summary", "{'contactId':'" + contact + "','contactReturnOptions':{}}", service).Item2);
            // This goes through Send rather than Call, so the X-LN-InterAction-Reserved-ID header
            // is absent; the body is expected to carry error code 139.
            Assert.Contains("\"ErrorCode\":139", Send("GET", service + "/Contact/updates", null, SignedBy("GET", "/contact/updates", "jsmith", "Welcome1", DateTime.Now)).Item2);
        }

        [Fact]
        public void HealthCheckReportsTheAppServerSetUp()
        {
            // The unauthenticated service gets no signing headers.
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
            // The mock answers with Info listing each input member and its value, with the boolean
            // written as True.
            var response = Send("POST", "UnauthenticatedService.svc/IAServer/Unauthenticated/MockOutputSubclass", "{\"input\":{\"Text1\":\"abc\",\"IntValue1\":7,\"BoolValue1\":true}}");

            Assert.Contains("\"Info\":\"Text1=abc, IntValue1=7, BoolValue1=True\"", response.Item2);
        }

        [Fact]
        public void ConfigurationServiceGivesBindingAndAuthenticationSettings()
        {
            var binding = Send("GET", "ConfigurationService.svc/IAServer/BindingConfiguration");
            var authentication = Read<GetAuthenticationConfigurationResponse>(Send("GET", "ConfigurationService.svc/IAServer/AuthenticationConfiguration"));

            // The binding settings come back as a JSON string holding XML, where / may be written
            // as \/. Replacing that lets the plain XML text be matched.
            Assert.Contains("<WebHttpBindingDefaults MaxReceivedMessageSize=", binding.Item2.Replace("\\/", "/"));
            Assert.Equal("INTERACTIONHMAC", authentication.AuthenticationMode);
            // The public key comes in the XML RSAKeyValue form that SignedBy passes on through
            // BehaviorConstants.
            Assert.StartsWith("<RSAKeyValue><Modulus>", authentication.APIPublicKeyForEncryption);
        }

        [Fact]
        public void SignedUserLogsInCallsAndClosesTheSession()
        {
            const string service = "Authentication/ConnectionService.svc";
            // The sign-in PUT is signed over the lowercase service-relative path and returns a
            // session token. The later calls here are still signed one by one.
            var login = Read<AuthenticateSessionResponse>(Send("PUT", service + "/IAServer/IAAuthenticate", "{\"accountName\":\"jsmith\"}", SignedBy("PUT", "/iaserver/iaauthenticate", "jsmith", "Welcome1", DateTime.Now)));
            Assert.Equal("jsmith", login.AccountName);
            Assert.False(string.IsNullOrEmpty(login.SessionToken));

            var proxyFor = Read<GetProxyForResponse>(Send("GET", service + "/IAServer/User/ProxyFor/1002", null, SignedBy("GET", "/iaserver/user/proxyfor/1002", "jsmith", "Welcome1", DateTime.Now)));
            Assert.Equal("Mary", proxyFor.ProxyForFirstName);

            // The session token goes in the query string, and the signed URL includes that query
            // string.
            var close = Send("GET", service + "/CloseSession?sessionToken=" + login.SessionToken, null, SignedBy("GET", "/closesession?sessiontoken=" + login.SessionToken, "jsmith", "Welcome1", DateTime.Now));
            Assert.Equal(HttpStatusCode.OK, close.Item1);
        }

        [Fact]
        public void ProxyActsForTheUserItMayActFor()
        {
            const string service = "Authentication/ConnectionService.svc";
            // These are the usual sign-in headers plus x-ln-proxyfor-userid naming user 1002, with
            // another account name in the body. The proxy search must then list the signing
            // account as the one proxy for user 1002.
            Action<WebHeaderCollection> signed = SignedBy("PUT", "/iaserver/iaauthenticate", "jsmith", "Welcome1", DateTime.Now);
            var actingFor = Read<AuthenticateSessionResponse>(Send("PUT", service + "/IAServer/IAAuthenticate", "{\"accountName\":\"mjones\"}", h => { signed(h); h["x-ln-proxyfor-userid"] = "1002"; }));
            var proxies = Send("POST", service + "/IAServer/User/Proxy/search", "{\"proxyForSearchCriteria\":{\"UserId\":\"1002\",\"ProxyUse\":\"IsAProxyFor\"}}", SignedBy("POST", "/iaserver/user/proxy/search", "jsmith", "Welcome1", DateTime.Now));

            Assert.Equal("Jones", actingFor.LastName);
            Assert.Contains("\"TotalCount\":1,\"Users\":[{\"AccountName\":\"jsmith\"", proxies.Item2);
        }

        [Fact]
        public void ProjectTypeSearchReadsEveryWrappedParameter()
        {
            // The criteria and the return options arrive as two wrapped members of one body, and
            // the id filter must give exactly one project type.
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
            // The previous running flag is saved for restoring at the end and is forced true for
            // the calls below.
            bool running = ZalsaRen.InterAction.API.WebServer.AppServerStatus.IsApplicationServerRunning;
            ZalsaRen.InterAction.API.WebServer.AppServerStatus.IsApplicationServerRunning = true;
            // This contract answers in XML.
            Func<ExecuteIAAppServerMethodResponse> call = () => (ExecuteIAAppServerMethodResponse)new System.Runtime.Serialization.DataContractSerializer(typeof(ExecuteIAAppServerMethodResponse))
                .ReadObject(new MemoryStream(Encoding.UTF8.GetBytes(Send("PUT", "IAAppServerService.svc/AppServer/ExecuteMethod",
                "{\"request\":{\"MethodName\":\"getMatterList\",\"Parameters\":[{\"Name\":\"client\",\"Value\":\"4711\"}]}}",
                SignedBy("PUT", "/appserver/executemethod", "jsmith", "Welcome1", DateTime.Now)).Item2)));

            // Each call() signs and sends a fresh request. The XML result must echo the parameter
            // and the method name.
            Assert.Contains("<result name=\"client\" value=\"4711\" />", call().XMLResult);
            Assert.Contains("methodname=\"getMatterList\"", call().XMLResult);
            // One command the app server refuses (a path it does not serve) fails alone; the next one still runs.
            ZalsaRen.InterAction.API.Data.CoreDataStore.GetSection("AppServer")["Url"] = url.Replace("IAAppServer", "Missing");
            Assert.Equal(ErrorCode.IaAppServerNonZeroReturnCode, call().ErrorCode);
            ZalsaRen.InterAction.API.Data.CoreDataStore.GetSection("AppServer")["Url"] = url;
            // After the Url is restored the next call succeeds again, so one failed command leaves
            // nothing behind.
            Assert.Contains("<result name=\"client\" value=\"4711\" />", call().XMLResult);

            server.Stop();
            Assert.Equal(ErrorCode.IaAppServerNonZeroReturnCode, call().ErrorCode);
            ZalsaRen.InterAction.API.WebServer.AppServerStatus.IsApplicationServerRunning = running;
        }

        [Fact]
        public void GetFormWithPathVariablesOnlyReadsThePath()
        {
            var response = Send("GET", "ProjectService.svc/Project/999", null, SignedBy("GET", "/project/999", "jsmith", "Welcome1", DateTime.Now));

            // An unknown project id answers 404 and names the id in the body.
            Assert.Equal(HttpStatusCode.NotFound, response.Item1);
            Assert.Contains("999", response.Item2);
        }

        [Fact]
        public void SignInRefusesWrongPasswordBadSignatureOldOrMissingTimestamp()
        {
            const string path = "Authentication/ConnectionService.svc/IAServer/IAAuthenticate";
            // Sends the sign-in with the given headers and reads ErrorCode from the error body.
            Func<Action<WebHeaderCollection>, int> errorCode = headers => Read<BaseServiceServerFault>(Send("PUT", path, "{\"accountName\":\"jsmith\"}", headers)).ErrorCode;

            // A wrong password and a signature over another URL both give
            // AuthenticateInvalidLogin. A timestamp thirty minutes old gives InvalidSessionToken,
            // and a timestamp removed after signing gives InvalidAuthHeaders.
            Assert.Equal(ErrorCode.AuthenticateInvalidLogin, errorCode(SignedBy("PUT", "/iaserver/iaauthenticate", "jsmith", "Spring2024", DateTime.Now)));
            Assert.Equal(ErrorCode.AuthenticateInvalidLogin, errorCode(SignedBy("PUT", "/iaserver/iaauthenticate", "jsmith", "Welcome1", DateTime.Now, "/iaserver/other")));
            Assert.Equal(ErrorCode.InvalidSessionToken, errorCode(SignedBy("PUT", "/iaserver/iaauthenticate", "jsmith", "Welcome1", DateTime.Now.AddMinutes(-30))));
            Assert.Equal(ErrorCode.InvalidAuthHeaders, errorCode(headers => { SignedBy("PUT", "/iaserver/iaauthenticate", "jsmith", "Welcome1", DateTime.Now)(headers); headers.Remove("x-ln-timestamp"); }));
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
        public void HelpExampleFillsNullableEnumMembers()
        {
            // The filters are TypeStatusFilters?, a nullable type with no sample value of its own.
            var example = Send("GET", "ConfigurationService.svc/help/request/ZalsaRen|InterAction|API|Transport|Requests|ProjectSummaryDetailSearchCriteriaData/example");

            Assert.Equal(HttpStatusCode.OK, example.Item1);
            // The example fills the nullable enum member with 0.
            Assert.Contains("\"MattersFilter\":0", example.Item2);
        }

        [Fact]
        public void StatusPagesRunThroughAspNet()
        {
            // These pages come from the Pages listener rather than a service host, and no signing
            // headers are sent.
            var status = Send("GET", "SystemStatus.aspx");

            Assert.Equal(HttpStatusCode.OK, status.Item1);
            // The status page shows the same authentication mode that the configuration service
            // returns, and an OK service status.
            Assert.Contains("Authentication method:</td><td class=\"configValue\">INTERACTIONHMAC", status.Item2);
            Assert.Contains("WCF service status:</td><td class=\"configValue\">OK", status.Item2);
            // Each performance page has a form that posts back to that same page.
            Assert.Contains("<form method=\"post\" action=\"PerformanceLogs.aspx\"", Send("GET", "PerformanceLogs.aspx").Item2);
            Assert.Contains("<form method=\"post\" action=\"PerformanceStatistics.aspx\"", Send("GET", "PerformanceStatistics.aspx").Item2);
        }
    }
}
