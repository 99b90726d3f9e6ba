/*
 * Holds fixed names, ports and identifiers as constants and static fields, grouped into three
 * classes. Values include event, pipe and mutex names, executable and data file names, and Guid
 * values. The only logic is in three helpers: two build remoting endpoint strings from a port, and
 * one renders a Guid as a C-style initializer. No state changes after type initialization, so no
 * call order is needed.
 */
using System;
using System.ServiceProcess;

namespace galraRix 
{
    /// <summary>
    /// Every member is either a constant or static, so callers use the class name directly; it is
    /// never instantiated here.
    /// </summary>
    internal class BrandingConstants
    {
        public const string ThemeName = "Default";

        /// <summary>
        /// When these strings name Windows kernel objects, the Global\ prefix puts the object in
        /// the namespace shared by all sessions; GracefulExitEvent has no prefix, so it would land
        /// in the creating session's local namespace.
        /// </summary>
        public const string RestartEvent = @"Global\_restartiBardEvent";
        public const string GracefulExitEvent = @"_galrarix_graceful_service_exit_";

        public const string ConfigFileName = @"bootsrapper.config";

        public const string AutostartArgName = "autostart";
        public const string ShutdownArgName = "shutdown";

        /// <summary>
        /// Both remoting-ready names carry the Global\ prefix, so they share the all-sessions
        /// namespace when used as kernel object names.
        /// </summary>
        public const string RemotingReadyEventName = @"Global\1IB24RemotingReady1";
        public const string AppName = "galraRix";
        public const string AppServiceName = "IB24Service";
        public const string RemotingGUIReadyEventName = @"Global\1IB24GuiRemotingReady1";
        public const string HostIPCArg = "hostingProcessServiceUri";
        public const string DefaultKeyFileName = "galraRix.key";
        public const string TwoWayDefaultSyncDir = "galraRix Sync";
        /// <summary>
        /// Declared as a static field rather than a const, because C# does not allow const arrays;
        /// the first element is the value of TwoWayDefaultSyncDir, followed by one alternative
        /// name.
        /// </summary>
        public static string[] PossibleTwoWaySyncDirNames = { TwoWayDefaultSyncDir, "IBARD Sync" };

        public const string PipeStartedEventName = "ibard_pipe_started_event";
        public const string ShellServerReadyEventName = @"ibard_shell_server_ready_event";
        public const string ShellPipeReadyEventName = "ibard_shell_pipe_ready_event";
        public const string ShellPipeClientReadyEventName = "ibard_shell_pipe_client_ready_event";
        public const string ContextMenuPipeName = "ibardContextMenu";
        public const string ContextMenuName = "IB24ContextMenu";
        public const string ContextMenuRegistryName = "IB24ContextMenu";
        public const string ContextMenuRegistryBranchName = "SimpleShlExt";

        public const string VirtualDrivePipeName = "ibard_drive_pipe";
        public const string PipeReadinessEvent = "ibard_drive_pipe_started_event";

        public const string ProductCode = "galraRix";
        public const string EnglishAppName = "galraRix";
        public const string FullApplicationName = "galraRix";


        public const string GuiAgentExecutableName = "IBardClient.exe"; 
        public const string ServiceExecutableName = "galraRix.exe";
        public const string ApiLibraryName = "galraRix.Api";

        public const string GuiAgentName = "IBardClient"; 

        public const string ServiceBootstraperExecutableName = "galraRixService.exe";
        public const string ServiceStarterExecutableName = "IB24ServiceStarter.exe"; 

        public const string Language = "pl";

        /// <summary>
        /// ServicePort and StaticGuiPort are plain integers; the helpers below combine a port with
        /// RemotingHost to form endpoint names.
        /// </summary>
        public const int ServicePort = 9091; 
        public const int StaticGuiPort = 19090; 
        /// <summary>
        /// The unit is minutes, so code that needs a TimeSpan or milliseconds must convert, for
        /// example 5 minutes is 300000 ms.
        /// </summary>
        public const int WaitingForRemotingTimeoutInMinutes = 5; 
        public const string RemotingHost = "localhost";

        public const string SynchronizedOverlayRegistryBranch = "IB24Synchronized";
        public const string SynchronizationPendingRegistryBranch = "IB24SynchronizationPending";


        /// <summary>
        /// Joins host and port with a colon and performs no range check, so
        /// GetRemotingPortName(9091) gives "localhost:9091" and a negative port is formatted as-is.
        /// </summary>
        public static string GetRemotingPortName(int port)
        {
            return string.Format("{0}:{1}", RemotingHost, port);
        }

