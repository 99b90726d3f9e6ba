using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Text;
using System.Threading;
using IBardCore.Communication.Pipes;
using IBardCore.Communication.Shell;
using JalraNia;
using JalraNia.Configuration;
using JalraNia.FunctionalSubsystems;
using JalraNia.FunctionalSubsystems.Exceptions;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.GUI;
using RalvoRix.Paths;
using Xunit;

namespace Tests.ShellPipes
{
    /// <summary>
    /// Stands for a facade: each call goes to the handler given for its method name; other calls fail.
    /// </summary>
    sealed class Fake<T> : RealProxy
    {
        readonly Dictionary<string, Func<object[], object>> calls;
        public Fake(Dictionary<string, Func<object[], object>> calls) : base(typeof(T)) { this.calls = calls; }
        public static T Of(Dictionary<string, Func<object[], object>> calls = null)
            => (T)new Fake<T>(calls ?? new Dictionary<string, Func<object[], object>>()).GetTransparentProxy();
        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            if (!calls.TryGetValue(call.MethodName, out var handler))
                return new ReturnMessage(new NotSupportedException(call.MethodName), call);
            return new ReturnMessage(handler(call.Args), null, 0, call.LogicalCallContext, call);
        }
    }

    public class ShellPipeTests
    {
        static readonly Encoding Ansi = Encoding.GetEncoding(0);

        /// <summary>A request as the shell extension writes it: BinaryWriter fields in the ANSI code page.</summary>
        static byte[] Request(params object[] fields)
        {
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream, Ansi);
            foreach (var field in fields)
            {
                switch (field)
                {
                    case byte b: writer.Write(b); break;
                    case int i: writer.Write(i); break;
                    case string s: writer.Write(s); break;
                    default: throw new ArgumentException(field.GetType().Name);
                }
            }
            return stream.ToArray();
        }

        static RequestHandlerFactory Factory(IUserQueriesFacade queries, ProfileConfiguration profile = null, string guiUser = "gui")
        {
            var gui = Fake<IGuiProvider>.Of(new Dictionary<string, Func<object[], object>> { ["GetGuiUserName"] = a => guiUser });
            var dispatcher = Fake<IGuiDispatcher>.Of(new Dictionary<string, Func<object[], object>> { ["GetGui"] = a => gui });
            return new RequestHandlerFactory(Fake<ITaskManagementFacade>.Of(), Fake<IUserActionsFacade>.Of(), queries,
                Fake<ISynchronizationDatabase>.Of(), dispatcher, profile, null);
        }

        /// <summary>Runs one request through a handler the factory makes, as the shell server does after reading the type byte.</summary>
        static List<byte[]> Handle(RequestHandlerFactory factory, byte[] request)
        {
            var reader = new BinaryPayloadReader(new MemoryStream(request));
            byte kind = reader.GetKind();
            var replies = new List<byte[]>();
            foreach (var reply in factory.CreateHandler(new PipeHeaders(1, "S-1-5-21-7"), kind, reader).Invoke() ?? new PidlStreamHolder[0])
                replies.Add(((MemoryStream)reply.OpenStream()).ToArray());
            return replies;
        }

        /// <summary>The messages a pipe instance has queued for its client, each without its 4-byte length.</summary>
        static List<byte[]> Sent(PipeInstance instance)
        {
            var buffer = typeof(PipeInstance).GetField("_sendBuffer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(instance);
            var queue = (Queue<PipeMessage>)buffer.GetType().GetField("messages", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(buffer);
            var result = new List<byte[]>();
            foreach (var message in queue) result.Add(message.MessageBuffer);
            return result;
        }

        static void Receive(object server, string method, PipeInstance instance, byte[] message)
        {
            server.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(server, new object[] { instance, new MessageReceivedEventArgs(new PipeMessage(message), instance) });
        }

        static PipeInstance Instance() => new PipeInstance("test", 4096, 1, new ManualResetEvent(false));

        [Fact]
        public void HandshakeSelectsTheHandlersOfItsUser()
        {
            var asked = new List<string>();
            var factory = Factory(Fake<IUserQueriesFacade>.Of(), guiUser: "DOMAIN\\anna");
            var server = new ShellInformationProvider(sid => { asked.Add(sid); return sid == "S-1-5-21-7" ? factory : null; });

            // Before the handshake only the GUI-user request (38) is answered, with an empty name.
            var early = Instance();
            Receive(server, "InstanceMessageReceived", early, Request((byte)38));
            Assert.Equal(new[] { Request((byte)138, "") }, Sent(early));
            Assert.Empty(asked);

            var instance = Instance();
            Receive(server, "InstanceMessageReceived", instance, Request((byte)39, 3, "S-1-5-21-7"));
            Assert.Equal(3, instance.Headers.Version);
            Assert.Equal("S-1-5-21-7", instance.Headers.Sid);
            Receive(server, "InstanceMessageReceived", instance, Request((byte)38));
            Receive(server, "InstanceMessageReceived", instance, Request((byte)1));
            Assert.Equal(new[] { "S-1-5-21-7", "S-1-5-21-7" }, asked);
            var sent = Sent(instance);
            Assert.Equal(Request((byte)138, "DOMAIN\\anna"), sent[0]);
            // The root: id 1, special, empty name.
            Assert.Equal(new byte[] { 101, 1, 0, 0, 0, 0, 0, 0, 0, 1, 0 }, sent[1]);

            // A user the service does not know gets only the empty GUI-user answer.
            var stranger = Instance();
            Receive(server, "InstanceMessageReceived", stranger, Request((byte)39, 3, "S-1-5-21-9"));
            Receive(server, "InstanceMessageReceived", stranger, Request((byte)1));
            Receive(server, "InstanceMessageReceived", stranger, Request((byte)38));
            Assert.Equal(new[] { Request((byte)138, "") }, Sent(stranger));
        }

        [Fact]
        public void ItemStatusByLocalPathComesFromTheQueriesFacade()
        {
            var paths = new List<string>();
            var queries = Fake<IUserQueriesFacade>.Of(new Dictionary<string, Func<object[], object>>
            {
                ["GetItemLocalStatus"] = a => { paths.Add(((IBardLocalPath)a[0]).FullPath); return new ExtendedFileStatus(FileSynchronizationStatus.Synchronized, true); }
            });
            var file = Path.Combine(Path.GetTempPath(), "ShellPipeTests-" + Guid.NewGuid() + ".xml");
            var profile = ProfileConfiguration.Open(file, "anna");
            // 018's drive paths are Windows paths that Mono cannot root, so the tests use FTP locations.
            var replies = Handle(Factory(queries, profile), Request((byte)15, "ftp://nas/Docs/a.txt"));
            Assert.Equal(new[] { "ftp://nas/Docs/a.txt" }, paths);
            Assert.Equal(new byte[] { 115, 2, 0, 0, 0, 1 }, Assert.Single(replies));

            // Without rich visual styles the facade is not asked and every item is synchronized.
            profile.UseRichVisualStyles = false;
            replies = Handle(Factory(queries, profile), Request((byte)15, "ftp://nas/Docs/b.txt"));
            File.Delete(file);
            Assert.Single(paths);
            Assert.Equal(new byte[] { 115, 2, 0, 0, 0, 0 }, Assert.Single(replies));
        }

        [Fact]
        public void FailedLookupsAndUnknownRequestsGetTheErrorPath()
        {
            var queries = Fake<IUserQueriesFacade>.Of(new Dictionary<string, Func<object[], object>>
            {
                ["GetElementDescriptor"] = a => throw new FileSystemElementNotFoundException("gone")
            });
            // An element that is gone: the error reply with FileNotExists (3), for both handler layers.
            var missing = Request((byte)24, 1, 7, 0);
            Assert.Equal(new byte[] { 110, 3, 0, 0, 0 }, Assert.Single(Handle(Factory(queries), missing)));
            missing[0] = 29;
            Assert.Equal(new byte[] { 110, 3, 0, 0, 0, 0 }, Assert.Single(Handle(Factory(queries), missing)));

            // A type with no handler: the factory refuses it and the server reports the failure without a reply.
            Assert.Throws<ArgumentOutOfRangeException>(() => Handle(Factory(queries), Request((byte)5)));
            var factory = Factory(queries);
            var server = new ShellInformationProvider(sid => factory);
            var failures = new List<Exception>();
            server.RequestProcessingFailed += (s, e) => failures.Add(e.FailureCause);
            var instance = Instance();
            Receive(server, "InstanceMessageReceived", instance, Request((byte)39, 1, "S-1-5-21-7"));
            Receive(server, "InstanceMessageReceived", instance, Request((byte)14));
            Assert.IsType<ArgumentOutOfRangeException>(Assert.Single(failures).InnerException);
            Assert.Empty(Sent(instance));
        }

        [Fact]
        public void IncomingBufferReassemblesSplitRequests()
        {
            var owner = Instance();
            var received = new List<byte[]>();
            using (var buffer = new IncomingBuffer(64, owner))
            {
                buffer.MessageReceived += (s, e) => { Assert.Same(owner, s); Assert.Same(owner, e.Source); received.Add(e.Message.MessageBuffer); };
                var first = Request((byte)1);
                var second = Request((byte)15, "C:\\x");
                var wire = new MemoryStream();
                foreach (var message in new[] { first, second })
                {
                    wire.Write(BitConverter.GetBytes(message.Length), 0, 4);
                    wire.Write(message, 0, message.Length);
                }
                var bytes = wire.ToArray();
                // Reads of 3 bytes (part of a length), then 5 (the first message and 2 bytes of the next), then the rest.
                foreach (var (start, count) in new[] { (0, 3), (3, 5), (8, bytes.Length - 8) })
                {
                    Marshal.Copy(bytes, start, buffer.Buffer, count);
                    buffer.ReadFinished((uint)count);
                    if (start == 0) Assert.Empty(received);
                }
                Assert.Equal(new[] { first, second }, received);
            }
        }

        [Fact]
        public void GroupWithAnUnsynchronizedPathFirstIsMixed()
        {
            var queries = Fake<IUserQueriesFacade>.Of(new Dictionary<string, Func<object[], object>>
            {
                ["GetTwoWayStatus"] = a => TwoWayStatus.NotTwoWay,
                ["IsSynchronized"] = a => ((IBardLocalPath)a[0]).FullPath.EndsWith("b.txt")
            });
            var handler = new LocalFilesIBardOperationsHandler(Fake<IGuiDispatcher>.Of(), Fake<ITaskManagementFacade>.Of(), queries,
                Fake<IUserActionsFacade>.Of(), Fake<ISynchronizationDatabase>.Of(), null);
            Assert.Equal(LocalFilesGroupIBardStatus.MixedSynchronizedAndNot, handler.CheckFilesGroupIBardStatus(new[] { "ftp://nas/Docs/a.txt", "ftp://nas/Docs/b.txt" }));
        }

        [Fact]
        public void ContextMenuCommandIsSplitIntoCommandAndPaths()
        {
            var asked = new List<string>();
            var queries = Fake<IUserQueriesFacade>.Of(new Dictionary<string, Func<object[], object>>
            {
                ["GetTwoWayStatus"] = a => { asked.Add(((IBardLocalPath)a[0]).FullPath); return TwoWayStatus.RootOrDescendant; }
            });
            var handler = new LocalFilesIBardOperationsHandler(Fake<IGuiDispatcher>.Of(), Fake<ITaskManagementFacade>.Of(), queries,
                Fake<IUserActionsFacade>.Of(), Fake<ISynchronizationDatabase>.Of(), null);
            var server = new ContextMenuInformationProvider(sid => sid == "S-1-5-21-7" ? handler : null, Ansi);
            var instance = Instance();
            Receive(server, "OnContextMenuMessageReceived", instance, Ansi.GetBytes(PipeInstance.ICR_HS + ":2:S-1-5-21-7"));
            Assert.Equal("S-1-5-21-7", instance.Headers.Sid);

            Receive(server, "OnContextMenuMessageReceived", instance, Ansi.GetBytes(MsgCom.MENU_GET_STATUS_PREFIX + "ftp://nas/Docs*a.txt*b.txt" + "\0"));
            char sep = Path.DirectorySeparatorChar;
            Assert.Equal(new[] { "ftp://nas/Docs" + sep + "a.txt", "ftp://nas/Docs" + sep + "b.txt" }, asked);
            Assert.Equal(((int)LocalFilesGroupIBardStatus.TwoWayOrDescendant).ToString(), Ansi.GetString(Assert.Single(Sent(instance))));
        }
    }
}
