/*
 * Links this process to the process that hosts it and to that host's WCF hosting service, both
 * named on the command line. The constructor reads the host's process id and the service address
 * from the arguments. For a positive id it subscribes to the host's Exited event and re-raises it
 * as this object's Exited. Each update or restart member goes through ServiceOperation, which
 * opens a fresh client to the stored address for a single call and disposes it afterwards.
 * _service therefore refers to a live client only while that call runs.
 */
using System;
using System.Diagnostics;
using ElriDor.IPC;
using ServiceClientCommon;
using System.Collections.Generic;
using System.ServiceModel;
using RalvoRix;
using System.Text.RegularExpressions;

namespace ElriDor
{
    class HostProcess : MarshalByRefObject, IAutoUpdater, IAppRestarter, IDisposable
    {
        readonly Process _hostProcess;
        HostingProcessServiceClient _service;
        String hostProcessUri = "";
        /// <summary>
        /// Arguments take the forms hostProcess:&lt;pid&gt; and
        /// hostingProcessServiceUri:&lt;uri&gt;. For example, hostProcess:4321 yields pid 4321, and
        /// the host's Exited event is then hooked.
        /// </summary>
        public HostProcess(ICollection<string> args)
        {
            int pid = -1;
            string v;
            if (CmdLineHelper.ExtractArg(args, "hostProcess", out args, out v))
            {
                Match regExMatch = Regex.Match(v, @"hostProcess:(\d+)");
                if (regExMatch.Groups.Count > 1) pid = int.Parse(regExMatch.Groups[1].Value);
            }
            if (CmdLineHelper.ExtractArg(args, "hostingProcessServiceUri", out args, out v))
            {
                Match regExMatch = Regex.Match(v, @"hostingProcessServiceUri:(\S+)");
                if (regExMatch.Groups.Count > 1) hostProcessUri = regExMatch.Groups[1].Value;
            }

            // Without a positive pid, _hostProcess stays null, HasExited reports false, and Exited
            // is raised only through RestartNow.
            if (pid > 0)
            {
                _hostProcess = Process.GetProcessById(pid);
                _hostProcess.EnableRaisingEvents = true;
                _hostProcess.Exited += HostProcessExited;
            }
        }

        HostingProcessServiceClient CreateHostingClient()
        {
            return new HostingProcessServiceClient("HostingProcessService", new EndpointAddress(hostProcessUri));
        }

        /// <summary>
        /// Whether the arguments named the hosting service; without it no update or restart call can be made.
        /// </summary>
        public bool HasServiceUri
        {
            get { return hostProcessUri != ""; }
        }

        public bool HasExited
        {
            get { return _hostProcess != null && _hostProcess.HasExited; }
        }

        public void RequestRestart()
        {            
            ServiceOperation(() => _service.RequestRestart());
        }

        public void RestartNow()
        {
            ServiceOperation(() => _service.RestartNow());
            // Raises Exited right after asking the host to restart, without waiting for the host
            // process to end.
            HostProcessExited(this, EventArgs.Empty);
        }

        public AutoupdaterState AutoUpdaterState
        {
            get
            {
                AutoupdaterState state = null;
                // The service's state enum is mapped to DownloaderState by member name. The assert
                // flags names that DownloaderState lacks, and Enum.Parse then throws an
                // ArgumentException for such a name.
                ServiceOperation(() =>
                {
                    AutoUpdaterState sourceState = _service.GetState();
                    System.Diagnostics.Trace.Assert(Enum.IsDefined(typeof(DownloaderState), sourceState.State.ToString()),
                        sourceState.State.ToString() + " is not defined");
                    DownloaderState targetState = (DownloaderState)Enum.Parse(typeof(DownloaderState), sourceState.State.ToString());
                    state = new AutoupdaterState() { DownloaderState = targetState, DownloadProgress = sourceState.DownloadProgress, NewestVersion = sourceState.NewestVersion };
                });
                return state;
            }
        }

        public String MajorVersionPath
        {
            get
            {
                String path = null;
                ServiceOperation(() => path = _service.get_MajorUpgradePath());
                return path;
            }
        }

        public bool AutoDownloadNewVersion
        {
            get
            {
                bool autoDownload = false;
                ServiceOperation(() => autoDownload = _service.get_AutoDownload());
                return autoDownload;
            }
            set 
            { 
                ServiceOperation(()=> _service.set_AutoDownload(value));
            }
        }

        public void CheckAndDownloadNow()
        {
            ServiceOperation(() => _service.CheckAndDownloadNow());
        }

        /// <summary>
        /// Closing a leftover client can throw, for example on a faulted channel; the error is
        /// swallowed so disposal still completes.
        /// </summary>
        public void Dispose()
        {
            if (_hostProcess != null)
                _hostProcess.Dispose();
            if (_service != null)
            {
                try
                {
                    _service.Close();
                }
                catch { }
                _service = null;
            }
        }

        public event EventHandler<EventArgs> Exited;
        void HostProcessExited(object sender, EventArgs e)
        {
            if (Exited != null)
                Exited(this, e);
        }

        /// <summary>
        /// Builds a new client from hostProcessUri for each call, and the action reaches it through
        /// _service. The using block disposes the client even if the action throws.
        /// </summary>
        void ServiceOperation(Action action)
        {
            using (_service = CreateHostingClient())
            {
                action();
            }
            _service = null;
        }
    }
}
