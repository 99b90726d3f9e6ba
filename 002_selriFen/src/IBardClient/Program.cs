/*
 * Entry point for the client executable. Main strips the autostart, shutdown and restart-host
 * switches from the command line. Each extraction takes the collection the previous one produced,
 * so the arguments that remain are those no switch consumed. If any remain, they go to the
 * command-line processor and no window is shown. Otherwise RunApp sets up logging and the
 * application initializer. When a restart host was named, RunApp wires the initializer's restart
 * events to that host over a named-pipe client. It then starts the GUI and reports any failure in
 * a message box.
 */
using Language;
using Unity;
using System;
using System.Windows;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Text.RegularExpressions;
using selriFen.Properties;
using selriFen.WPF_ViewModels.ViewModels;
using RalvoRix;
using selriFen.WPF_Model.Services;
using System.Threading;

namespace IBardClient
{
    public class Program
    {
        /// <summary>
        /// Backing store for Autostart, set once from the command line in Main.
        /// </summary>
        private static bool _autostart;

        [STAThread]
        [SecurityPermission(SecurityAction.Demand, UnmanagedCode = true)]
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        [SecurityPermission(SecurityAction.Demand, RemotingConfiguration = true)]
        [SecurityPermission(SecurityAction.Demand, Infrastructure = true)]
        [SecurityPermission(SecurityAction.Demand, Execution = true)]
        [SecurityPermission(SecurityAction.Demand, ControlThread = true)]
        [SecurityPermission(SecurityAction.Demand, ControlPrincipal = true)]
        [SecurityPermission(SecurityAction.Demand, ControlPolicy = true)]
        [SecurityPermission(SecurityAction.Demand, ControlEvidence = true)]
        private static void Main(string[] args)
        {
            ICollection<string> renamedArgs;
            // Sets Autostart to true when the "autostart" switch was present. The remaining
            // arguments are handed on through renamedArgs.
            Autostart = CmdLineHelper.ExtractArg(args, "autostart", out renamedArgs);
            // Run on the collection left by the previous call, so a switch already consumed cannot
            // be seen again here.
            PreInitService.ShutdownIfPossible = CmdLineHelper.ExtractArg(renamedArgs, "shutdown", out renamedArgs);

            string hostingProcessServiceUri;
            //Remote process restart code starts
            bool restarted = CmdLineHelper.ExtractArg(renamedArgs, "hostingProcessServiceUri", out renamedArgs,
                                                      out hostingProcessServiceUri);
            //Remote process restart code ends

            if (renamedArgs.Count > 0)
            {
                // Any leftover argument means a console-style invocation, so the process ends
                // after the command-line processor returns and RunApp never runs.
                IBardCLI.CommandLine.ProcessArgs(renamedArgs);
                return;
            }

            // restarted is true only when the hostingProcessServiceUri switch was found, and then
            // the out parameter carries its text.
            RunApp(restarted, hostingProcessServiceUri);
        }

