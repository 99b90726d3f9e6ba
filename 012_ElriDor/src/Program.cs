/*
 * Runs the service logic until told to stop. Main builds the host process, starts MainLogic, then
 * blocks on a named manual-reset event. Either the host exiting or the logic raising Stopped sets
 * that event, after which Main stops the logic and disposes the host.
 */
using System;
using System.Threading;
using RalvoRix;
using ServiceClientCommon;
using Utils;

namespace ElriDor
{
    public static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        public static void Main(string[] args)
        {
            // Because the event is named it may already exist in a signalled state, so resetting
            // first makes the wait below block until a handler sets it.
            _exitHandle.Reset();

            using (
                HostProcess hostProcess = new HostProcess(args))
            {
                hostProcess.Exited += HostProcessExited;
                // If the host process has already exited on construction, Main returns without
                // starting the logic.
                if (hostProcess.HasExited)
                {
                    //Clean install exit
                    return;
                }

                Thread.CurrentThread.Name = "Main Thread";
                _logic.Stopped += LogicStopped;
                // A host process that names no hosting service counts as none: the logic then uses its null object.
                _logic.HostProcess = hostProcess.HasServiceUri ? hostProcess : null;
                _logic.AppRestarter = hostProcess;
                _logic.Start();
                _exitHandle.WaitOne();

                _logic.Stop();
            }
        }

        private static readonly EventWaitHandle _exitHandle = new EventWaitHandle(
            false,
            EventResetMode.ManualReset,
            "_galrarix_graceful_service_exit_");

        private static readonly MainLogic _logic = new MainLogic(true);

        private static void HostProcessExited(object sender, EventArgs e)
        {
            _logic.Stopped -= LogicStopped;
            _exitHandle.Set();
        }

        private static void LogicStopped(object sender, EventArgs e)
        {
            _logic.Stopped -= LogicStopped;
            _exitHandle.Set();
        }
    }
}
