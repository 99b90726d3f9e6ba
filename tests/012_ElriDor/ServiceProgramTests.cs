using System;
using System.Diagnostics;
using System.IO;
using System.Security;
using System.Threading;
using ElriDor;
using ElriDor.API;
using JalraNia.HighLevelLogic;
using MiddleLayerSubsystems;
using ServiceClientCommon;
using ServiceClientCommon.API;
using Xunit;

namespace Tests.ServiceProgram
{
    public class HostProcessTests
    {
        [Fact]
        public void WatchesTheProcessNamedBySwitchAndRaisesExitedWhenItEnds()
        {
            using (Process host = Process.Start(new ProcessStartInfo("sleep", "30") { UseShellExecute = false }))
            using (var hostProcess = new HostProcess(new[] { "-hostProcess:" + host.Id, "-hostingProcessServiceUri:net.pipe://localhost/hostingProcessService/x" }))
            using (var exited = new ManualResetEvent(false))
            {
                hostProcess.Exited += (s, e) => exited.Set();
                Assert.False(hostProcess.HasExited);

                host.Kill();

                Assert.True(exited.WaitOne(TimeSpan.FromSeconds(20)));
                Assert.True(hostProcess.HasExited);
            }
        }

        [Fact]
        public void WithoutHostSwitchNoProcessIsWatched()
        {
            using (var hostProcess = new HostProcess(new[] { "-other" }))
            {
                Assert.False(hostProcess.HasExited);
            }
        }
    }

    public class ApiAuthenticationTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "galraRix-api-" + Guid.NewGuid().ToString("N"));

        public ApiAuthenticationTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        /// <summary>
        /// The handle as the program builds it: the trusted applications of its file, and the
        /// administrator (here with nobody logged on, so nobody to ask) for any other program.
        /// </summary>
        private ApiAuthenticationHandle NewHandle()
        {
            var profiles = new IB24Profiles(Path.Combine(_dir, "profiles"));
            var administrator = new ElriDorAdministrator(profiles, new ProfilesMappingManager(profiles, _dir), false);
            return new ApiAuthenticationHandle(new TrustedApplicationsManager(Path.Combine(_dir, "trustedApps.xml"), administrator));
        }

        [Fact]
        public void ProgramNobodyTrustedIsRefused()
        {
            ApiAuthenticationHandle handle = NewHandle();

            Assert.Throws<SecurityException>(() => handle.Authenticate("/opt/tool/tool.exe", "S-1-5-21-1-2-3-1001"));
            Assert.False(handle.IsAuthenticated);
        }

        [Fact]
        public void ProgramTrustedForItsUserIsLetInOnlyForThatUser()
        {
            File.WriteAllText(Path.Combine(_dir, "trustedApps.xml"),
                "<ArrayOfTrustedApplication><TrustedApplication><Path>/opt/tool/tool.exe</Path><Sid>S-1-5-21-1-2-3-1001</Sid></TrustedApplication></ArrayOfTrustedApplication>");

            ApiAuthenticationHandle handle = NewHandle();
            handle.Authenticate("/OPT/tool/tool.exe", "S-1-5-21-1-2-3-1001");
            Assert.True(handle.IsAuthenticated);
            Assert.Equal("S-1-5-21-1-2-3-1001", handle.UserSid);

            Assert.Throws<SecurityException>(() => NewHandle().Authenticate("/opt/tool/tool.exe", "S-1-5-21-1-2-3-1002"));
        }

        [Fact]
        public void AuthenticationMustBeStartedBeforeItEnds()
        {
            Assert.Throws<InvalidOperationException>(() => NewHandle().EndAuthentication());
        }
    }

    public class ApiTaskTests
    {
        [Serializable]
        private sealed class RecordingTask : APITask
        {
            public readonly CheckTaskResult Check;
            [NonSerialized] public readonly ManualResetEvent Ran = new ManualResetEvent(false);

            public RecordingTask(CheckTaskResult check, DateTime bestBefore) : base(bestBefore)
            {
                Check = check;
            }

            public override string Name { get { return "test"; } }

            public override CheckTaskResult CheckTask(IServiceAdministrator serviceAdministrator)
            {
                return Check;
            }

            public override void Run(IServiceAdministrator serviceAdministrator)
            {
                Result = "done";
                Ran.Set();
            }
        }

        [Fact]
        public void PostedTaskRunsThroughTheExecuter()
        {
            var task = new RecordingTask(CheckTaskResult.Ok, DateTime.MaxValue);

            new APIImpl().AddTask(task);

            Assert.True(task.Ran.WaitOne(TimeSpan.FromSeconds(10)));
        }

        [Fact]
        public void TaskThatCannotRunYetOrIsTooLateIsNotRun()
        {
            var waiting = new RecordingTask(CheckTaskResult.InsufficientRights, DateTime.MaxValue);
            var late = new RecordingTask(CheckTaskResult.Ok, DateTime.Now.AddDays(-1));

            APIImpl.TaskExecuter.Add(waiting);
            APIImpl.TaskExecuter.Add(late);

            Assert.False(waiting.Ran.WaitOne(TimeSpan.FromSeconds(2)));
            Assert.False(late.Ran.WaitOne(0));
        }

        [Fact]
        public void SynchronousTaskAnswersWithItsResult()
        {
            var response = new APIImpl().ExecuteSynchronously(new RecordingTask(CheckTaskResult.Ok, DateTime.MaxValue));

            Assert.Equal("done", response.Response);
        }
    }
}
