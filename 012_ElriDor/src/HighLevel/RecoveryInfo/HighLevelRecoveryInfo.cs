using System;
using IBardCrashRecovery;
using JalraNia.CrashRecovery;
using Utils;

namespace IBardHighLevel.RecoveryInfo
{
    /// <summary>
    /// Base of the recovery infos the facades register before a multi-step operation and remove
    /// after it. Only the operation's data is stored; the services come from the factory (on
    /// registration and after loading), so an info left by an interrupted session completes the
    /// operation in the next one.
    /// </summary>
    [Serializable]
    public abstract class HighLevelRecoveryInfo : IBardCrashRecoveryInfo
    {
        [NonSerialized]
        private IBardRecoveryConfiguration _configuration;

        [NonSerialized]
        private ILoggedUserContext _loggedUserContext;

        protected IBardRecoveryConfiguration Configuration
        {
            get { return _configuration; }
        }

        protected ILoggedUserContext LoggedUserContext
        {
            get { return _loggedUserContext; }
        }

        public virtual void Initialize(IBardRecoveryConfiguration configuration, ILoggedUserContext loggedUserContext)
        {
            _configuration = configuration;
            _loggedUserContext = loggedUserContext;
        }

        public abstract BehaviourAfterRecovery Recover(ICrashRecoveryInfoHandle crashRecoveryHandle);

        public virtual void Dispose()
        {
        }
    }
}
