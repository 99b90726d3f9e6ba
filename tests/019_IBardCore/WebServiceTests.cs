using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using IBardCore;
using Dalnerix.SSO.Client;
using IBardCore.ClientVersion;
using IBardCore.Communication;
using IBardCore.Communication.WebServices;
using IBardCore.Communication.WebServices.Exceptions;
using IBardCore.OnlineBackup;
using JalraNia.Configuration;
using JalraNia.RemoteCommunication;
using JalraNia.RemoteCommunication.Exceptions.CriticalExceptions;
using Tests.ShellPipes;
using Xunit;

namespace Tests.WebServices
{
    public class WebServiceTests
    {
        sealed class Answer : IResponseWrapper
        {
            public Answer(ExceptionCode code) { ErrorCode = (int)code; }
            public int ErrorCode { get; }
            public string ErrorDescription => "server says no";
            public Guid? ErrorGuid => null;
        }

        static Exception Map(ExceptionCode code)
        {
            var map = typeof(Consumer).GetMethod("ProcessCommonResponseValues", BindingFlags.NonPublic | BindingFlags.Static);
            try { map.Invoke(null, new object[] { new Answer(code) }); return null; }
            catch (TargetInvocationException e) { return e.InnerException; }
        }

        [Fact]
        public void EachServerErrorCodeBecomesItsException()
        {
            Assert.Null(Map(ExceptionCode.Success));
            Assert.IsType<IBardCore.Communication.WebServices.AccountExpiredException>(Map(ExceptionCode.AccountExpired));
            Assert.IsType<InvalidSessionException>(Map(ExceptionCode.InvalidSession));
            Assert.IsType<SessionLimitExceededException>(Map(ExceptionCode.SessionLimitExceeded));
            Assert.IsType<WebServiceLogOnFailedException>(Map(ExceptionCode.LicenceNotAccepted));
            Assert.IsType<WebServiceLogOnFailedException>(Map(ExceptionCode.SidNumberExceed));
            Assert.IsType<MissingArsRegulationsException>(Map(ExceptionCode.MissingARSRegulations));
            Assert.IsType<WebServiceFileNotFoundException>(Map(ExceptionCode.FileNotFound));
            // A code the client does not know is critical and keeps the server's description.
            var unknown = Assert.IsType<CriticalException>(Map((ExceptionCode)999));
            Assert.Contains("server says no", unknown.Message);
        }

        [Fact]
        public void AddressesMoveOnAndWrapAround()
        {
            var addressing = new ServersAddressing();
            var changes = new List<AddressName>();
            addressing.AddressesChanged += (s, e) => changes.Add(e.AddressName);
            addressing.ConfigureAddresses(AddressName.ServiceAddress, new[] { "http://a", "http://b", "http://c" });
            addressing.ConfigureAddresses(AddressName.RSyncAddress, new[] { "r1" });

            Assert.Equal("http://a", addressing.GetCurrentAddress(AddressName.ServiceAddress));
            Assert.Equal(new[] { "http://b", "http://c", "http://a" },
                new[] { 1, 2, 3 }.Select(i => addressing.NextAddress(AddressName.ServiceAddress)));
            Assert.Equal("http://a", addressing.GetCurrentAddress(AddressName.ServiceAddress));
            // Each list moves on its own.
            Assert.Equal("r1", addressing.NextAddress(AddressName.RSyncAddress));

            // The same list again changes nothing; a new one starts at its first address.
            addressing.NextAddress(AddressName.ServiceAddress);
            addressing.ConfigureAddresses(AddressName.ServiceAddress, new[] { "http://a", "http://b", "http://c" });
            Assert.Equal("http://b", addressing.GetCurrentAddress(AddressName.ServiceAddress));
            addressing.ConfigureAddresses(AddressName.ServiceAddress, new[] { "http://d" });
            Assert.Equal("http://d", addressing.GetCurrentAddress(AddressName.ServiceAddress));
            Assert.Equal(new[] { AddressName.ServiceAddress, AddressName.RSyncAddress, AddressName.ServiceAddress }, changes.ToArray());
        }

        /// <summary>
        /// The backup server's SOAP service on this machine: answers each operation with what the test
        /// gives for it, with the session header, and records the operations in order.
        /// </summary>
        sealed class SoapStub : IDisposable
        {
            readonly HttpListener listener = new HttpListener();
            readonly Func<string, object> answer;
            public readonly List<string> Calls = new List<string>();
            public readonly string Url;

            public SoapStub(Func<string, object> answer)
            {
                this.answer = answer;
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                Url = "http://127.0.0.1:" + port + "/ws/";
                listener.Prefixes.Add(Url);
                listener.Start();
                new Thread(Serve) { IsBackground = true }.Start();
            }

