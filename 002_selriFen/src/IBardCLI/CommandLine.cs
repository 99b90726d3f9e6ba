using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;
using System.Threading;
using RalvoRix;
using System.Runtime.Remoting.Channels;
using RalvoRix.Paths;
using JalraNia.FunctionalSubsystems.DatabaseBackup.Data;
using JalraNia.HighLevelLogic.GUI;
using JalraNia.HighLevelLogic;
using Mono.Options;
using ServiceClientCommon;
using ServiceClientCommon.API;
using Utils.Helpers;


namespace IBardCLI
{
    [Serializable]
    class AddDBTask : APITask
    {
        public AddDBTask(DBBackupData model)
            : base(DateTime.MaxValue)
        {
            _model = model;
            _userSid = WindowsPrincipalHelper.UserSid;
        }
        public override string Name
        {
            get
            {
                return "DBTask";
            }
        }

        public override void Run(IServiceAdministrator serviceAdministrator)
        {
            IServiceFacade sf = serviceAdministrator.FindServiceFacadeWithGui(_userSid);
            if(_model.RemotePath != null)
            {
                MakeAbsoluteRemotePath(sf);
                CheckRemotePath(sf);
            }
            sf.TaskManagementFacade.AddDatabasesBackupTasksWithGUI(_model, new GuiProviderContext(_userSid));
            TaskResult = true;
        }

        private void CheckRemotePath(IServiceFacade sf)
        {
            IGuiProvider gui = sf.GuiDispatcher.GetGui(GuiProviderContext.InteractiveGui);
            try
            {
                IBardVisualRemotePath rp = IBardVisualRemotePath.Wrap(_model.RemotePath);
                using(var fsh = sf.UserQueriesFacade.ObtainFileSystemHandle(rp))
                {
                    var dir = fsh.GetContents();
                    if (dir.IsVirtualElement)
                    {
                        gui.ShowMessage(Language.Resource.VD_WriteOperationDenied);
                        _model.RemotePath = null;
                        return;
                    }
                    if (dir.IsSynchronized)
                    {
                        gui.ShowMessage(Language.Resource.UAF_CopyAttemptToSynchronizedDir);
                        _model.RemotePath = null;
                        return;
                    }
                    if (!dir.HasWritePrivilege)
                    {
                        gui.ShowMessage(Language.Resource.TT_NoWritePrivilage);
                        _model.RemotePath = null;
                        return;
                    }
                }
            }
            catch(JalraNia.FunctionalSubsystems.Exceptions.FileSystemElementNotFoundException e)
            {
                gui.ShowMessage(e.Message);
                _model.RemotePath = null;
                return;
            }
            
        }

        private void MakeAbsoluteRemotePath(IServiceFacade sf)
        {
            if(_model.RemotePath.Contains("~"))
            {
                using(var userRoot = sf.UserQueriesFacade.GetUserRootHandle())
                {
                    _model.RemotePath = _model.RemotePath.Replace(RelativeHome, userRoot.GetRemotePath().FullPath);
                }
            }
        }

        public override CheckTaskResult CheckTask(IServiceAdministrator serviceAdministrator)
        {
            CheckTaskResult ret = base.CheckTask(serviceAdministrator);
            if (ret == CheckTaskResult.Stopped)
            {
                return ret;
            }
            if (serviceAdministrator.FindServiceFacadeWithGui(_userSid) != null)
            {
                return CheckTaskResult.Ok;
            }
            return CheckTaskResult.InsufficientRights;
        }

        private DBBackupData _model;
        private string _userSid;
        private const string RelativeHome = "~";
    }

    public class CommandLine
    {

