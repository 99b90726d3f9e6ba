/*
 * Runs the client executable inside a separate AppDomain on its own STA thread. Unless suppressed,
 * it first starts the service and waits for a machine-wide named event and for remoting. The
 * executable path comes from the auto-updater config and is resolved again on each pass, so a
 * restarted run can launch a different version folder. SignalRestart and CancelRestart are called
 * from other threads and set the _restart flag, which the domain thread reads once the client
 * returns. They also show or hide a wait form that runs on its own background message-loop thread.
 * ExecuteApplication must run before Join, which blocks until the domain thread ends.
 */
using System;
using System.Diagnostics;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;
using IB24ServiceStarter;

namespace galraRix.Bootstrapper.Client
{
    public class ApplicationHost
    {
        private readonly TraceSource _source = new TraceSource("galraRix.Bootstrapper.Client");

        /// <summary>
        /// Holds the AppDomain for the current run, not an OS process. A new domain is created on
        /// each pass of the loop and unloaded after the client's entry point returns.
        /// </summary>
        private AppDomain _childProcess;
        private Thread _domainThread;
        /// <summary>
        /// Shared between threads. The domain thread clears it at the start of each pass, so only a
        /// restart signalled during the current run repeats the loop.
        /// </summary>
        private bool _restart;
        /// <summary>
        /// Backing field for RestartEvent, which is created on first access.
        /// </summary>
        private EventWaitHandle _restartEvent;
        /// <summary>
        /// Stays null until the wait form thread has built the form. CancelRestart and the finally
        /// block check it so they never start that thread just to hide a form that was never shown.
        /// </summary>
        private WaitFormProxy _proxy;
        private Thread _dispatcherThread;

        /// <summary>
        /// Opens or creates a manual-reset kernel event. Nothing here resets it, so once it is
        /// signalled, the wait on later passes returns at once.
        /// </summary>
        private EventWaitHandle RestartEvent
        {
            get
            {
                if (_restartEvent == null)
                {
                    _restartEvent = CreateCommonEvent(BrandingConstants.RestartEvent);
                }
                return _restartEvent;
            }
        }

        public string ApplicationBase { get; set; }

        /// <summary>
        /// Returns as soon as the domain thread has started. When suppressRunningService is true,
        /// the service start and both waits are skipped and the client is launched straight away.
        /// </summary>
        public void ExecuteApplication(string[] args, bool autostart, bool suppressRunningService)
        {
            _domainThread = new Thread(() =>
                                          {
                                              try
                                              {
                                                  do
                                                  {
                                                      _restart = false;
                                                      if (!suppressRunningService)
                                                      {
                                                          ServiceStarting.ServiceStarter.SilentlyStartServiceIfNecessary();

                                                          _source.TraceEvent(TraceEventType.Verbose, 0, "Service started. Waiting for event");

                                                          // Waits at most WaitingForRemotingTimeoutInMinutes
                                                          // (5) minutes. On timeout, break leaves the
                                                          // do-while, so the client is never launched and the
                                                          // thread ends.
                                                          if (!RestartEvent.WaitOne(TimeSpan.FromMinutes(BrandingConstants.WaitingForRemotingTimeoutInMinutes)))
                                                          {
                                                              _source.TraceEvent(TraceEventType.Error, 0, "Waiting failed. Reason: timeout");
                                                              break;
                                                          }

                                                          _source.TraceEvent(TraceEventType.Verbose, 0, "Waiting for remoting");

                                                          ServiceStarting.ServiceStarter.WaitForRemoting(autostart);

                                                          _source.TraceEvent(TraceEventType.Verbose, 0, "Waiting done.");
                                                      }
                                                      else
                                                      {
                                                          _source.TraceInformation("Waiting for service suppressed.");
                                                      }

                                                      var autoUpdaterConfig = AutoUpdaterConfig.Load();
                                                      // Builds the path from three parts. For example,
                                                      // "C:\App" + "v2" + "Client.exe" gives
                                                      // "C:\App\v2\Client.exe", and GetFullPath resolves
                                                      // segments such as "..". If the config holds an
                                                      // absolute LastSuccessfulExecutionPath, Path.Combine
                                                      // drops ApplicationBase.
                                                      PathToExecutable = System.IO.Path.GetFullPath(System.IO.Path.Combine(ApplicationBase,
                                                                                                                           System.IO.Path.Combine(
                                                                                                                               autoUpdaterConfig.LastSuccessfulExecutionPath,
                                                                                                                               autoUpdaterConfig.ClientEntryPoint)));

                                                      // Changes the working directory for the whole
                                                      // process, so relative paths the client uses resolve
                                                      // against its own folder.
                                                      Environment.CurrentDirectory = System.IO.Path.GetDirectoryName(PathToExecutable);

                                                      _source.TraceInformation("Creating domain");

                                                      // The client's own directory is used as the base so
                                                      // that its assemblies load from its version folder, and
                                                      // its own config file is the domain's.
                                                      AppDomainSetup info = new AppDomainSetup { ApplicationBase = System.IO.Path.GetDirectoryName(PathToExecutable), ConfigurationFile = PathToExecutable + ".config", DisallowCodeDownload = true };
                                                      // Passing null evidence makes the new domain take
                                                      // the current domain's evidence.
                                                      _childProcess = AppDomain.CreateDomain("galraRixClientVersionDomain", null, info);

                                                      _source.TraceInformation("Executing assembly from: " + PathToExecutable);
                                                      // Blocks this thread until the client's entry point
                                                      // returns, and its exit code is ignored. An
                                                      // exception from the client skips the unload below
                                                      // and lands in the catch blocks, which ends the
                                                      // thread.
                                                      _childProcess.ExecuteAssembly(PathToExecutable, args);
                                                      // Unloading domain
                                                      AppDomain.Unload(_childProcess);

                                                      // Reloaded after the run so that changes written to
                                                      // the file during the run are seen.
                                                      autoUpdaterConfig = AutoUpdaterConfig.Load();

                                                      // When a restart was requested and MajorUpgrade is
                                                      // non-empty, the form is hidden and the thread ends
                                                      // without relaunching. Otherwise a true _restart
                                                      // repeats the loop with a fresh config.
                                                      if (_restart && !string.IsNullOrEmpty(autoUpdaterConfig.MajorUpgrade))
                                                      {
                                                          WaitFormInstance.Hide();
                                                          return;
                                                      }
                                                  } while (_restart);
                                              }
                                              catch (ServiceStartTimeoutException ex)
                                              {
                                                  // All three catch blocks log the exception as
                                                  // Critical and let the thread finish.
                                                  _source.TraceEvent(TraceEventType.Critical, 0, ex.ToString());
                                              }
                                              catch (ServiceStarting.ServiceStartException ex)
                                              {
                                                  _source.TraceEvent(TraceEventType.Critical, 0, ex.ToString());
                                              }
                                              catch (Exception ex)
                                              {
                                                  _source.TraceEvent(TraceEventType.Critical, 0, ex.ToString());
                                              }
                                              finally
                                              {
                                                  // Hides the form only if it was ever created.
                                                  // HideNoThrow keeps an error from the cross-thread
                                                  // call from escaping the finally block.
                                                  if (_proxy != null)
                                                  {
                                                      WaitFormInstance.HideNoThrow();
                                                  }
                                              }
                                          });
            // Code that ExecuteAssembly runs on this thread, such as Windows Forms UI, gets a
            // single-threaded apartment.
            _domainThread.SetApartmentState(ApartmentState.STA);
            _domainThread.Start();
        }

