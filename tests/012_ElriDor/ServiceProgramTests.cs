using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Channels;
using System.Runtime.Serialization;
using System.Security;
using System.Threading;
using ElriDor;
using ElriDor.API;
using BackupServer;
using IBardCore;
using IBardCore.Communication.WebServices;
using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.RemoteCommunication;
using JalraNia.RemoteCommunication.Exceptions;
using MiddleLayerSubsystems;
using ServiceClientCommon;
using ServiceClientCommon.API;
using Moq;
using Tests.ServerRoundTrip;
using Utils.Helpers;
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

    /// <summary>
    /// galraRix.exe started as the README starts it under Mono (its installation path in the registry of
    /// the HOME it is given), the backup-server stand-in on the ports of the settings file deployed beside
    /// it, and a client that logs on over remoting as 002's PreInitService and LoginService do.
    /// </summary>
    [Collection("IBardCLI remoting")]
    public class ServiceLogOnTests
    {
        [Fact]
        public void ClientLogsOnToTheRunningServiceWhoseFacadesAnswer()
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            string home = Path.Combine(Path.GetTempPath(), "galraRix-logon-" + Guid.NewGuid().ToString("N"));
            string registry = Path.Combine(home, ".mono", "registry", "CurrentUser", "software", "dalnerix", "ibard");
            Directory.CreateDirectory(registry);
            File.WriteAllText(Path.Combine(registry, "values.xml"), "<values><value name=\"InstalationPath\" type=\"string\">" + bin + "</value></values>");
            ServerSettings settings = ServerSettings.Load(Path.Combine(bin, "BackupServer.settings.xml"));
            settings.BaseFolder = home;
            settings.VersionServicePort = ServerFixture.FreePort();
            Process host = Process.Start(new ProcessStartInfo("sleep", "600") { UseShellExecute = false });
            var start = new ProcessStartInfo("mono", "galraRix.exe -hostProcess:" + host.Id) { UseShellExecute = false, WorkingDirectory = bin };
            start.EnvironmentVariables["HOME"] = home;
            // The stand-in's TLS certificate is trusted in this user's store, which the service shares.
            start.EnvironmentVariables["XDG_CONFIG_HOME"] = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // The in-process stand-in keeps a changed password in memory: the sign-in stand-in is told it here.
            start.EnvironmentVariables["SSO_STANDIN_USER"] = "user@example.com";
            start.EnvironmentVariables["SSO_STANDIN_PASSWORD"] = "secret2";
            IChannelConfigurator configurator = IBardChannelConfigurator.GetCurrentConfigurator(9091);
            IChannel channel = configurator.ConfigureClientChannel();
            ChannelServices.RegisterChannel(channel, false);
            using (var server = new Server(settings))
            using (Process service = Process.Start(start))
            {
                try
                {
                    server.Start();
                    var provider = (IServiceAdministratorProvider)Activator.GetObject(typeof(IServiceAdministratorProvider), configurator.GetChannelUri(9091) + "/ServiceAdministratorProvider");
                    IServiceAdministrator administrator = null;
                    for (int attempt = 0; administrator == null; attempt++)
                    {
                        try { administrator = provider.ServiceAdministrator; }
                        catch (Exception) when (attempt < 60) { Thread.Sleep(1000); }
                    }
                    // Started without the hosting service's address: the client's start-up check reads the update state.
                    Assert.NotNull(administrator.AutoUpdaterService.AutoUpdaterState);
                    Func<string, IServiceFacade> connect = password =>
                    {
                        IAsyncResult result = administrator.BeginConnect(new IB24Credentials("user@example.com", password, WindowsPrincipalHelper.UserSid, new object()), null, null, null);
                        result.AsyncWaitHandle.WaitOne();
                        return administrator.EndConnect(result);
                    };

                    IServiceFacade facade = connect("secret");

                    Assert.Equal("user@example.com", facade.Credentials.Login);
                    Assert.True(System.Runtime.Remoting.RemotingServices.IsTransparentProxy(facade.TaskManagementFacade));
                    Assert.NotNull(facade.ScheduleFacade.GetSchedulesDescriptors());
                    // A question that returns a value, answered by the service's own GUI stand-in.
                    Assert.False(facade.UserActionsFacade.AskAndDisableSynchronizationOnRoots(new long[0], GuiProviderContext.Empty));
                    // The settings tab reads back what it set.
                    foreach (bool allow in new[] { true, false })
                    {
                        facade.UserActionsFacade.SetAllowRemoteLogout(allow);
                        Assert.Equal(allow, facade.UserActionsFacade.GetRemoteUserSettings().AllowRemoteLogout);
                    }
                    // The invitation window's site address: its page and parameters cross remoting to the service.
                    var invitation = new Utils.UrlParameters("mail");
                    invitation.AddParameter("type", "0");
                    Assert.StartsWith("http://127.0.0.1:" + settings.WebServicePort + "/AutoLogin/", facade.UserActionsFacade.GetAutoLoginUrl(UserProfileLinkTag.Invitation, invitation, GuiProviderContext.Empty));
                    // Saved as 002's LoginService.SavePassword saves it, the log-ons by itself set as the settings
                    // tab sets them: both stay through a password change (the service's is turned off again after).
                    facade.SavePassword((IB24Credentials)facade.Credentials, true);
                    administrator.SetAutoLoginGUI((IB24Credentials)facade.Credentials, true);
                    administrator.SetAutoLoginService((IB24Credentials)facade.Credentials, true);
                    facade.ChangePassword("secret", "secret2");
                    IB24Credentials saved = administrator.GetProfiles(WindowsPrincipalHelper.UserSid).Single();
                    administrator.SetAutoLoginService(saved, false);
                    Assert.True(saved.AutoLoginGui && saved.AutoLoginByService && saved.Password == "secret2");
                    // A wrong password is refused with the sign-in's own error.
                    Exception refused = Record.Exception(() => connect("wrong"));
                    Assert.IsNotType<SerializationException>(refused);
                    Assert.NotNull(refused);
                    Assert.False(service.HasExited);
                    // 002's GUI registered, then gone without a log-off; the host's end stops the service, the user's facade with it.
                    IChannel gui = IBardChannelConfigurator.GetCurrentConfigurator(IBardChannelConfigurator.GenerateGuiPort()).ConfigureServerChannel("gui");
                    ChannelServices.RegisterChannel(gui, false);
                    facade.RegisterProvider((IGuiProvider)Activator.CreateInstance(typeof(selriFen.WpfGuiProvider), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { null }, null));
                    ChannelServices.UnregisterChannel(gui);
                    host.Kill();
                    Assert.True(service.WaitForExit(60000));
                    Assert.Equal(0, service.ExitCode);
                }
                finally
                {
                    if (!service.HasExited)
                        service.Kill();
                    ChannelServices.UnregisterChannel(channel);
                    Directory.Delete(home, true);
                }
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

        [Fact]
        public void ApiLogOnToAnAccountNobodyIsLoggedOnToFails()
        {
            var profiles = new IB24Profiles(Path.Combine(_dir, "profiles"));
            var administrator = new ElriDorAdministrator(profiles, new ProfilesMappingManager(profiles, _dir), false);
            var api = new MainApiService(administrator, new TrustedApplicationsManager(Path.Combine(_dir, "trustedApps.xml"), administrator), null);

            Assert.False(api.LogOn("anna@example.com"));
            Assert.False(api.IsLogged);
        }
    }

    public class ProfilesMigrationTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "galraRix-migration-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void MovedProfileFolderKeepsItsSubfolders()
        {
            string source = Path.Combine(_dir, "old"), dest = Path.Combine(_dir, "new");
            Directory.CreateDirectory(Path.Combine(source, "profile", "cache"));
            Directory.CreateDirectory(dest);
            File.WriteAllText(Path.Combine(source, "profile", "synch.dat"), "db");
            File.WriteAllText(Path.Combine(source, "profile", "cache", "item"), "kept");

            typeof(ProfilesMigration).GetMethod("MoveIBardContents", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(new ProfilesMigration(dest, null), new object[] { source, dest });

            Assert.Equal("db", File.ReadAllText(Path.Combine(dest, "profile", "synch.dat")));
            Assert.Equal("kept", File.ReadAllText(Path.Combine(dest, "profile", "cache", "item")));
            Assert.False(Directory.Exists(Path.Combine(source, "profile")));
        }
    }

    public class AutoLogonTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "galraRix-autologon-" + Guid.NewGuid().ToString("N"));

        public AutoLogonTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        /// <summary>
        /// The administrator's one-minute auto-logon timer, its callback run here minute by minute, for
        /// a profile the service logs on by itself. The administrator already holds a facade for the
        /// account, so every attempt is that facade's Start (no new facade, no connection); the
        /// facade's credentials count the attempts and give each its outcome.
        /// </summary>
        [Fact]
        public void AutoLogonBacksOffAfterLogOnVersionOrAccountErrorsAndRetriesOtherErrorsEveryMinute()
        {
            var profiles = new IB24Profiles(Path.Combine(_dir, "profiles"));
            var profile = new IB24Credentials("anna@example.com", "secret", "S-1-5-21-1-2-3-1001", new object()) { AutoLoginByService = true };
            profiles.AddOrUpdateCredentials(profile);
            var administrator = new ElriDorAdministrator(profiles, new ProfilesMappingManager(profiles, _dir), false);

            int minute = 0;
            Exception failure = null;
            var attempts = new List<int>();
            var credentials = new Mock<ISidCredentials>();
            credentials.Setup(c => c.SystemLogin).Returns(profile.Login);
            credentials.Setup(c => c.Password).Returns(profile.Password);
            credentials.Setup(c => c.Email).Returns(() =>
            {
                attempts.Add(minute);
                if (failure != null)
                    throw failure;
                return profile.Login;
            });
            var facade = (ServiceFacade)FormatterServices.GetUninitializedObject(typeof(ServiceFacade));
            typeof(ServiceFacade).GetField("_loginLock", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(facade, new object());
            typeof(ServiceFacade).GetProperty("Credentials").SetValue(facade, credentials.Object);
            facade.IsLogged = true;
            ((List<ServiceFacade>)typeof(ElriDorAdministrator).GetField("_loggedFacades", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(administrator)).Add(facade);
            MethodInfo timerCallback = typeof(ElriDorAdministrator).GetMethods(BindingFlags.NonPublic | BindingFlags.Instance).Single(m => m.Name.StartsWith("<Start>"));
            Func<int, int[]> attemptsUntil = end =>
            {
                attempts.Clear();
                for (; minute < end; minute++)
                    timerCallback.Invoke(administrator, new object[] { null });
                return attempts.ToArray();
            };
            var refused = new Mock<IResponseWrapper>();
            refused.Setup(r => r.ErrorCode).Returns((int)ExceptionCode.IncorrectPassword);

            failure = new WebServiceLogOnFailedException(refused.Object);
            Assert.Equal(new[] { 0, 15, 45, 105, 225, 345 }, attemptsUntil(350));

            // A log-on ends the back-off; the next account or version error starts it again at 15 minutes.
            failure = null;
            Assert.Equal(new[] { 465, 466, 467 }, attemptsUntil(468));
            failure = new AccountExpiredException();
            Assert.Equal(new[] { 468, 483 }, attemptsUntil(484));

            // A profile no longer logged on by the service loses its back-off.
            profiles.SetAutoLoginService(profile, false);
            Assert.Empty(attemptsUntil(485));
            profiles.SetAutoLoginService(profile, true);
            failure = new ClientVersionInvalidException("old");
            Assert.Equal(new[] { 485, 500 }, attemptsUntil(501));

            // A lost connection or any other error is tried again the next minute.
            failure = new ConnectionLostException(new IOException());
            Assert.Equal(new[] { 530, 531 }, attemptsUntil(532));
            failure = new InvalidOperationException();
            Assert.Equal(new[] { 532, 533 }, attemptsUntil(534));
        }

        /// <summary>
        /// The client's auto-logon boxes (002's LoginService.SetAsDefaultProfile, SettingsService.IsDefaultGuiProfile and
        /// IsDefaultProfile) on the session's credentials when no profile is saved yet.
        /// </summary>
        [Fact]
        public void AutoLogonSetOnCredentialsWithoutProfileSavesThem()
        {
            var profiles = new IB24Profiles(Path.Combine(_dir, "profiles"));
            var administrator = new ElriDorAdministrator(profiles, new ProfilesMappingManager(profiles, _dir), false);
            const string sid = "S-1-5-21-1-2-3-1001";
            administrator.SetAutoLoginGUI(new IB24Credentials("anna@example.com", "secret", sid, new object()), false);
            administrator.SetAutoLoginService(new IB24Credentials("anna@example.com", "", sid, new object()), true);
            Assert.Empty(administrator.GetProfiles(sid));

            var session = new IB24Credentials("anna@example.com", "secret", sid, new object());
            administrator.SetAutoLoginGUI(session, true);
            administrator.SetAutoLoginService(session, true);

            IB24Credentials saved = new IB24Profiles(Path.Combine(_dir, "profiles")).GetProfiles(sid).Single();
            Assert.True(saved.AutoLoginGui && saved.AutoLoginByService && saved.Password == "secret");
        }
    }

    public class GuiRegistrationTests
    {
        [Fact]
        public void InteractiveGuiRegisteredBeforeAnyLogOnIsAcceptedWithoutShellServices()
        {
            // The facade as its constructor leaves it before the first log-on: the GUI switch with
            // the facade's status handler attached, and no user's services yet.
            var facade = (ServiceFacade)FormatterServices.GetUninitializedObject(typeof(ServiceFacade));
            var switching = new ElriDor.GuiCommunication.SwitchingGuiProvider(new ElriDor.GuiCommunication.DummyGuiProvider(new AutoDecisionProperties()));
            typeof(ServiceFacade).GetField("_guiProvider", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(facade, switching);
            switching.GuiStatusChanged += (EventHandler<ElriDor.GuiCommunication.GuiStatusChangedEventArgs>)Delegate.CreateDelegate(
                typeof(EventHandler<ElriDor.GuiCommunication.GuiStatusChangedEventArgs>), facade, "SwitchingGuiProviderStatusChanged");
            ElriDor.GuiCommunication.GuiStatusChangedEventArgs reported = null;
            facade.GuiStatusChanged += (sender, args) => reported = args;
            var gui = new Mock<IGuiProvider>();
            gui.Setup(g => g.IsInteractive).Returns(true);

            facade.RegisterProvider(gui.Object);

            Assert.True(reported.InteractiveChanged);
            Assert.Null(facade.ContextMenuHandler);
            Assert.Null(facade.VirtualDriveHandler);
        }
    }

    public class FacadeStopTests
    {
        [Fact]
        public void StopBeforeAnyLogOnReturns()
        {
            // The facade as its constructor leaves it: no credentials, nobody logged on.
            var facade = (ServiceFacade)FormatterServices.GetUninitializedObject(typeof(ServiceFacade));
            typeof(ServiceFacade).GetField("_loginLock", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(facade, new object());

            facade.Stop(false);

            Assert.False(facade.IsLogged);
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