        /// <summary>
        /// Prefixes the same host:port text with the Windows local named-pipe path, so
        /// GetRemotingIcpName(9091) gives @"\\.\pipe\localhost:9091"; the port is not validated.
        /// </summary>
        public static string GetRemotingIcpName(int port)
        {
            return string.Format(@"\\.\pipe\{0}:{1}", RemotingHost, port);
        }


        /// <summary>
        /// Unlike the Global\ event names above, this mutex name has no namespace prefix.
        /// </summary>
        public const string ClientSingleInstanceMutex = "1IBardClient1";
    }

    internal class BrandingGuids
    {
        /// <summary>
        /// Stored as const strings because a Guid value cannot be const; the strings can be used
        /// wherever a compile-time constant is required, and the matching Guid fields below parse
        /// them.
        /// </summary>
        public const string ApiInterfaceStr = "E3C5CB32-8712-4606-8153-8F1454CC097D",
                            ApiFactoryInterfaceStr = "19C12725-06CC-4DD7-8626-DBC8B6B6A49D",
                            ApiFactoryStr = "49BF02D1-93FE-4704-9CDF-EDCFB7AE6500",
                            ApiSecuredInterfaceStr = "81266F96-51AB-4918-982B-72CBF6EFCC08",
                            INetItemInfoStr = "6A448E26-2F50-4E35-AEE6-E7DDE41CF2F1",
                            NetFolderInfoStr = "F2D70059-C1FA-4A01-B5E9-7803A169F22D",
                            NetFileInfoStr = "AF6BC04C-F781-4EFE-A3B5-A06365632C3F",
                            IFileVersionStr = "7C981E31-D6F4-4166-B36A-C512D6805718",
                            FileVersionStr = "A75DD4A5-5738-4CAD-B077-5F39BFAA0E9C",
                            ApiWrapperStr = "DEEC6440-C867-474E-A1F8-A6F6AFA130C3";

        /// <summary>
        /// These are mutable static fields initialized in declaration order when the type is first
        /// used; the entries near the end parse the string constants above, except NetFileInfo,
        /// which repeats the NetFileInfoStr literal and must be kept equal to it by hand.
        /// </summary>
        public static Guid VirtualDrive = new Guid("D1AE4496-FC86-4584-B156-5C018D217F92"),
                                    ContextMenu = new Guid("5E2121EE-0300-11D4-8D3B-444553540000"),
                                    SynchronizedOverlay = new Guid("08AD9864-E486-4cdb-8781-D507026CF5D7"),
                                    SynchronizationPendingOverlay = new Guid("08AD9864-E486-4cdb-8781-D507026CF5D6"),
                                    IB24Marker = new Guid("31143382-DE51-4c8d-A002-7E8EAF40A690"),
                                    IB24ColumnProvider = new Guid("063378B8-B253-4194-AB8D-588D0D4BF269"),
                                    IB24ShellView = new Guid("6AE3313F-F08A-4137-9D4C-608595F66C94"),
                                    QuickLaunchShortcut = new Guid("6E052E2A-2FDA-4ab1-87CD-5630E13720FC"),
                                    AppDataCaltario = new Guid("B83C4996-31FD-43F7-95F4-6DFEDD578766"),
                                    AppDataCaltarioOther = new Guid("B83C4996-31FD-43F7-95F4-6DFEDD578767"),
                                    PendingTransfers = new Guid("C8F46241-AEF9-4482-BC98-C9B2977D60A0"),
                                    ExecuteLocally = new Guid("F4D08822-AFE9-4e40-B4E2-911672B7CDA3"),

                                    ProgramFilesCaltario = new Guid("7ACBBC4D-30DF-4C98-BF4D-0EFAEF853BCB"),
                                    ProgramFilesCaltarioProduct = new Guid("7ACBBC4D-30DF-4C98-BF4D-0EFAEF853BCC"),

                                    ExecAndDlls = new Guid("719DDD0B-F677-43e4-83E8-189CC4086D23"),
                                    Dlls32 = new Guid("A9AEB2A7-AA1F-4EF7-866C-F4E6F033B5CD"),
                                    Dlls64 = new Guid("4B29C53E-CD62-42EC-ACD9-7751E563E0AF"),
                                    Service = new Guid("C1D0913A-4D68-41c1-A436-0847F5E9FF5A"),
                                    AutoUpdater = new Guid("8E036D52-FB5C-4EBC-98F0-034F7BE91417"),
                                    Shell64 = new Guid("E2B7976F-6FCF-4889-8956-87FD9824E3EC"),
                                    Shell32 = new Guid("B082C401-14EF-4963-A524-861828F310E8"),
                                    Starters = new Guid("925890CE-8531-4723-B63F-8DC2F63C2A5E"),
                                    GacProgramFiles = new Guid("17784B7A-8CF9-4C02-BFCD-FC4B23B0A35F"),

