/*
 * A generic factory whose only behaviour of its own is reporting typeof(T) as SupportedType; the
 * configuration and logged user context go straight to the IBardCrashRecoveryFactory base
 * constructor.
 */
namespace IBardCrashRecovery
{
    using System;

    public class GenericCrashRecoveryFactory<T> : IBardCrashRecoveryFactory
    {
        public GenericCrashRecoveryFactory(IBardRecoveryConfiguration configuration, Utils.ILoggedUserContext loggedUserContext)
            : base(configuration, loggedUserContext)
        {
        }

        #region Overrides of IBardCrashRecoveryFactory

        protected override Type SupportedType
        {
            get
            {
                return typeof(T);
            }
        }
        #endregion
    }
}
