using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Threading;
using JalraNia.FunctionalSubsystems;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.FunctionalSubsystems.DatabaseBackup.Data;
using JalraNia.FunctionalSubsystems.Exceptions;
using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.TaskScheduler;
using Moq;
using RalvoRix;
using RalvoRix.Paths;
using ServiceClientCommon;
using ServiceClientCommon.API;
using Xunit;

namespace Tests.CommandLine
{
    /// <summary>
    /// ProcessArgs unregisters every remoting channel of the process when it ends: these tests
    /// run alone, not beside others that use remoting.
    /// </summary>
    [CollectionDefinition("IBardCLI remoting", DisableParallelization = true)]
    public class CommandLineRemotingCollection
    {
    }

    /// <summary>
    /// The client's command line (IBardCLI.CommandLine.ProcessArgs) posts its tasks to the
    /// service's ServiceAPI over remoting (ipc, port 9091); here the test plays the service (a
    /// ServiceAPI that records the tasks) and the running client (its single-instance mutex), so
    /// no client is started.
    /// </summary>
    [Collection("IBardCLI remoting")]
    public class CommandLineTests : IDisposable
    {
        private readonly RecordingServiceAPI _service = new RecordingServiceAPI();
        private readonly Mutex _guiRunning = new Mutex(false, "1IBardClient1");
        private readonly EventWaitHandle _remotingReady = RemotingEventCreator.CreateCommonEvent("Global\\1IB24RemotingReady1");
        private readonly TextWriter _out = Console.Out;
        private readonly TextWriter _err = Console.Error;
        private readonly StringWriter _output = new StringWriter();
        private readonly StringWriter _errors = new StringWriter();

        public CommandLineTests()
        {
            var props = new Dictionary<string, string> { { "portName", IBardChannelConfigurator.GetCurrentConfigurator(9091).GetChannelUri(9091).Substring("ipc://".Length) }, { "name", "test service " + Guid.NewGuid() } };
            var provider = new BinaryServerFormatterSinkProvider { TypeFilterLevel = System.Runtime.Serialization.Formatters.TypeFilterLevel.Full };
            ChannelServices.RegisterChannel(new IpcServerChannel(props, provider), false);
            RemotingServices.Marshal(_service, "ServiceAPI");
            // Off Windows the service's named event does not reach the client's process: it is not set.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                _remotingReady.Set();
            Console.SetOut(_output);
            Console.SetError(_errors);
        }

        public void Dispose()
        {
            Console.SetOut(_out);
            Console.SetError(_err);
            RemotingServices.Disconnect(_service);
            foreach (IChannel channel in ChannelServices.RegisteredChannels)
            {
                ChannelServices.UnregisterChannel(channel);
            }
            _guiRunning.Dispose();
            _remotingReady.Dispose();
        }

        private static T Field<T>(object task, string name)
        {
            return (T)task.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(task);
        }

        /// <summary>
        /// The database switches as the option set hands them over (ProcessArgs posts one
        /// AddDBTask per model; under Mono the task cannot be made: WindowsIdentity.User is not
        /// implemented there).
        /// </summary>
        [Fact]
        public void DatabaseSwitchesMakeOneModelPerServerWithItsDatabasesAndTheSharedCredentials()
        {
            Type type = typeof(IBardCLI.CommandLine).Assembly.GetType("IBardCLI.ParametersHandler");
            object handler = Activator.CreateInstance(type, true);
            Action<string, string> call = (method, value) => type.GetMethod(method).Invoke(handler, new object[] { value });
            call("SetDatabaseBackup", "d");
            call("AddServer", "SRV1");
            call("AddDatabase", "db1");
            call("AddDatabase", "db2");
            call("AddServer", "SRV2\\SQL");
            call("AddDatabase", "db3");
            call("SetUser", "sa");
            call("SetPassword", "secret");
            call("SetLoacalPath", "galraRix://backups");

            Assert.False((bool)type.GetProperty("Error").GetValue(handler));
            var models = (IList<DBBackupData>)type.GetProperty("Models").GetValue(handler);
            Assert.Equal(2, models.Count);
            Assert.Equal("SRV1", models[0].ServerName);
            Assert.Equal(new[] { "db1", "db2" }, models[0].Database);
            Assert.Equal("SRV2\\SQL", models[1].ServerName);
            Assert.Equal(new[] { "db3" }, models[1].Database);
            Assert.True(models[1].UserLoginAuthorization);
            Assert.Equal("sa", models[1].User);
            Assert.Equal("secret", models[1].Password);
            Assert.Equal("galraRix://backups", models[0].RemotePath);
        }

