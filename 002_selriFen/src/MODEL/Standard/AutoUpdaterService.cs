/*
 * Mirrors the remote auto-updater's state on the client by polling it with a timer and comparing
 * each result with the last snapshot. When download progress, the newest version or the downloader
 * state changes, it raises StateChanged. Polling starts in OnOpen and when the first StateChanged
 * handler is added, and stops when the last handler leaves. It runs every 30 seconds, or every
 * second while a download is running. Inject must run before OnOpen, because every member reads
 * the injected administrator.
 */
using System;
using System.Runtime.Remoting;
using System.Threading;
using IBardClient.WPF_Model;
using selriFen.Infrastructure;
using selriFen.WPF_ViewModels.ViewModels;
using Unity;
using ServiceClientCommon;
using Utils;

namespace selriFen.MODEL.Standard
{
    class AutoUpdaterService : ServiceBase
    {
        [InjectionMethod]
        public void Inject(IServiceAdministrator serviceAdministrator)
        {
            _serviceAdministrator = serviceAdministrator;
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            // The callback compares against this snapshot, so it must exist before the timer is
            // started two lines below.
            _lastAutoupdaterState = new AutoupdaterState();
            // Writing the remote value back to itself goes through the setter, which starts the
            // polling timer even before any StateChanged handler is attached.
            AutoDownloadNewVersions = _serviceAdministrator.AutoUpdaterService.AutoDownloadNewVersion;
            SetCheckingTimers();
        }

        private void SetCheckingTimers()
        {
            // The old timer is disposed first, so only one timer ever drives the callback.
            DisposeTimer();
            // Both timers first fire after 1000 ms; a running download is then polled every 1000
            // ms instead of every 30000 ms.
            if (_lastAutoupdaterState.DownloaderState != DownloaderState.Running)
            {
                _timer = new Timer(CheckForNewVersionCallback, null, CheckAutoDownloadDueTime, CheckAutoDownloadPeriod);
            }
            else
            {
                _timer = new Timer(CheckForNewVersionCallback, null, CheckAutoDownloadDueTime, CheckAutoDownloadPeriodFast);
            }
        }

        private void DisposeTimer()
        {
            lock (_checkForNewVersionOnce)
            {
                if (_timer != null)
                {
                    _timer.Dispose();
                    _timer = null;
                }
            }
        }

        private readonly object _checkForNewVersionOnce = new object();
        private void CheckForNewVersionCallback(object state)
        {
            // If another check or DisposeTimer holds the lock, this tick is skipped rather than
            // queued.
            if (!Monitor.TryEnter(_checkForNewVersionOnce))
            {
                return;
            }
            try
            {
                // A tick already queued when the timer was disposed finds null here and does
                // nothing.
                if (_timer == null)
                {
                    return;
                }
                bool canEvent = false;
                bool periodIsNotValid = false;
                AutoupdaterState asi = _serviceAdministrator.AutoUpdaterService.AutoUpdaterState;
                // Only a change of DownloaderState switches the period; for example, leaving
                // Running brings polling back to 30000 ms.
                periodIsNotValid |= _lastAutoupdaterState.DownloaderState != asi.DownloaderState;
                canEvent |= _lastAutoupdaterState.DownloadProgress != asi.DownloadProgress;
                canEvent |= _lastAutoupdaterState.NewestVersion != asi.NewestVersion;
                canEvent |= _lastAutoupdaterState.DownloaderState != asi.DownloaderState;
                // The snapshot is replaced before the event fires, so handlers reading
                // DownloadProgress or DownloaderState see the new values.
                _lastAutoupdaterState = asi;
                if (periodIsNotValid)
                {
                    // DisposeTimer takes the same lock this thread already holds; Monitor allows
                    // that re-entry.
                    SetCheckingTimers();
                }
                if (canEvent)
                {
                    OnStateChanded();
                }
            }
            catch (RemotingException)
            {
            }
            catch (Exception exc)
            {
                // Remoting errors are ignored above, so an unreachable service just skips the
                // tick; any other error is logged and polling continues.
                Logger.WriteException(exc);
            }
            finally
            {
                Monitor.Exit(_checkForNewVersionOnce);
            }
        }

