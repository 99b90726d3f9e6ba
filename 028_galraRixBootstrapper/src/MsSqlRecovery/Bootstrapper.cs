using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using galraRix.Bootstrapper.Service;

namespace galraRix.Bootstrapper.MsSqlRecovery
{
    class Program
    {
        private static AutoUpdaterConfig _config;
        static void Main(string[] args)
        {
            // Settings come from the auto-updater so the launch always targets the version
            // recorded as last run successfully, not a fixed install path.
            _config = AutoUpdaterConfig.Load();
            var bootstrapper = new Bootstrapper();
            bootstrapper.ApplicationBase = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            // If PathToExecutable is already absolute, the later Path.Combine calls discard
            // ApplicationBase and use it as is.
            bootstrapper.PathToExecutable = Path.Combine(_config.LastSuccessfulExecutionPath, _config.MsSqlRecoveryEntryPoint);
            bootstrapper.ExecuteApplication(args);
            // Without this join, Main could return while the recovery program is still running on
            // its own thread.
            bootstrapper.Join();
        }
    }

    public class Bootstrapper
    {
        readonly TraceSource _source = new TraceSource("galraRix.Bootstrapper.MsSqlRecovery");
        private AppDomain _childProcess;
        private Thread _domainThread;

        /// <summary>
        /// Run galraRix in a new application domain on a new thread with
        /// COM STA threading mode.
        /// </summary>
        /// <param name="args">
        /// Command line arguments for the application
        /// </param>

        public void ExecuteApplication(string[] args)
        {
            _domainThread = new Thread(() =>
            {
                // The child domain's base is the executable's own folder, so its dependencies
                // resolve next to it rather than beside this launcher; its config file is its own.
                var appDomainSetup = new AppDomainSetup(){
                    ApplicationBase            = Path.GetDirectoryName(Path.Combine(ApplicationBase, PathToExecutable)),
                    ConfigurationFile          = Path.Combine(ApplicationBase, PathToExecutable) + ".config",
                    DisallowCodeDownload       = true
                };

                _childProcess = AppDomain.CreateDomain("galraRixMsSqlRecoveryVersionDomain", null, appDomainSetup);

                // Blocks this thread until the recovery program's entry point returns; the trace
                // line runs only afterwards.
                _childProcess.ExecuteAssembly(Path.Combine(ApplicationBase, PathToExecutable), args);
                _source.TraceInformation("Creating process");
            });

            // Make sure we are STA

            _domainThread.SetApartmentState(ApartmentState.STA);
            // Apartment state must be set before Start, or SetApartmentState throws.
            _domainThread.Start();

        }

    
        public string ApplicationBase { get; set; }
        public string PathToExecutable { get; set; }

        /// <summary>
        /// Join on the application domain thread so application won't exit until galraRix closes
        /// </summary>

        public void Join()
        {
            _domainThread.Join();
        }


    }
}