        [Theory]
        [InlineData("-d", "--dbname=db1")]           // a database needs its server
        [InlineData("-d", "-s=SRV", "-a=sql")]       // SQL Server authentication needs the login
        [InlineData("-d", "-s=SRV", "-a=kerberos")]  // an unknown authentication
        [InlineData("--tId=abc")]                    // a trigger id is a number
        public void AMissingOrWrongSwitchIsReportedAndNothingIsPosted(params string[] args)
        {
            IBardCLI.CommandLine.ProcessArgs(args);

            Assert.Empty(_service.Tasks);
            Assert.NotEqual("", _errors.ToString());
            Assert.Contains("--help", _output.ToString());
        }

        [Fact]
        public void ASwitchWithoutItsRequiredValueIsReported()
        {
            IBardCLI.CommandLine.ProcessArgs(new[] { "-d", "-s=SRV", "-u" });

            Assert.Empty(_service.Tasks);
            Assert.Contains("-u", _errors.ToString());
        }

        [Fact]
        public void TriggerIdPostsTheSynchronizationOfTheTriggerForTheProfile()
        {
            IBardCLI.CommandLine.ProcessArgs(new[] { "--triggerId=42", "--user=profilehash" });

            APITask task = Assert.Single(_service.Tasks);
            Assert.Equal("RaiseSynchronizationNeedTask", task.Name);
            Assert.Equal(42L, Field<long>(task, "_triggerId"));
            Assert.Equal("profilehash", Field<string>(task, "_profileHash"));

            // Inside the service the task runs the trigger on the logged facade of the profile.
            var scheduler = new Mock<IScheduler>();
            var facade = new Mock<IServiceFacade>();
            facade.SetupGet(f => f.ScheduleFacade).Returns(scheduler.Object);
            var administrator = new Mock<IServiceAdministrator>();
            Assert.Equal(CheckTaskResult.InsufficientRights, task.CheckTask(administrator.Object));
            administrator.Setup(a => a.FindServiceFacadeByProfileHash("profilehash")).Returns(facade.Object);
            Assert.Equal(CheckTaskResult.Ok, task.CheckTask(administrator.Object));
            task.Run(administrator.Object);
            scheduler.Verify(s => s.RunTrigger(42, facade.Object.BackgroundSynchronization, facade.Object.SQLServerBackup));
            Assert.True(task.TaskResult);
        }

        private class RecordingServiceAPI : ServiceAPI
        {
            public readonly List<APITask> Tasks = new List<APITask>();

            public override void AddTask(APITask task)
            {
                Tasks.Add(task);
            }

            public override SynchroniousTaskResponse ExecuteSynchronously(APITask task)
            {
                throw new NotSupportedException();
            }

            public override object InitializeLifetimeService()
            {
                return null;
            }
        }
    }

    /// <summary>
    /// AddDBTask runs inside the service: it adds the database backup tasks through the logged
    /// facade of the Windows user that has a window open, after checking the remote folder.
    /// </summary>
    public class AddDBTaskTests
    {
        private readonly Mock<IServiceAdministrator> _administrator = new Mock<IServiceAdministrator>();
        private readonly Mock<IServiceFacade> _facade = new Mock<IServiceFacade>();
        private readonly Mock<ITaskManagementFacade> _tasks = new Mock<ITaskManagementFacade>();
        private readonly Mock<IUserQueriesFacade> _queries = new Mock<IUserQueriesFacade>();
        private readonly Mock<IGuiProvider> _gui = new Mock<IGuiProvider>();
        private readonly DBBackupData _model = new DBBackupData { ServerName = "SRV", Database = new List<string> { "db" } };