        public event EventHandler<EventArgs> StateChanged
        {
            add
            {
                // When the first subscriber arrives, polling starts; any timer OnOpen created is
                // replaced, not duplicated.
                if (_stateChanged == null)
                {
                    SetCheckingTimers();
                }
                _stateChanged += value;
            }
            remove
            {
                _stateChanged -= value;
                // Once the last subscriber is gone, polling stops.
                if (_stateChanged == null)
                {
                    DisposeTimer();
                }
            }
        }

        private void OnStateChanded()
        {
            // The delegate is copied to a local first, so a handler removed on another thread
            // between the check and the call cannot leave a null delegate to invoke.
            var sc = _stateChanged;
            if (sc != null)
            {
                sc(this, EventArgs.Empty);
            }
        }

        public void ChcekNow()
        {
            // Runs the check synchronously on the caller's thread; it returns at once if a tick
            // holds the lock or no timer exists.
            CheckForNewVersionCallback(null);
        }

        public int DownloadProgress
        {
            get { return _lastAutoupdaterState.DownloadProgress; }
        }


        public DownloaderState DownloaderState
        {
            get { return _lastAutoupdaterState.DownloaderState; }
        }

        public bool AutoDownloadNewVersions
        {
            get { return _serviceAdministrator.AutoUpdaterService.AutoDownloadNewVersion; }
            set
            {
                _serviceAdministrator.AutoUpdaterService.AutoDownloadNewVersion = value;
                SetCheckingTimers();
            }
        }

        public string MajorVersionPath
        {
            get { return _serviceAdministrator.AutoUpdaterService.MajorVersionPath; }
        }

        public Version NewestVersion
        {
            get
            {
                // Reads the live remote state, not the cached snapshot behind DownloadProgress and
                // DownloaderState.
                var aus = _serviceAdministrator.AutoUpdaterService.AutoUpdaterState;
                var ret = aus.NewestVersion;
                return ret;
            }
        }

        internal void CheckAndDownloadNow()
        {
            _serviceAdministrator.AutoUpdaterService.CheckAndDownloadNow();
        }

        public void SignalRestart()
        {
            // These flags record how far the steps got, so the catch undoes only what happened:
            // polling is restored only after the timer was disposed, and CancelRestart is raised
            // only after RestartRequest was raised.
            bool restorePeridoid = false;
            bool callCancelRequest = false;
            try
            {
                DisposeTimer();
                restorePeridoid = true;
                OnRestartRequested();
                callCancelRequest = true;
                _serviceAdministrator.RequestRestart();
                // Exit is reached only if RequestRestart did not throw.
                ModelContainer.Resolve<AppVM>().Exit();
            }
            catch(Exception e)
            {
                Logger.WriteException(e);
                if (restorePeridoid)
                {
                    SetCheckingTimers();
                }
                if(callCancelRequest)
                {
                    OnRestartCancelled();
                }
            }
        }

        private void OnRestartRequested()
        {
            if (_restartRequest != null)
            {
                _restartRequest(this, EventArgs.Empty);
            }
        }

        private void OnRestartCancelled()
        {
            if (_cancelRestart != null)
            {
                _cancelRestart(this, EventArgs.Empty);
            }
        }

        public event EventHandler<EventArgs> RestartRequest
        {
            add { _restartRequest += value; }
            remove { _restartRequest -= value; }
        }

        public event EventHandler<EventArgs> CancelRestart
        {
            add { _cancelRestart += value; }
            remove { _cancelRestart -= value; }
        }

        private IServiceAdministrator _serviceAdministrator;
        private Timer _timer;
        private AutoupdaterState _lastAutoupdaterState;
        private const long CheckAutoDownloadDueTime = 1000;
        private const long CheckAutoDownloadPeriod = 30000;
        private const long CheckAutoDownloadPeriodFast = 1000;
        private event EventHandler<EventArgs> _stateChanged;
        private event EventHandler<EventArgs> _restartRequest;
        private event EventHandler<EventArgs> _cancelRestart;
       
    }
}
