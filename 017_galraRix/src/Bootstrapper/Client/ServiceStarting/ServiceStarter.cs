/*
 * Makes sure the Windows service behind galraRixSereviceController is running before the client
 * goes on. SilentlyStartServiceIfNecessary throws if the service is missing and returns if it
 * already runs. Otherwise it starts the service directly when the process has administrator
 * rights, or launches the controller's own assembly elevated with the runas verb and waits for its
 * exit code. The administrator check is cached in a static field.
 */
using System.Diagnostics;
using System.Reflection;
using System.Security.Principal;
using System.Windows.Forms;
using IB24ServiceStarter;

namespace galraRix.Bootstrapper.Client.ServiceStarting
{
    public static class ServiceStarter
    {
        /// <summary>
        /// Null until IsAdministrator first runs; after that it holds the cached answer for the
        /// rest of the process.
        /// </summary>
        private static bool? _isAdministrator;

        public static bool IsServiceInstalled
        {
            get
            {
                return galraRixSereviceController.IsServiceInstalled;
            }
        }

        public static void SilentlyStartServiceIfNecessary()
        {
            using (var serviceController = new galraRixSereviceController())
            {
                if (!galraRixSereviceController.IsServiceInstalled)
                {
                    throw new IB24ServiceNotFoundException("Service not installed");
                }

                if (serviceController.IsServiceRunning)
                {
                    return;
                }

                if (IsAdministrator)
                {
                    serviceController.StartService();
                }
                else
                {
                    // The assembly holding the controller runs as a separate elevated process;
                    // exit code 0 counts as success, while any other code or a refused launch ends
                    // in ServiceStartException.
                    var executingAssembly = Assembly.GetAssembly(typeof(galraRixSereviceController));
                    Process process = RunSilentlyElevated(executingAssembly.Location);
                    if (process != null)
                    {
                        process.WaitForExit();
                        if (process.ExitCode == 0)
                        {
                            return;
                        }
                    }

                    throw new ServiceStartException();
                }
            }
        }

        public static void WaitForRemoting(bool autostart)
        {
            galraRixSereviceController.WaitForRemoting(autostart);
        }

        private static Process RunSilentlyElevated(string fileName)
        {
            var psi =
                new
                    ProcessStartInfo {WindowStyle = ProcessWindowStyle.Hidden, Verb = "runas", FileName = fileName};
            try
            {
                return Process.Start(psi);
            }
            catch (System.ComponentModel.Win32Exception)
            {
                // Win32Exception covers cases such as the user declining the UAC prompt; returning
                // null lets the caller raise ServiceStartException.
                return null;
            }
        }

        private static bool IsAdministrator
        {
            get
            {
                // only compute this once
                if (!_isAdministrator.HasValue)
                {
                    var identity = WindowsIdentity.GetCurrent();
                    var principal = new WindowsPrincipal(identity);
                    _isAdministrator = principal.IsInRole(WindowsBuiltInRole.Administrator);
                }

                return _isAdministrator.Value;
            }
        }
    }
}
