/*
 * Launches one child executable with given arguments. It later stops the child by setting a named
 * wait handle, waiting up to ten seconds, and killing the child if it is still running. Restart
 * stops the current child and relaunches it with the arguments of the previous ExecuteApplication
 * call; Exit only stops it. _childProcess is the shared state: stopping disposes and clears it, so
 * a second stop does nothing. Join waits on that field and needs a started child.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Security.Permissions;
using System.Threading;

namespace galraRix.Bootstrapper.Service
{
    /// <summary>
    /// Here the primary executable is managed. Start, stop, restart.
    /// </summary>
    public class ApplicationHost
    {
        private static readonly TraceSource _source = new TraceSource("galraRix.Bootstrapper.Service");
        
        private Process _childProcess;
        private string _lastExecuteArgs;

        public string PathToExecutable { get; set; }

        [EnvironmentPermissionAttribute(SecurityAction.LinkDemand, Unrestricted = true)]
        public void ExecuteApplication(string args)
        {
            // A relative PathToExecutable resolves against the current working directory. With
            // UseShellExecute false, the file is started directly as a process.
            ProcessStartInfo psi = new ProcessStartInfo(Path.GetFullPath(PathToExecutable));
            _source.TraceInformation("Starting service from:" + psi.FileName);
            psi.UseShellExecute = false;
            psi.Arguments = args;
            _lastExecuteArgs = args;
            _source.TraceInformation("Creating process");
            _childProcess = new Process
                                {
                                    StartInfo = psi
                                };
            _childProcess.Start();
        }

        public void Restart()
        {
            _source.TraceInformation("Restart application command");
            // Signals the child's graceful exit event and waits for it to exit.
            WaitForExitChildProcess();
            ExecuteApplication(_lastExecuteArgs);
        }

        internal void Exit()
        {
            _source.TraceInformation("Exit command");
            WaitForExitChildProcess();
        }

        private void WaitForExitChildProcess()
        {
            if (_childProcess == null)
            {
                return;
            }

            _source.TraceInformation("Exit");
            // The child's Main waits on this named event and then stops its logic.
            using (var exitEvent = new EventWaitHandle(false, EventResetMode.ManualReset, BrandingConstants.GracefulExitEvent))
            {
                exitEvent.Set();
            }
            
            // The 10000 ms limit gives the child ten seconds to react to the event before it is
            // killed.
            if (!_childProcess.WaitForExit(10000))
            {
                _source.TraceInformation("Killing child process after timeout");
                _childProcess.Kill();
            }
            // The catch keeps an unavailable Id, which Process.Id reports with
            // InvalidOperationException, from skipping the Dispose and reset below.
            try
            {
            	_source.TraceInformation("Unloading childProcess " + _childProcess.Id);
            }
        	catch(InvalidOperationException)
        	{}
            _childProcess.Dispose();
            // Clearing the field makes a later Exit or Restart skip the stop step.
            _childProcess = null;
        }

        [EnvironmentPermissionAttribute(SecurityAction.LinkDemand, Unrestricted = true)]
        public void Join()
        {
            _childProcess.WaitForExit();
        }
    }
}
