/*
 * Runs SMB work on a single background consumer thread. CreateConnection registers a connection
 * and starts that thread when none is running, EnqueueTask adds a task under _queueSync and pulses
 * the consumer, and DisposeConnection stops the thread once the last connection is removed. The
 * consumer drains the queue while holding _queueSync, refreshing impersonation from the profile's
 * configured credentials before each drain. Tasks call back into EstabilishConnection, which turns
 * the Win32 result of a net-use add into a retry or an exception; most failures are retried once
 * after dropping the connections along the share's path hierarchy.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using RalvoRix.Paths;
using RalvoRix.Paths.LocalPaths;
using JalraNia.Configuration;
using JalraNia.FunctionalSubsystems.CredentialsStore;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using Language;
using Utils;

namespace LorvaRex.SourceAccess.WindowsNetworkConnections
{
    public class WindowsNetworkQueue
    {
        /// <summary>
        /// Guarded by _connectionSync; when its count reaches zero, DisposeConnection stops the
        /// consumer thread.
        /// </summary>
        private readonly List<ISourceConnection> _connections = new List<ISourceConnection>();
        /// <summary>
        /// Null while no consumer is running; StartThread sets it, and StopThread clears it after
        /// joining.
        /// </summary>
        private Thread _queueConsumer;

        private readonly object _connectionSync = new object();
        private ManualResetEvent _terminateQueue;
        private readonly ICredentialsStore _credentialsStore;
        private readonly ProfileConfiguration _profileConfiguration;
        /// <summary>
        /// Guards _queue and is the monitor the consumer waits on; EnqueueTask and StopThread pulse
        /// it.
        /// </summary>
        private readonly object _queueSync = new object();
        private readonly Queue<WindowsNetworkQueueTask> _queue = new Queue<WindowsNetworkQueueTask>();
        private readonly ILoggedUserContext _userContext;

        /// <summary>
        /// Credentials of the last impersonation attempt, compared with the configured ones to skip
        /// a repeat logon, and used to name the user in impersonation (1312) errors.
        /// </summary>
        private OrdinaryCredentials _activeConnectionCredentials;

        // Impersonation related
        private bool _impersonated; // If impersonation was succeeded, it will always be TRUE
        /// <summary>
        /// Logon token owned by this object; DisableImpersonation closes it and resets it to
        /// IntPtr.Zero.
        /// </summary>
        private IntPtr _impersonationToken;

        public WindowsNetworkQueue(ILoggedUserContext userContext,ICredentialsStore credentialsStore, ProfileConfiguration configuration)
        {
            _credentialsStore = credentialsStore;
            _profileConfiguration = configuration;
            _userContext = userContext;
        }

        /// <summary>
        /// Logs each path from SharePathHierarchy and deletes its net-use connection, passing true
        /// for every path. This runs only before a second attempt, so a stale or conflicting
        /// connection does not block the new one.
        /// </summary>
        private void DisconnectAllPathsToShare(SmbLocalPath networkPath)
        {
            foreach (SmbLocalPath path in FileSystemUtilities.SharePathHierarchy(networkPath))
            {
                    Logger.WriteText(_userContext, string.Format(TechnicalElement.Net_DisconnectPathToShare, ((IBardPath)path).FullPath));
                    FileSystemUtilities.NetUseDel(path, true); // Remove IPC connection
            }
        }

        /// <summary>
        /// firstAttempt is true on the first try. On most retryable failures the method calls
        /// itself once with false, and that second call throws instead of recursing again, so the
        /// recursion is at most two levels deep.
        /// </summary>
        public void EstabilishConnection(bool firstAttempt, SmbLocalPath share, OrdinaryCredentials credentials)
        {
            // If the share already answers, no new connection is made. Reading LastWriteTime
            // serves as the probe, and any exception it raises falls through to a fresh net-use
            // add.
            IFSInfo directoryOrNull = SmbSourceConnection.CreateNetworkFileSystemInfo(share); // For already connected path
            if (directoryOrNull != null)
            {
                try
                {
                    // Connection will be checked... もしここでは例外出るとすれば、接続に失敗しおることがわかる。
                    DateTime excTest = directoryOrNull.LastWriteTime;
                    return;
                }
                catch
                {
                    ;
                }
            }

            // Only the second attempt removes existing connections, starting from the share's
            // root.
            if (!firstAttempt)
                DisconnectAllPathsToShare((SmbLocalPath)((IBardLocalPath)share).GetRoot());

            int error;

            // Without credentials, the add is made with empty user and password strings.
            if (credentials == null)
                error = FileSystemUtilities.NetUseAdd2(share, string.Empty, string.Empty);
            else
                error = FileSystemUtilities.NetUseAdd2(share, credentials.User, credentials.Password);

            // Error Codes: Information Source http://www.onlamp.com/pub/a/windows/2003/05/13/win32_network_programming.html?page=4#_LITB2_IDX_363
            if (error == 0 || error == 1219)
            {
                // Both success (0) and 1219 go on to probe the share directory. For example, 1219
                // with no directory found retries once on the first attempt, and on the retry
                // throws the conflict IOException.
                IFSInfo shareDirectory = SmbSourceConnection.CreateNetworkFileSystemInfo(share.GetShareName());
                if (shareDirectory == null)
                {
                    if (error == 1219) // Conflict
                    {
                        if (firstAttempt)
                            EstabilishConnection(false, share, credentials);
                        else
                        {
                            throw new IOException(string.Format(Resource.SMB_AnotherConnectionsConflict, share.GetShareName()));
                        }
                    }
                    else
                        throw new IOException(string.Format(Resource.SMB_UnknownProblem, share.GetShareName()));
                }
                else
                {
                    // Connection will be checked... もしここでは例外出るとすれば、接続に失敗しおることがわかる。
                    try
                    {
                        // Reading this property raises if the share is not usable; the first
                        // attempt then retries, and the second rethrows.
                        DateTime excTest = shareDirectory.LastWriteTime;
                    }
                    catch (Exception) // Logging FORBIDDEN
                    {
                        if (firstAttempt)
                            EstabilishConnection(false, share, credentials);
                        else
                            throw; // Internal Error
                    }
                }
                // Control also reaches this point when a retry inside this branch succeeded.
                return;
            }

            // Codes 67 and 53 are not retried; they throw FileNotFoundException immediately.
            if (error == 67 || error == 53) // file not found
            {
                throw new FileNotFoundException(string.Format(Resource.SMB_NotFoundPath, share.GetShareName()));
            }

            // Only the retry's own failure throws access denied.
            if (error == 5 || error == 1326) // access denied to root path
            {
                if (firstAttempt)
                {
                    EstabilishConnection(false, share, credentials);
                    return;
                }
                throw new UnauthorizedAccessException(string.Format(Resource.SMB_AccessDenied, share.GetShareName(), error));
            }

            if (error == 487) // invalid address
            {
                if (firstAttempt)
                {
                    EstabilishConnection(false, share, credentials);
                    return;
                }
                throw new FileNotFoundException(string.Format(Resource.SMB_InvalidPath, share.GetShareName()));
            }

            if (error == 1312) // ImpersonationError
            {
                // Code 1312 is never retried. When impersonation is active the method returns
                // without a connection. Otherwise it throws, with a message chosen by whether the
                // credentials are missing, have an empty password, or neither.
                if (!_impersonated)
                {
                    if (_activeConnectionCredentials == null)
                        throw new UnauthorizedAccessException(string.Format(Resource.SMB_ImpersonationErrorNoCredentials, share.GetShareName()));

                    if (string.IsNullOrEmpty(_activeConnectionCredentials.Password))
                        throw new UnauthorizedAccessException(string.Format(Resource.SMB_ImpersonationErrorEmptyPassword, _activeConnectionCredentials.User, share.GetShareName()));

                    throw new UnauthorizedAccessException(string.Format(Resource.SMB_ImpersonationError, _activeConnectionCredentials.User, share.GetShareName()));
                }
                return;
            }

            if (error == 71 || error == 69) // Boundaries of network software limits 
            {
                if (firstAttempt)
                {
                    EstabilishConnection(false, share, credentials);
                    return;
                }
                throw new IOException(string.Format(Resource.SMB_TooManyConnections, share.GetShareName()));
            }
            // Code 1385 throws access denied immediately, without a retry.
            if (error == 1385)
            {
                throw new UnauthorizedAccessException(string.Format(Resource.SMB_AccessDenied, share.GetShareName(), error));
            }
            // Any other code becomes an IOException that carries the number.
            throw new IOException(string.Format(Resource.SMB_ConnectionProblem, share.GetShareName(), error));
        }


        /// <summary>
        /// Queues the task and wakes the consumer blocked in Monitor.Wait. The returned task is the
        /// caller's handle for waiting and for reading the result or error.
        /// </summary>
        public WindowsNetworkQueueTask EnqueueTask(SmbLocalPath networkPath, Func<WindowsNetworkQueueTask, object> task, bool retry, OrdinaryCredentials credentials)
        {
            WindowsNetworkQueueTask window = new WindowsNetworkQueueTask(_userContext,networkPath,task, this, retry, credentials);
            lock(_queueSync)
            {
                _queue.Enqueue(window);
                Monitor.Pulse(_queueSync);
            }
            return window;
        }

        /// <summary>
        /// Each call creates and registers a new connection; the first one registered starts the
        /// consumer thread.
        /// </summary>
        public ISourceConnection CreateConnection(SmbLocalPath localPath, Credentials credentials)
        {
            SmbSourceConnection window;
            lock(_connectionSync)
            {
                window = new SmbSourceConnection(this, credentials);
                _connections.Add(window);

                if (_queueConsumer == null)
                    StartThread();
            }
            return window;
        }

        /// <summary>
        /// Removing the last connection stops the consumer thread and joins it.
        /// </summary>
        public void DisposeConnection(ISourceConnection connection)
        {
            lock (_connectionSync)
            {
                _connections.Remove(connection);

                if (_connections.Count == 0)
                    StopThread();
            }
        }

        private void StartThread()
        {
            lock (_connectionSync)
            {
                // Creates a fresh unsignalled event for each thread; the consumer polls it between
                // drains.
                _terminateQueue = new ManualResetEvent(false);
                _queueConsumer = new Thread(QueueProccessor);
                _queueConsumer.Start();
            }
        }

        public void Stop()
        {
            StopThread();
        }

        private void StopThread()
        {
            lock (_connectionSync)
            {
                // The event is set before the pulse, so a consumer woken from Monitor.Wait sees it
                // set and leaves its loop.
                _terminateQueue.Set();

                lock (_queueSync)
                {
                    Monitor.PulseAll(_queueSync);
                }

                // The join runs while _connectionSync is held, so CreateConnection and
                // DisposeConnection block until the consumer finishes its current drain.
                _queueConsumer.Join(); // 쓰레드가 끝날 때까지 기다린다.
                _queueConsumer = null;
                _terminateQueue = null;
            }
        }

        /// <summary>
        /// Runs on the consumer thread so that impersonation applies to that thread. A configured
        /// index of -1, or a lookup that does not yield OrdinaryCredentials, turns impersonation
        /// off.
        /// </summary>
        private void AccessNetworkCredentials()
        {
            OrdinaryCredentials newCredentials;
            if (_profileConfiguration.SmbCredentialsIdx == -1)
            {
                DisableImpersonation();
                return;
            }

            if (!((newCredentials = _credentialsStore.TryFindCredentials(_profileConfiguration.SmbCredentialsIdx) as OrdinaryCredentials) != null))
            {
                DisableImpersonation();
                return;
            }

            // Impersonation with the same credentials goes on; anything else logs on again.
            if (_impersonated && (_activeConnectionCredentials == null || _activeConnectionCredentials.Equals(newCredentials)))
                return;
            // Any earlier token is released before logging on, and the new credentials are
            // recorded even if the logon fails.
            DisableImpersonation();
            _activeConnectionCredentials = newCredentials;


            IntPtr pToken;
            // Logs on the stored user against the local machine domain "."; the token is returned
            // in pToken.
            this._impersonated = FileSystemUtilities.LogonUser(_activeConnectionCredentials.User, ".", _activeConnectionCredentials.Password, 8, 0, out pToken);

            // Failed to get credentials
            if (!_impersonated)
                return;

            // From here on, _impersonated reflects ImpersonateLoggedOnUser rather than the logon
            // result.
            _impersonated = FileSystemUtilities.ImpersonateLoggedOnUser(pToken);

            if (!_impersonated)
                DisableImpersonation();
            this._impersonationToken = pToken;
        }

        /// <summary>
        /// Reverts and closes only when a token is held; _impersonated is cleared in every case.
        /// </summary>
        private void DisableImpersonation()
        {
            if (_impersonationToken!=IntPtr.Zero)
            {
                FileSystemUtilities.RevertToSelf();
                FileSystemUtilities.CloseHandle(_impersonationToken);
                _impersonationToken = IntPtr.Zero;
            }
            this._impersonated = false;
        }

        /// <summary>
        /// The consumer loop impersonates once before the loop and again under the lock before each
        /// drain. It runs every queued task while holding _queueSync, then waits for a pulse. The
        /// outer finally drops impersonation when the thread exits.
        /// </summary>
        private void QueueProccessor()
        {
            WindowsNetworkQueueTask item = null;
            bool lockTaken = false;

            AccessNetworkCredentials();

            try
            {
                // Checked with a zero timeout, so the loop never blocks here.
                while (!_terminateQueue.WaitOne(0))
                {
                    lockTaken = false;
                    try
                    {
                        // lockTaken is reset on each pass, so the finally releases only a lock
                        // that this pass acquired.
                        System.Threading.Monitor.Enter(this._queueSync, ref lockTaken);
                        this.AccessNetworkCredentials();

                        while (_queue.Count != 0)
                        {
                            item = _queue.Dequeue();
                            // Run stores task exceptions in the task's Error. Because the lock
                            // stays held while tasks run, EnqueueTask callers block until the
                            // drain ends.
                            item.Run();
                        }
                        // Termination is checked again before waiting, so a stop signalled during
                        // the drain does not leave the thread waiting.
                        if (_terminateQueue.WaitOne(0))
                            break;
                        System.Threading.Monitor.Wait(this._queueSync); // Wait until a task is added to the queue
                    }
                    finally
                    {
                        if (lockTaken)
                            System.Threading.Monitor.Exit(this._queueSync);
                    }
                }
            }
            finally
            {
                DisableImpersonation();
            }
        }
    }
}
