/*
 * Entry point that parses the autostart and shutdown switches and runs the client through
 * ApplicationHost. With no other arguments, it opens a RestarterService on a unique named-pipe
 * address and passes that address to the client. The service's restart and cancel events are
 * forwarded to SignalRestart and CancelRestart. With extra arguments or the shutdown switch, the
 * original arguments pass through unchanged and no restart service is hosted. Main then blocks on
 * Join until the client loop ends.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.ServiceModel;
using galraRix.Bootstrapper.Client.Restarting;
using RalvoRix;

namespace galraRix.Bootstrapper.Client
{
    internal static class Program
    {
        private static readonly TraceSource _source = new TraceSource("galraRix.Bootstrapper.Client");
        /// <summary>
        /// Kept in a static field so the host stays referenced while Main is blocked in Join. It is
        /// never closed here.
        /// </summary>
        private static ServiceHost _serviceHost;

        #region RestarterService

        private static void SetupRestartService(ApplicationHost bootstrapper, Uri serviceUri)
        {
            var service = new RestarterService();

            service.RestartRequested += (p1, p2) =>
                                            {
                                                _source.TraceInformation("RestartRequested");
                                                bootstrapper.SignalRestart();
                                            };

            service.RestartCancelled += (p1, p2) =>
                                            {
                                                _source.TraceInformation("RestartCancelled");
                                                bootstrapper.CancelRestart();
                                            };

            _serviceHost = new ServiceHost(service, serviceUri);
            _serviceHost.Open();
        }

        #endregion
        
        private static void Main(string[] args)
        {
            ICollection<string> argsTrimmed;
            // Example: args {"-autostart", "/Shutdown"} gives autostart and shutdown both true and
            // leaves argsTrimmed empty. That takes the first branch, where shutdown suppresses the
            // service start.
            bool autostart = CmdLineHelper.ExtractArg(args, BrandingConstants.AutostartArgName, out argsTrimmed);
            bool shutdown = CmdLineHelper.ExtractArg(argsTrimmed, BrandingConstants.ShutdownArgName, out argsTrimmed);
            ApplicationHost bootstrapper = new ApplicationHost();
            // The trimmed list no longer holds the autostart switch. Any other argument, or the shutdown
            // switch, makes the launcher pass the original args through and skip the restart
            // service.
            bool anyArgs = argsTrimmed.Count > 0;
            if (anyArgs || shutdown)
            {
                bootstrapper.ApplicationBase = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                bootstrapper.ExecuteApplication(args, autostart, shutdown);
            }
            else
            {
                var uri = new Uri(string.Format("net.pipe://localhost/{0}/{1}", "RestarterService", Guid.NewGuid()));
                List<string> l = new List<string>();
                l.Add(string.Format(CultureInfo.InvariantCulture,
                                    "-{0}:{1}",
                                    BrandingConstants.HostIPCArg, uri));
                if (autostart)
                {
                    l.Add(string.Format("-{0}", BrandingConstants.AutostartArgName));
                }
                var childArgs = l.ToArray();
                // The service is opened before the client starts, so it is already listening when
                // the client reads the address.
                SetupRestartService(bootstrapper, uri);
                
                bootstrapper.ApplicationBase = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                bootstrapper.ExecuteApplication(childArgs, autostart, shutdown);
            }
            bootstrapper.Join();
        }
    }
}
