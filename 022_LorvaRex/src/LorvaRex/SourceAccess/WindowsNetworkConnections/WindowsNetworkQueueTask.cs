/*
 * Represents one queued SMB job as an IAsyncResult. The queue's consumer thread calls Run, which
 * connects to the share, invokes the delegate and stores its return value in AsyncState, or the
 * exception in Error. Callers wait on AsyncWaitHandle or poll IsCompleted before reading
 * AsyncState or Error.
 */
using System;
using System.Threading;
using RalvoRix.Paths.LocalPaths;
using JalraNia.FunctionalSubsystems.CredentialsStore;
using Utils;

namespace LorvaRex.SourceAccess.WindowsNetworkConnections
{
    public class WindowsNetworkQueueTask : IAsyncResult
    {
        private readonly Func<WindowsNetworkQueueTask, object> _task;
        private object _asyncState;
        private readonly ManualResetEvent _signal;
        /// <summary>
        /// Set only at the end of Run, just before the signal is raised.
        /// </summary>
        private bool _isCompleted;
        private Exception _error;
        private readonly bool _retry;
        private readonly WindowsNetworkQueue _queue;
        private readonly SmbLocalPath _localPath;
        private readonly OrdinaryCredentials _credentials;
        private ILoggedUserContext _userContext;

        public WindowsNetworkQueueTask(ILoggedUserContext userContext, SmbLocalPath networkPath, Func<WindowsNetworkQueueTask, object> passage, WindowsNetworkQueue queue, bool retry, OrdinaryCredentials credentials)
        {
            this._task = passage;
            this._signal = new ManualResetEvent(false);
            this._isCompleted = false;
            this._queue = queue;
            this._localPath = networkPath;
            this._retry = retry;
            this._credentials = credentials;
            this._userContext = userContext;
        }

        #region Implementation of IAsyncResult

        public object AsyncState
        {
            get { return this._asyncState; }
            set { this._asyncState = value; }
        }

        public WaitHandle AsyncWaitHandle
        {
            get { return this._signal; }
        }

        public bool CompletedSynchronously
        {
            // Always false, because the work runs on the queue's consumer thread and never on the
            // caller's.
            get { return false; }
        }

        public bool IsCompleted
        {
            get { return this._isCompleted; }
        }

        #endregion

        public Exception Error
        {
            get { return this._error; }
            set { this._error = value; }
        }

        /// <summary>
        /// On UnauthorizedAccessException with retry enabled, the connection is re-established with
        /// firstAttempt false and the delegate runs a second time; an exception of any type from
        /// that retry replaces the first. Without retry, the access error is stored. Any other
        /// exception is stored directly.
        /// </summary>
        internal void Run()
        {
            try
            {
                try
                {
                    // Connects to the share name derived from the path, not to the full path.
                    _queue.EstabilishConnection(true, _localPath.GetShareName(), _credentials);
                    object obj = this._task(this);
                    this._asyncState = obj;
                }
                catch (UnauthorizedAccessException exc)
                {
                    if (this._retry)
                        try
                        {
                            _queue.EstabilishConnection(false, _localPath.GetShareName(), _credentials);
                            object obj = this._task(this);
                            this._asyncState = obj;
                        }
                        catch (Exception e)
                        {
                            this._error = e;
                        }
                    else
                        this._error = exc;
                }
                catch (Exception ex)
                {
                    this._error = ex;
                }
            }
            finally
            {
                // The share connection is deleted after every run, whether it succeeded or failed;
                // a failure here is logged and not stored in Error.
                try
                {
                    FileSystemUtilities.NetUseDel(_localPath.GetShareName(), true);
                }
                catch (Exception exc)
                {
                    Logger.WriteException(_userContext,exc);
                }
                // Completion is flagged and the handle set last, so waiters see the final
                // AsyncState or Error.
                this._isCompleted = true;
                this._signal.Set();
            }
        }
    }
}
