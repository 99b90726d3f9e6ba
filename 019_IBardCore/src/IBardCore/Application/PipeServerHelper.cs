/*
 * Finds a per-user Client folder under the roaming application data location and runs a named
 * script from it through a hidden cmd.exe, logging the exit code when it is non-zero.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace IBardCore.Application
{
    public class PipeServerHelper
    {
        public static void RegisterDrive()
        {

        }

        public static void RegisterMenu()
        {

        }

        public static void UnregisterDrive()
        {

        }

        public static void UnregisterMenu()
        {

        }

        /// <summary>
        /// Returns user application data folder
        /// </summary>
        private static string GetApplicationDataFolder()
        {
            String appDataRoaming = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            DirectoryInfo applicationData = new DirectoryInfo(appDataRoaming);
            // Only the last folder name of the ApplicationData path is kept; for example, a path
            // ending in Roaming with APPDATA set to X gives X\Roaming\Client.
            String name = applicationData.Name;

            String userData = Environment.GetEnvironmentVariable("APPDATA");
            // Path.Combine throws ArgumentNullException if the APPDATA variable is not set.
            String iBardFolder = System.IO.Path.Combine(userData, name);
            iBardFolder = System.IO.Path.Combine(iBardFolder, "Client");

            return iBardFolder;
        }

        private static void ExecuteIBardServCommand(string filename, bool realHidden)
        {
            Process p = new Process();
            p.StartInfo.CreateNoWindow = true;
            p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            p.StartInfo.FileName = "cmd.exe";
            // With realHidden false the command gains /k before the quoted script path; with it
            // true that slot is empty, e.g. /c " "folder\a.bat"".
            p.StartInfo.Arguments = string.Format("/c \"{0} \"{1}\"\"", realHidden ? string.Empty : "/k", System.IO.Path.Combine(GetApplicationDataFolder(), filename));

            p.Start();

            string message = "Failed to register context menu: " + filename;
            string failedToExecuteMessage = "{0}; exit code = {1}";

            // Waits at most 600 ms; if the process is still running, it returns without checking
            // the exit code or logging.
            if (!p.WaitForExit(600))
            {
                return;
            }

            // A non-zero exit is logged as an exception reading "Failed to register context menu:
            // name; exit code = N".
            if (p.ExitCode != 0)
            {
                global::Utils.Logger.WriteException(
                    new Exception(string.Format(failedToExecuteMessage, message, "" + p.ExitCode)));
            }
        }
    }
}