        /// <summary>
        /// The windowed client. It is kept out of Main, whose types Mono loads before Main runs, so
        /// that the command line above needs no WPF.
        /// </summary>
        private static void RunApp(bool restarted, string hostingProcessServiceUri)
        {
            // Read by ShowError in the catch block to choose between the application's message box
            // helper and a plain WPF MessageBox.
            bool wpfAppInitializedAlready = false;
            try
            {
                // Logging is set up first so that failures in Init or in the restart wiring below
                // can be written to the log.
                PrepareAndInitializeClientLogger();
 
                selriFen.AppInitializer initiazlier = new selriFen.AppInitializer();                                           
                initiazlier.Init();

                //Remote process restart code starts
                if ( restarted )
                {
                    // Group 1 captures the non-whitespace text after the prefix; for example
                    // "hostingProcessServiceUri:abc" yields "abc".
                    Match restartServiceUriMatch = Regex.Match(hostingProcessServiceUri, "hostingProcessServiceUri:(\\S+)");
                    if ( restartServiceUriMatch.Groups.Count > 1 )
                    {
                        string hostUri = restartServiceUriMatch.Groups[1].Value;
                        // Each raised event opens a fresh pipe client to the host and disposes it
                        // after the single call.
                        initiazlier.RestartRequest += ( (a, b) =>
                                                            {                                                                    
                                                                using (var client = new selriFen.IPC.RestarterServiceClient("NetPipesIPCEndpoint", hostUri))
                                                                {
                                                                    client.RequestRestart();
                                                                }                                                                
                                                            }
                                                      );

                        initiazlier.CancelRestart += ( (a, b) =>
                                                           {                                                                                        
                                                               using (var client = new selriFen.IPC.RestarterServiceClient("NetPipesIPCEndpoint", hostUri))
                                                               {
                                                                   client.CancelRestart();
                                                               }                                                                                                 
                                                           }
                                                     );
                        // Tells the host to cancel its pending restart as soon as this new process
                        // is up, on a pool thread so startup does not wait for the pipe call.
                        HideRestartWindowAsync(hostUri);
                    }
                 
                }
                //Remote process restart code ends

                wpfAppInitializedAlready = true;
                // This check comes after the flag is set, so the resulting error is shown through
                // the application's own message box helper rather than the plain fallback.
                if (Utils.Helpers.WindowsPrincipalHelper.IsSystem)
                {
                    throw new Exception(Resources.WrongGUIPrincipalError);
                }
                initiazlier.RunApp();
            }
            catch (Exception ex)
            {
                // The logging call is wrapped on its own so that a failing logger cannot stop
                // ShowError from running.
                try { Utils.Logger.WriteException(ex); }
                // ReSharper disable EmptyGeneralCatchClause
                catch (Exception){}
                // ReSharper restore EmptyGeneralCatchClause

                ShowError(wpfAppInitializedAlready, ex);
            }
        }

        /// <summary>
        /// Fire-and-forget: the caller returns at once. Errors on the pool thread are logged, and
        /// errors while logging are swallowed so nothing escapes the pool thread.
        /// </summary>
        private static void HideRestartWindowAsync(string hostUri)
        {   
            ThreadPool.QueueUserWorkItem((a) => 
                                             {
                                                 try
                                                 {
                                                     using (var client = new selriFen.IPC.RestarterServiceClient("NetPipesIPCEndpoint", hostUri))
                                                     {
                                                         client.CancelRestart();
                                                     }
                                                 }
                                                 catch (Exception ex)
                                                 {
                                                     try { Utils.Logger.WriteException(ex); }
                                                     // ReSharper disable EmptyGeneralCatchClause
                                                     catch (Exception){}
                                                     // ReSharper restore EmptyGeneralCatchClause
                                                 }
                                             });            
        }

        private static void PrepareAndInitializeClientLogger()
        {            
            // The unhandled-exception handler is registered before the logger is initialized,
            // using the localized error text and the configured application name.
            Utils.UnhandledExceptionHandler.Initalize(Resource.L_ErrorMsg, ThemeAppSettings.Default.ApplicationName);
            // Log files go under the per-application folder from GetUserDataDirectory.
            Utils.Logger.Initialize(IBardCore.CoreSettings.LogAgentFileName, GetUserDataDirectory());
            Utils.Logger.WriteHeaders(AppService.Version.ToString());
        }

        /// <summary>
        /// Builds the common application data folder plus the application name, with a trailing
        /// backslash. For example, name "App" gives "&lt;CommonApplicationData&gt;\App\".
        /// </summary>
        public static string GetUserDataDirectory()
        {
            return string.Format("{0}\\{1}\\", Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), (ThemeAppSettings.Default.ApplicationName));
        }

        public static bool Autostart
        {
            get { return _autostart; }
            set { _autostart = value; }
        }


        /// <summary>
        /// Before the application is initialized, only a bare MessageBox is used. It shows the full
        /// exception text, stack included, and takes its title from the localized error caption.
        /// </summary>
        private static void ShowError(bool wpfInitialized, Exception re)
        {
            if (wpfInitialized)
            {
                MessageBoxHelper.ShowError(re);
            }
            else
            {
                string msg = re.ToString();
                MessageBox.Show(msg, AppService.GetWindowTitle(Resources.UW_Error));
            }
        }
    }
}