        public string PathToExecutable { get; set; }

        /// <summary>
        /// The flag only takes effect when the current ExecuteAssembly call returns. Showing the
        /// form starts its thread on first use.
        /// </summary>
        public void SignalRestart()
        {
            _source.TraceInformation("SignalRestart application command");
            _restart = true;
            WaitFormInstance.Show();
        }

        public void Join()
        {
            _domainThread.Join();
        }

        /// <summary>
        /// Grants FullControl to the World SID so that processes under other accounts can open and
        /// signal the Global\ event. createdNew is ignored, so opening an existing event and
        /// creating a new one give the same result, and the initial unsignalled state applies only
        /// to a new event.
        /// </summary>
        private static EventWaitHandle CreateCommonEvent(string name)
        {
            var security = new EventWaitHandleSecurity();
            var everyone = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
            var rule = new EventWaitHandleAccessRule(everyone, EventWaitHandleRights.FullControl, AccessControlType.Allow);
            security.AddAccessRule(rule);
            bool createdNew;
            return new EventWaitHandle(false, EventResetMode.ManualReset, name, out createdNew, security);
        }

        /// <summary>
        /// Clearing the flag makes the loop end after the current run, unless SignalRestart sets it
        /// again first.
        /// </summary>
        internal void CancelRestart()
        {
            _source.TraceInformation("CancelRestart application command");
            _restart = false;
            if (_proxy != null)
            {
                WaitFormInstance.Hide();
            }
        }

        /// <summary>
        /// On first access, this starts a background STA thread that runs the form's message loop.
        /// The caller blocks on evt until HandleCreated fires. This ensures that _proxy, which is
        /// assigned on that thread, is set and that the form has a handle for Invoke. Because the
        /// thread is a background thread, it does not keep the process alive.
        /// </summary>
        private WaitFormProxy WaitFormInstance
        {
            get
            {
                if (_proxy == null)
                {
                    var evt = new ManualResetEvent(false);

                    _dispatcherThread = new Thread(() =>
                                                       {
                                                           Application.EnableVisualStyles();
                                                           Application.SetCompatibleTextRenderingDefault(false);
                                                           WaitForm form = new WaitForm();
                                                           _proxy = new WaitFormProxy(form);
                                                           form.HandleCreated += (sender, status) => evt.Set();
                                                           Application.Run(form);
                                                       });
                    _dispatcherThread.IsBackground = true;
                    _dispatcherThread.SetApartmentState(ApartmentState.STA);
                    _dispatcherThread.Start();
                    evt.WaitOne();
                }
                return _proxy;
            }
        }
    }
}
