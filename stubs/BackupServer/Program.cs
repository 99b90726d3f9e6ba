// Stand-in for the backup server (see BackupServer.csproj): the program. It reads its settings file (the
// first argument, else BackupServer.settings.xml beside the program), starts the web service, the RSync
// server and the update service on 127.0.0.1, and runs until Enter or Ctrl+C (without input, until it is ended).
using System;
using System.IO;
using System.Threading;
using System.Xml.Serialization;

namespace BackupServer
{
    public static class Program
    {
        private static string settingsPath;

        public static int Main(string[] args)
        {
            settingsPath = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BackupServer.settings.xml");
            ServerSettings settings = ServerSettings.Load(settingsPath);
            using (var server = new Server(settings))
            {
                server.Start();
                Console.WriteLine("Backup server stand-in running; Enter or Ctrl+C stops it.");
                var stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                new Thread(() => { if (Console.In.ReadLine() != null) stop.Set(); }) { IsBackground = true }.Start();
                stop.WaitOne();
            }
            return 0;
        }

        /// <summary>Writes the settings back (a changed password), when they came from a file.</summary>
        internal static void SaveSettings(ServerSettings settings)
        {
            if (settingsPath == null)
                return;
            using (var stream = File.Create(settingsPath))
                new XmlSerializer(typeof(ServerSettings)).Serialize(stream, settings);
        }
    }

    /// <summary>The three services over one store; what the program runs, and what a test may run in-process.</summary>
    public sealed class Server : IDisposable
    {
        private readonly WebService webService;
        private readonly RSyncServer rsyncServer;
        private readonly VersionService versionService;

        public Server(ServerSettings settings)
        {
            Store = new Store(settings);
            webService = new WebService(Store);
            rsyncServer = new RSyncServer(Store, Certificates.ServerCertificate(settings));
            versionService = new VersionService(settings);
        }

        public Store Store { get; private set; }

        public void Start()
        {
            webService.Start();
            rsyncServer.Start();
            versionService.Start();
        }

        public void Dispose()
        {
            versionService.Dispose();
            rsyncServer.Dispose();
            webService.Dispose();
        }
    }

    internal static class Log
    {
        public static void Write(string format, params object[] args)
        {
            Console.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " " + string.Format(format, args));
        }
    }
}
