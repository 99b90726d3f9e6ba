namespace IBardCrashRecovery
{
    using System;
    using JalraNia.CrashRecovery;
    using Utils;

    /// <summary>
    /// A recovery info of the service's high-level layer: after it is loaded from the crash
    /// recovery database (or registered), its factory hands it the services it needs to recover.
    /// </summary>
    public interface IBardCrashRecoveryInfo : ICrashRecoveryInfo
    {
        void Initialize(IBardRecoveryConfiguration configuration, ILoggedUserContext loggedUserContext);
    }

    /// <summary>
    /// Base of the service's recovery factories: a factory handles exactly its SupportedType and
    /// initializes each info of that type with the recovery configuration and the user context.
    /// </summary>
    public abstract class IBardCrashRecoveryFactory : ICrashRecoveryFactory
    {
        protected IBardCrashRecoveryFactory()
        {
        }

        protected IBardCrashRecoveryFactory(IBardRecoveryConfiguration configuration, ILoggedUserContext loggedUserContext)
        {
            Configuration = configuration;
            LoggedUserContext = loggedUserContext;
        }

        protected IBardRecoveryConfiguration Configuration { get; private set; }

        protected ILoggedUserContext LoggedUserContext { get; private set; }

        protected abstract Type SupportedType { get; }

        public virtual bool CanHandleType(Type t)
        {
            return t == SupportedType;
        }

        public virtual void Initialize(ICrashRecoveryInfo crashRecoveryInfo)
        {
            if (crashRecoveryInfo == null || !CanHandleType(crashRecoveryInfo.GetType()))
            {
                throw new InvalidOperationException("Recovery info of an unsupported type");
            }
            var info = crashRecoveryInfo as IBardCrashRecoveryInfo;
            if (info != null)
            {
                info.Initialize(Configuration, LoggedUserContext);
            }
        }
    }
}