            void Serve()
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); } catch { return; }
                    var request = new XmlDocument();
                    request.Load(context.Request.InputStream);
                    var body = request.GetElementsByTagName("Body", "http://schemas.xmlsoap.org/soap/envelope/")[0];
                    string operation = body.FirstChild.LocalName;
                    lock (Calls) Calls.Add(operation);
                    byte[] reply = Encoding.UTF8.GetBytes(Envelope(operation, answer(operation)));
                    context.Response.ContentType = "text/xml; charset=utf-8";
                    context.Response.OutputStream.Write(reply, 0, reply.Length);
                    context.Response.Close();
                }
            }

            /// <summary>The response element as the proxy method of the operation declares it.</summary>
            static string Envelope(string operation, object response)
            {
                var method = typeof(OnlineBackupBean).GetMethods().First(m => m.GetParameters().Length == 1 &&
                    m.GetParameters()[0].GetCustomAttributes<XmlElementAttribute>().Any(a => a.ElementName == operation));
                var element = method.ReturnParameter.GetCustomAttributes<XmlElementAttribute>().First();
                var text = new StringBuilder();
                using (var writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
                    new XmlSerializer(response.GetType(), null, new[] { typeof(FileV2) }, new XmlRootAttribute(element.ElementName) { Namespace = element.Namespace }, null).Serialize(writer, response);
                return "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Header>" +
                       "<session xmlns=\"http://session.ejb.ws.galrarix.dalnerix.com/\">session-1</session></soap:Header>" +
                       "<soap:Body>" + text + "</soap:Body></soap:Envelope>";
            }

            public void Dispose() { listener.Close(); }
        }

        static readonly IBardWSError Ok = new IBardWSError { code = 0 };

        internal static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
        }

        /// <summary>
        /// A Consumer on the given addresses. The constructor cannot run here: under the test host there is
        /// no entry assembly, whose version ProductClientVersion reads (the service's log-on test runs it in
        /// galraRix.exe). Its field initializers run; the fields its body sets are set as it sets them.
        /// </summary>
        internal static Consumer NewConsumer(IServersAddressing addressing, IIB24Profiles profiles)
        {
            var consumer = (Consumer)FormatterServices.GetUninitializedObject(typeof(Consumer));
            var constructor = typeof(Consumer).GetConstructor(new[] { typeof(IServersAddressing), typeof(IIB24Profiles) });
            Assert.Throws<TargetInvocationException>(() => constructor.Invoke(consumer, new object[] { addressing, profiles }));
            var version = (ProductClientVersion)FormatterServices.GetUninitializedObject(typeof(ProductClientVersion));
            Set(version, "versionNumber", new Version(1, 0, 0, 0));
            Set(version, "productCodeString", "Client");
            Set(version, "operatingSystemString", "Unix");
            string url = addressing.GetCurrentAddress(AddressName.ServiceAddress);
            Set(consumer, "clientVersion", version);
            Set(consumer, "wsRWClient", new OnlineBackupBean { Url = url });
            Set(consumer, "wsClient", new OnlineBackupBean { Url = url });
            Set(consumer, "serversAddressing", addressing);
            Set(consumer, "addressCheckLock", new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion));
            Set(consumer, "isScheduledCheckScheduled", true);
            Set(consumer, "csmclient", new CSMClient(new Uri(url), new Uri(url)));
            Set(consumer, "profiles", profiles);
            return consumer;
        }

        [Fact]
        public void FailedCallMovesToTheNextServiceAddress()
        {
            using (var server = new SoapStub(operation => new GetAccountGroupsResponse { err = Ok, AccountGroups = new[] { "sales" } }))
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                string closed = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/ws/";
                probe.Stop();
                var addressing = new ServersAddressing();
                addressing.ConfigureAddresses(AddressName.ServiceAddress, new[] { closed, server.Url });
                var consumer = NewConsumer(addressing, Fake<IIB24Profiles>.Of());

                // The refused connection is retried on the next address, two seconds later.
                Assert.Equal(new[] { "sales" }, consumer.GetAccountGroups());
                Assert.Equal(server.Url, addressing.GetCurrentAddress(AddressName.ServiceAddress));
                Assert.Equal(new[] { "GetAccountGroups" }, server.Calls);
            }
        }

        [Fact]
        public void DatabaseBackupIdIsNullOnlyWhenTheServerSendsNone()
        {
            long? id = 42;
            using (var server = new SoapStub(operation => new GetDatabaseBackupIdByNamesResponse { Error = Ok, BackupId = id ?? 0, detSpecified = id.HasValue }))
            {
                var addressing = new ServersAddressing();
                addressing.ConfigureAddresses(AddressName.ServiceAddress, new[] { server.Url });
                var consumer = NewConsumer(addressing, Fake<IIB24Profiles>.Of());
                // The set-up of a database backup task asks first, and registers it only when there is none.
                Assert.Equal(42L, consumer.GetDatabaseBackupId("SQL1", "sales"));
                id = null;
                Assert.Null(consumer.GetDatabaseBackupId("SQL1", "sales"));
            }
        }

        [Fact]
        public void DatabaseBackupWithoutFilesIsListedWithNoFiles()
        {
            var part = new DBBackupDescriptorListPart { lastPart = true, backupDetails = new[] { new DBBackupDescriptor { id = 4, sn = "SQL1", dn = "sales" } } };
            using (var server = new SoapStub(operation => new GetDatabaseBackupDetailsListResponse { Error = Ok, Descriptors = part }))
            {
                var addressing = new ServersAddressing();
                addressing.ConfigureAddresses(AddressName.ServiceAddress, new[] { server.Url });
                // The restore tool's list (MainApiService.ListExistingDatabaseBackupDetails) reads the files of each backup.
                Assert.Empty(Assert.Single(NewConsumer(addressing, Fake<IIB24Profiles>.Of()).GetAllDBBackupDetails()).BackupFiles);
            }
        }

        [Fact]
        public void PermissionsOfAMissingFileGiveTheServersError()
        {
            using (var server = new SoapStub(operation => new GetFilePermissionsResponse { Error = new IBardWSError { code = (int)ExceptionCode.FileNotFound } }))
            {
                var addressing = new ServersAddressing();
                addressing.ConfigureAddresses(AddressName.ServiceAddress, new[] { server.Url });
                // The error reply carries no permissions.
                Assert.Throws<WebServiceFileNotFoundException>(() => NewConsumer(addressing, Fake<IIB24Profiles>.Of()).GetFilePermissions(5));
            }
        }

        [Fact]
        public void RecycleBinIsAskedForAsASpecialFolder()
        {
            using (var server = new SoapStub(operation => new GetSpecialFolderResponse { err = Ok, file = new FileV2 { id = 9, n = "bin", f = true } }))
            {
                var addressing = new ServersAddressing();
                addressing.ConfigureAddresses(AddressName.ServiceAddress, new[] { server.Url });
                // The remote tree's top level (001 RootFolder) asks for it on every load.
                Assert.Equal(9, NewConsumer(addressing, Fake<IIB24Profiles>.Of()).GetSpecialFolder(SpecialFileType.Recycle, null).Id);
                Assert.Equal(new[] { "GetSpecialFolder" }, server.Calls);
            }
        }

        [Fact]
        public void FindUsersKeepsOnlyTheAccountsMatchingTheName()
        {
            using (var fixture = new Tests.ServerRoundTrip.ServerFixture())
            {
                // The backup server stand-in matches the name against the accounts' e-mail.
                fixture.Server.Store.Settings.Accounts[0].Email = "anna@example.com";
                var addressing = new ServersAddressing();
                addressing.ConfigureAddresses(AddressName.ServiceAddress, new[] { "http://127.0.0.1:" + fixture.WebServicePort + "/backup/OnlineBackup" });
                var consumer = NewConsumer(addressing, Fake<IIB24Profiles>.Of(new Dictionary<string, Func<object[], object>> { ["SaveAlt"] = a => null }));
                consumer.LogOn(new PlainAuthCredentials("anna@example.com", "S-1-5-21-7", "secret".ToCharArray()), null);
                Assert.Equal("anna@example.com", Assert.Single(consumer.FindUsers(null, "anna", null, null)).Login);
            }
        }

        [Fact]
        public void InvalidSessionLeadsToOneReLogOnAndOneRetry()
        {
            int groupCalls = 0;
            using (var server = new SoapStub(operation =>
            {
                switch (operation)
                {
                    case "GetRid":
                        return new GetRidResponse { err = Ok, getRidResult = new Rid { Value = "rid-1" } };
                    case "ForceLoginSSO":
                        return new ForceLoginSSOResponse { err = Ok, loginResult = new LoginResult { login = "anna" } };
                    case "LoginSSO":
                        return new LoginSSOResponse { Error = Ok, loginResult = new LoginResult { login = "anna" } };
                    case "GetAccountGroups":
                        // The first answer says the session is no longer valid.
                        return ++groupCalls == 1
                            ? new GetAccountGroupsResponse { err = new IBardWSError { code = (int)ExceptionCode.InvalidSession } }
                            : new GetAccountGroupsResponse { err = Ok, AccountGroups = new[] { "accounting" } };
                    default:
                        throw new InvalidOperationException(operation);
                }
            }))
            {
                var addressing = new ServersAddressing();
                addressing.ConfigureAddresses(AddressName.ServiceAddress, new[] { server.Url });
                var saved = new List<string>();
                var profiles = Fake<IIB24Profiles>.Of(new Dictionary<string, Func<object[], object>> { ["SaveAlt"] = a => { saved.Add((string)a[0]); return null; } });

                var consumer = NewConsumer(addressing, profiles);

                string previousUser = Environment.GetEnvironmentVariable("SSO_STANDIN_USER");
                Environment.SetEnvironmentVariable("SSO_STANDIN_USER", "anna");
                try
                {
                    consumer.LogOn(new PlainAuthCredentials("anna", "S-1-5-21-7", "secret".ToCharArray()), null);
                }
                finally
                {
                    Environment.SetEnvironmentVariable("SSO_STANDIN_USER", previousUser);
                }
                Assert.Equal("session-1", consumer.LocalSessionId);
                Assert.Equal(new[] { "anna" }, saved);
                Assert.Equal(new[] { "GetRid", "ForceLoginSSO" }, server.Calls);

                server.Calls.Clear();
                Assert.Equal(new[] { "accounting" }, consumer.GetAccountGroups());
                Assert.Equal(new[] { "GetAccountGroups", "LoginSSO", "GetAccountGroups" }, server.Calls);
            }
        }
    }
}