        public AddDBTaskTests()
        {
            _administrator.Setup(a => a.FindServiceFacadeWithGui("S-1-5-21-1")).Returns(_facade.Object);
            _facade.SetupGet(f => f.TaskManagementFacade).Returns(_tasks.Object);
            _facade.SetupGet(f => f.UserQueriesFacade).Returns(_queries.Object);
            var dispatcher = new Mock<IGuiDispatcher>();
            dispatcher.Setup(d => d.GetGui(It.IsAny<GuiProviderContext>())).Returns(_gui.Object);
            _facade.SetupGet(f => f.GuiDispatcher).Returns(dispatcher.Object);
        }

        /// <summary>
        /// The task as the command line makes it for the Windows user "S-1-5-21-1" (made without
        /// its constructor, which reads the user's SID: not implemented under Mono).
        /// </summary>
        private APITask NewTask()
        {
            Type type = typeof(IBardCLI.CommandLine).Assembly.GetType("IBardCLI.AddDBTask");
            var task = (APITask)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(type);
            type.GetField("_model", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(task, _model);
            type.GetField("_userSid", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(task, "S-1-5-21-1");
            typeof(APITask).GetField("_bestBeforeDate", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(task, DateTime.MaxValue);
            return task;
        }

        private void RemoteFolder(bool isSynchronized, bool hasWritePrivilege)
        {
            var directory = new Mock<IDirectory>();
            directory.SetupGet(d => d.IsSynchronized).Returns(isSynchronized);
            directory.SetupGet(d => d.HasWritePrivilege).Returns(hasWritePrivilege);
            var handle = new Mock<IFileSystemHandle>();
            handle.Setup(h => h.GetContents()).Returns(directory.Object);
            _queries.Setup(q => q.ObtainFileSystemHandle(It.IsAny<IBardVisualRemotePath>())).Returns(handle.Object);
        }

        [Fact]
        public void RunAddsTheTasksThroughTheFacadeOfTheUserWithAWindow()
        {
            APITask task = NewTask();
            Assert.Equal(CheckTaskResult.Ok, task.CheckTask(_administrator.Object));

            task.Run(_administrator.Object);

            _tasks.Verify(t => t.AddDatabasesBackupTasksWithGUI(_model, It.Is<GuiProviderContext>(c => c.Id == "S-1-5-21-1")));
            Assert.True(task.TaskResult);
            Assert.Equal(CheckTaskResult.InsufficientRights, task.CheckTask(new Mock<IServiceAdministrator>().Object));
        }

        [Theory]
        [InlineData(false, true, "galraRix://backups")]
        [InlineData(true, true, null)]    // a synchronized folder is refused
        [InlineData(false, false, null)]  // so is one without the right to write
        public void ARefusedRemoteFolderIsDroppedAndTheWizardAsksForIt(bool isSynchronized, bool hasWritePrivilege, string expected)
        {
            _model.RemotePath = "galraRix://backups";
            RemoteFolder(isSynchronized, hasWritePrivilege);

            NewTask().Run(_administrator.Object);

            Assert.Equal(expected, _model.RemotePath);
            _gui.Verify(g => g.ShowMessage(It.IsAny<string>()), Times.Exactly(expected == null ? 1 : 0));
            _tasks.Verify(t => t.AddDatabasesBackupTasksWithGUI(_model, It.IsAny<GuiProviderContext>()));
        }

        [Fact]
        public void AFolderUnderTheHomeSignIsKeptUnderTheUsersRoot()
        {
            var root = new Mock<IFileSystemHandle>();
            root.Setup(h => h.GetRemotePath()).Returns(IBardVisualRemotePath.Wrap("galraRix://?udir"));
            _queries.Setup(q => q.GetUserRootHandle()).Returns(root.Object);
            RemoteFolder(false, true);
            _model.RemotePath = "~/dbbackups";

            NewTask().Run(_administrator.Object);

            Assert.Equal("galraRix://?udir/dbbackups", _model.RemotePath);
        }

        [Fact]
        public void AMissingRemoteFolderIsDropped()
        {
            _model.RemotePath = "galraRix://nothere";
            _queries.Setup(q => q.ObtainFileSystemHandle(It.IsAny<IBardVisualRemotePath>())).Throws(new FileSystemElementNotFoundException("not found"));

            NewTask().Run(_administrator.Object);

            Assert.Null(_model.RemotePath);
            _gui.Verify(g => g.ShowMessage("not found"));
        }
    }
}
