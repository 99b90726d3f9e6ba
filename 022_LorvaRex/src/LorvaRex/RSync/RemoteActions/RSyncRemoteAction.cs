using System;
using JalraNia.RemoteCommunication.Actions;
using JalraNia.RemoteCommunication.RSync;
using RSyncLib;
using Utils;

namespace LorvaRex.RSync.RemoteActions
{
    /// <summary>
    /// Base of every request to the RSync server: the session hands its package stream to
    /// ProceedRequestInternal, which sends the request packages and reads the answer. Progress runs
    /// from 0 to 100 and is 100 once the request has ended without an exception.
    /// </summary>
    public abstract class RSyncRemoteAction : IRemoteAction
    {
        private readonly ThreadSafeEventWrapper<ProgressChangedEventArgs> _progressChanged = new ThreadSafeEventWrapper<ProgressChangedEventArgs>();
        private float _progress;

        protected readonly ILoggedUserContext UserContext;

        protected RSyncRemoteAction()
        {
        }

        protected RSyncRemoteAction(ILoggedUserContext userContext)
        {
            UserContext = userContext;
        }

        protected abstract void ProceedRequestInternal(PackageOrientedStream packageOrientedStream);

        public float Progress
        {
            get { return _progress; }
        }

        public virtual float Bitrate
        {
            get { return 0; }
        }

        public virtual void PrepareAction()
        {
        }

        public void ExecuteAction(INetworkSession session)
        {
            if (session == null)
                throw new ArgumentNullException("session");
            SetProgress(0);
            ProceedRequestInternal(session.BaseStream);
            SetProgress(100);
        }

        protected void SetProgress(float progress)
        {
            _progress = progress;
            _progressChanged.Raise(this, new ProgressChangedEventArgs(this));
        }

        public event EventHandler<ProgressChangedEventArgs> ProgressChanged
        {
            add { _progressChanged.AddHandler(value); }
            remove { _progressChanged.RemoveHandler(value); }
        }

        public virtual void Dispose()
        {
        }
    }
}