                                    ApiComTlb = new Guid("8A258914-C771-421E-AB2B-B0A126E11929"),
                                    ApiComRegasm = new Guid("17784B7A-8CF9-4D02-BFCD-FC4B23B0A35E"),
                                    ApiGac = new Guid("17784B7A-8CF9-4C02-BFCD-FC4B23B0A35E"),

                                    DesktopAppShortcut = new Guid("6E052E2A-2FDA-4ab1-87CD-5630E13720FB"),
                                    DesktopVDShortcut = new Guid("19F8D708-4BD9-4e62-9B0D-14E580E48D13"),
                                    MenuStartShortcut = new Guid("53233172-7C2E-4876-ADDE-85DDB9B0CF18"),

                                    OverlayEntries = new Guid("647891C6-6F19-463b-907B-2FE88E1FE0DB"),
                                    RegistryApplicationSettings = new Guid("48586120-D3EF-4cf8-83EA-E4FFEEDCF335"),
                                    Autorun = new Guid("48940A90-2A2A-01CA-BAAB-E8624094A560"),
                                    UpgradeCode = new Guid("ca07bd56-d2e1-4809-a46e-3e5ddee84e93"),
   
                                    ApiInterface = new Guid(ApiInterfaceStr),
                                    ApiFactoryInterface = new Guid(ApiFactoryInterfaceStr),
                                    ApiFactory = new Guid(ApiFactoryStr),
                                    ApiSecuredInterfaceFactory = new Guid(ApiSecuredInterfaceStr),
                                    INetItemInfo = new Guid(INetItemInfoStr),
                                    NetFolderInfo = new Guid(NetFolderInfoStr),
                                    NetFileInfo = new Guid("AF6BC04C-F781-4EFE-A3B5-A06365632C3F"),
                                    IFileVersion = new Guid(IFileVersionStr),
                                    FileVersion = new Guid(FileVersionStr),
                                    ApiWrapper = new Guid(ApiWrapperStr);

        /// <summary>
        /// Produces the layout of a C GUID initializer: one 32-bit part, two 16-bit parts and eight
        /// single bytes, each written as a 0x-prefixed hex literal.
        /// </summary>
        public static string ToVerboseForm(Guid g)
        {
            // The "N" format yields 32 lowercase hex digits with no hyphens or braces, so fixed
            // offsets can slice it: 0-8, 8-4 and 12-4 for the first three parts, then 2-character
            // bytes from offset 16.
            string nString = g.ToString("N");

            // Doubled braces are literal braces in string.Format; for VirtualDrive the result is
            // "{ 0xd1ae4496, 0xfc86, 0x4584, { 0xb1, 0x56, 0x5c, 0x01, 0x8d, 0x21, 0x7f, 0x92 }
            // }".
            return string.Format("{{ 0x{0}, 0x{1}, 0x{2}, {{ 0x{3}, 0x{4}, 0x{5}, 0x{6}, 0x{7}, 0x{8}, 0x{9}, 0x{10} }} }}",
                nString.Substring(0, 8), nString.Substring(8, 4), nString.Substring(12, 4), nString.Substring(16, 2),
                nString.Substring(18, 2), nString.Substring(20, 2), nString.Substring(22, 2), nString.Substring(24, 2),
                nString.Substring(26, 2), nString.Substring(28, 2), nString.Substring(30, 2));
        }
    }

    /// <summary>
    /// Holds bare file names with no directory part, so callers must combine each name with a
    /// folder before using it as a path.
    /// </summary>
    internal static class FileNames
    {
        public const string IB24VirtualDriveDll = "IB24VirtualDrive.dll";
        public const string IB24ContextMenuDll = "IB24ContextMenu.dll";
        public const string ProfilesFileName = "profiles.dat";
        public const string TrustedApplicationsFileName = "trustedApps.xml";
        public const string CrashRecoveryDatabaseFileName = "CrashRecoveryDatabase.db";
        public const string SynchronizationDatabaseFileName = "synch.dat";
        public const string TransferHistoryFileName = "history.dat";
        public const string ProfileConfigurationFileName = "profile.config";
        public const string EncryptingKeyPathFileName = "ePath.dat";
        public const string SqlServerBackupFileName = "sqlServerBackup.dat";
        /// <summary>
        /// The two tool names include their .exe extension, unlike GuiAgentName in
        /// BrandingConstants.
        /// </summary>
        public const string VirtualDriveLauncherExe = "VirtualDriveLauncher.exe";
        public const string SqlServerRestoreToolExe = "restoreMsSqlApp.exe";
        public const string UserGuide = "instrukcja.pdf";
    }
}