        public static void ProcessArgs(ICollection<string> args)
        {
#if DEBUG
            DebugWriteArgs(args);
#endif

            ParametersHandler hander = new ParametersHandler();
            OptionSet p = new OptionSet()
            {
                {"h|?|help", v => hander.ShowHelp()},
                {"d|database", v => hander.SetDatabaseBackup(v)},
                {"b|backup", v => hander.SetBackupToIBard(v)},
                {"p=|password=", v => hander.SetPassword(v)},
                {"u=|user=", v => hander.SetUser(v)},
                {"a=|auth=", v => hander.SetAuthenticationType(v)},
                {"s=|server=", v => hander.AddServer(v)},
                {"l=|local|localPath=", v=> hander.SetLoacalPath(v)},
                {"dbname=", v=> hander.AddDatabase(v)},
                {"workingdirectory", var => ShowWD()},
                {"v|version", v=>ShwoVersion()},
                {"tId=|tid=|triggerId=", v=>hander.RaiseSynchronizationNeed(v)}
            };

            try
            {
                p.Parse(args);
                if (hander.Error)
                {
                    hander.ShowHelp();
                    return;
                }
                if (hander.ExclusiveAction)
                {
                    return;
                }
                if (hander.DatabaseBackupEnabled)
                {
                    StartGUIIfDown();
                    WaitForRemoting(RemotingLongWaitTimeout);
                    ServiceAPI api = GetServiceAPI();
                    if (hander.Models.Count == 0)
                    {
                        api.AddTask(new AddDBTask(new DBBackupData()));
                    }
                    else
                    {
                        foreach (DBBackupData dbd in hander.Models)
                        {
                            AddDBTask task = new AddDBTask(dbd);
                            api.AddTask(task);
                        }
                    }

                    System.Console.WriteLine("Database task added succesfully");

                }
                if (hander.FileBackupEnabled)
                {
                    throw new NotImplementedException();
                }
                if (hander.RaiseSynchronizationNeedEnabled)
                {
                    if (!WaitForRemoting(RemotingLongWaitTimeout))
                    {
                        return;
                    }

                    ServiceAPI api = GetServiceAPI();
                    var task = new RaiseSynchronizationNeedTask(hander.SynchronizationNeedData, hander.User);
                    api.AddTask(task);
                    System.Console.WriteLine("Task added succesfully");
                }
            }
            catch (RemotingException exc)
            {
                Console.Error.Write(exc.Message);
                System.Console.Write(exc.Message);
                Environment.ExitCode = 3;
            }
            catch (Exception e)
            {
                Console.Error.Write(e.Message);
                System.Console.Write(e.Message);
            }
            finally
            {
                foreach (IChannel chan in ChannelServices.RegisteredChannels)
                {
                    ChannelServices.UnregisterChannel(chan);
                }
            }
        }

        [Conditional("DEBUG")]
        private static void DebugWriteArgs(ICollection<string> args)
        {
            try
            {
                StreamWriter sw = new StreamWriter("args.txt", true);
                sw.WriteLine(DateTime.Now);
                sw.WriteLine(String.Join(" ", args.ToArray()));
                sw.WriteLine(Environment.CurrentDirectory);
                sw.Flush();
                sw.Close();
            }
            catch (Exception e)
            {
                Console.Error.Write(e);
            }
        }


        private static Object ShwoVersion()
        {
            Console.WriteLine("GalraRix Version:");
            Console.WriteLine(GetAssemblyVersion());
            return null;

        }

        private static Version GetAssemblyVersion()
        {
            var assembly = Assembly.GetEntryAssembly();
            AssemblyName assemblyName = assembly.GetName();
            return assemblyName.Version;
        }

        private static Object ShowWD()
        {
            Console.WriteLine(Assembly.GetExecutingAssembly().CodeBase);
            return null;
        }

        private static bool WaitForRemoting(int timeout)
        {
            // Mono does not share named events between processes: there the service is called at once.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                return true;
            }
            WaitHandle eh = RemotingEventCreator.CreateCommonEvent("Global\\1IB24RemotingReady1");
            return eh.WaitOne(timeout);
        }

        private static bool IsGuiStarted()
        {
            try
            {
                Mutex.OpenExisting(SingleInstanceMutexName);
                return true;
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                return false;
            }
        }

        private static void StartGUIIfDown()
        {
            if (!IsGuiStarted())
            {
                string currentDirectory = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath);
                string guiPath = Path.Combine(currentDirectory, "IBardClient.exe");
                Process.Start(guiPath);
            }
        }

        private static ServiceAPI GetServiceAPI()
        {
            IChannelConfigurator cc = IBardChannelConfigurator.GetCurrentConfigurator(0);
            IChannel ch = cc.ConfigureClientChannel();
            ChannelServices.RegisterChannel(ch, false);
            string uri = cc.GetChannelUri(9091);
            ServiceAPI api = (ServiceAPI)Activator.GetObject(typeof(ServiceAPI), uri + "/" + "ServiceAPI");
            return api;
        }

        private const string SingleInstanceMutexName = "1IBardClient1";

        private const int RemotingLongWaitTimeout = 10000;
        private const int RemotingNoWaitTimeout = 0;
    }
}
