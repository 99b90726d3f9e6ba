/*
 * Performs client start-up before the main UI: loads translations, keeps a single running
 * instance, opens remoting channels and obtains a service administrator that is registered in the
 * model container. Start is the entry point. When another instance already holds the named mutex,
 * it sends that instance a show-window or close request and exits, and any start-up failure shows
 * an error and ends the process. SetupRemoting must run before the administrator is fetched,
 * because it fills the static channel configurator and publishes the GUI provider address.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Resources;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting;
using System.Security.Permissions;
using System.Threading;
using System.Windows;
using ServiceClientCommon;
using ServiceClientCommon.API;
using Utils;
using RalvoRix;
using selriFen.WPF_ViewModels.ViewModels;
using WpfUtil.Translation;
using selriFen.MODEL.Lifecycle;
using selriFen.Properties;
using selriFen.WPF_View;
using Language;
using ElriDor;
using selriFen.Infrastructure;


namespace selriFen.WPF_Model.Services
{
    public class PreInitService
    {
        /// <summary>
        /// The same name is used to detect an existing instance and to create the mutex.
        /// </summary>
        const string SingleInstanceMutexName = "1IBardClient1";
        MainLogic _serviceLogic;
        
        public static bool ShutdownIfPossible { get; set; }

        /// <summary>
        /// Signalled at the end of SetupRemoting once every remoting endpoint is registered. The
        /// Global\ prefix puts it in the machine-wide kernel namespace.
        /// </summary>
        static readonly EventWaitHandle _remotingReadinessEvent = RemotingEventCreator.CreateCommonEvent("Global\\1IB24GuiRemotingReady1");
        /// <summary>
        /// Kept in a static field so the mutex stays owned for the life of the process.
        /// </summary>
        static Mutex _mutex;
        static IChannelConfigurator _channelConfigurator;
        static string _userDataDirectory;

        internal static IServiceAdministrator GetServiceAdministrator(IChannelConfigurator channelConfigurator)
        {
            IServiceAdministrator serviceAdministrator = null;
            try
            {
                var channelUri = channelConfigurator.GetChannelUri(9091);
                IServiceAdministratorProvider remoteServiceAdministratorProvider = (IServiceAdministratorProvider)Activator.GetObject(
                    typeof(IServiceAdministratorProvider), channelUri + "/ServiceAdministratorProvider");

                // Activator.GetObject only builds a proxy, so an unreachable service first shows
                // up as an exception in these property reads.
                serviceAdministrator = remoteServiceAdministratorProvider.ServiceAdministrator;
                var updater = serviceAdministrator.AutoUpdaterService;
                var state = updater.AutoUpdaterState;
                //Checking version of server.
                var _ = state.NewestVersion;


            }
            catch (RemotingException re)
            {
                // Remoting failures are rethrown as a RemotingException with a localized message.
                // Socket failures are rethrown as a plain Exception, which Start handles in its
                // general catch.
                re = new RemotingException(Resources.ST_ServiceUnavabileError + "\nSzczegóły: " + Resources.ST_IServiceAdministratorUnavabileError, re);
                Logger.WriteException(re);
                throw re;
            }
            catch (SocketException re)
            {

                var ex = new Exception(Resources.ST_ServiceUnavabileError + "\nSzczegóły: " + Resources.ST_IServiceAdministratorUnavabileError, re);
                Logger.WriteException(ex);
                throw ex;
            }
            return serviceAdministrator;
        }

        /// <summary>
        /// Translations load first so that later error dialogs are localized. The check for another
        /// instance comes before the mutex is claimed.
        /// </summary>
        public void Start()
        {
            _userDataDirectory = IBardClient.Program.GetUserDataDirectory();
            IBardChannelConfigurator.ConfigureLifetimeServices();

            bool success = false;
            try
            {
                try
                {
                    InitTranslationManager();

                    // True means another instance exists and has been messaged. When there is none
                    // but a shutdown was requested, there is nothing to close, so the process
                    // exits as well.
                    if (DoSecondInstanceTasks())
                    {
                        Environment.Exit(0);
                    }
                    else if (ShutdownIfPossible)
                    {
                        Environment.Exit(0);
                    }
                    else
                    {
                        bool createdNew;
                        // The mutex is claimed as initially owned. If createdNew is false, another
                        // process took the name after the check above, so this one exits.
                        _mutex = new Mutex(true, SingleInstanceMutexName, out createdNew);
                        if (!createdNew)
                        {
                            _mutex.Close();
                            Logger.WriteText("No mutex is created. Application exit.");
                            Environment.Exit(0);
                        }
                    }
                    // Because this is false, SetupRemoting always runs, and the administrator is
                    // always fetched remotely rather than through an in-process MainLogic.
                    bool isServiceInitialized = false;
                    if (!isServiceInitialized)
                    {
                        SetupRemoting();
                    }

                    InitServiceAdministrator(isServiceInitialized);
                    success = true;
                }
                catch (DirectoryNotFoundException dnfe)
                {
                    if (Logger.IsInitialized)
                    {
                        Logger.WriteException(dnfe);
                    }

                    MessageBoxHelper.ShowError(dnfe);
                }
                catch (RemotingException re)
                {
                    Logger.WriteException(re);
                    ShowError(re);
                }
                catch (Exception ex)
                {
                    Logger.WriteException(ex);
                    ShowError(ex);
                }
            }
            finally
            {
                // Any caught failure leaves success false, so the process exits after the error is
                // shown.
                if (!success)
                {
                    Environment.Exit(0);
                }
            }
        }

        /// <summary>
        /// True starts MainLogic in this process and takes its default administrator. False fetches
        /// the administrator remotely through the configurator set by SetupRemoting.
        /// </summary>
        private void InitServiceAdministrator(bool shoudStartAsOneProcess)
        {
            IServiceAdministrator serviceAdministrator;
            if (shoudStartAsOneProcess)
            {
                _serviceLogic = new MainLogic(false);
                _serviceLogic.Start();
                serviceAdministrator = ElriDorAdministratorProvider.DefaultServiceAdministrator;
            }
            else
            {
                serviceAdministrator = GetServiceAdministrator(_channelConfigurator);
            }
            // Paths are set before registration, so anything resolved from the container sees the
            // final directories.
            SetupEnvironmentPaths(serviceAdministrator);
            ModelContainer.RegisterInstance(serviceAdministrator);
        }

        private void SetupEnvironmentPaths(IServiceAdministrator serviceAdministrator)
        {
            // Copies the administrator's directories into the core settings and makes the user
            // directory the working directory.
            IBardCore.CoreSettings.UserDataDirectory = serviceAdministrator.UserDataDirectory;

            IBardCore.CoreSettings.TempDir = serviceAdministrator.TempDirectory;
            Environment.CurrentDirectory = serviceAdministrator.CurrrentUserDirectory; // current working directory always points to the user dir for no-local installation
        }

        private static bool DoSecondInstanceTasks()
        {
            try
            {
                // OpenExisting throws when no mutex with this name exists, which lands in the
                // outer catch and returns false. Messaging errors are swallowed, so true only
                // means the mutex exists.
                using (Mutex.OpenExisting(SingleInstanceMutexName))
                {
                    try
                    {
                        SendMessageToGUI(ShutdownIfPossible ? CliMessageType.CloseApp : CliMessageType.ShowWindow);
                    }
                    catch
                    {
                        //There is no point in the handling of error when single instance app 
                        //couldn't  be notified. May we should have process dialog.
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        static void ShowError(Exception re)
        {
            // Shows the full exception text, stack trace included.
            var errorMessage = re.ToString();
            MessageBox.Show(errorMessage, AppService.GetWindowTitle(Resources.UW_Error));
        }


        private static void InitTranslationManager()
        {
            // Both resource sets feed one provider, so keys from either can be translated.
            List<ResourceManager> lr = new List<ResourceManager>() { new ResourceManager(typeof(Resources)), new ResourceManager(typeof(Resource)) };
            TranslationManager.Instance.TranslationProvider = new ResxTranslationProvider(lr);
        }

        static void SendMessageToGUI(CliMessageType type)
        {
            // Reaches the ClientAPI object that the running instance registered on port 19090 in
            // SetupRemoting. Message types other than these two do nothing.
            IChannelConfigurator configurator = IBardChannelConfigurator.GetCurrentConfigurator(0);
            IChannel channel = configurator.ConfigureClientChannel();
            ChannelServices.RegisterChannel(channel, false);

            var chanUri = configurator.GetChannelUri(19090);
            var ra = (IClientActivator)Activator.GetObject(typeof(IClientActivator), chanUri + "/ClientAPI");
            ((MarshalByRefObject)ra).InitializeLifetimeService();
            switch (type)
            {
                case CliMessageType.CloseApp:
                    ra.Shutdown();
                    break;
                case CliMessageType.ShowWindow:
                    ra.ShowMainWindow();
                    break;
            }
        }

        [SecurityPermission(SecurityAction.Demand)]
        private static void SetupRemoting()
        {
            // The GUI port is generated rather than fixed, and the resulting URI is stored in
            // GuiServiceProvider.HostAddress for LoginService to send to the service.
            int guiPort = IBardChannelConfigurator.GenerateGuiPort();

            _channelConfigurator = IBardChannelConfigurator.GetCurrentConfigurator(guiPort);
            IChannel channel = _channelConfigurator.ConfigureServerChannel();
            ChannelServices.RegisterChannel(channel, false);

            IChannel clientChannel = _channelConfigurator.ConfigureClientChannel();
            ChannelServices.RegisterChannel(clientChannel, false);

            var hostAdress = _channelConfigurator.GetChannelUri(guiPort) + "/GuiProvider";
            GuiServiceProvider.HostAddress = hostAdress;
            // Registered as a singleton, so one GuiServiceProvider instance serves every remote
            // caller.
            RemotingConfiguration.RegisterWellKnownServiceType(typeof(GuiServiceProvider), "GuiProvider", WellKnownObjectMode.Singleton);

            // A second server channel, named api, on port 19090 hosts ClientActivator, which a
            // later instance contacts through SendMessageToGUI.
            var clapiChannelConfigurator = IBardChannelConfigurator.GetCurrentConfigurator(19090);
            IChannel clApiServerChannel = clapiChannelConfigurator.ConfigureServerChannel("api");
            ChannelServices.RegisterChannel(clApiServerChannel, false);
            RemotingConfiguration.RegisterWellKnownServiceType(typeof(ClientActivator), "ClientAPI", WellKnownObjectMode.Singleton);

            // Set last, so the event is signalled only once every channel and service type is
            // registered.
            _remotingReadinessEvent.Set();
        }
    }
}
