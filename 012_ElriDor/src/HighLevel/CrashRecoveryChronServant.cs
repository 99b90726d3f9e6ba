using System;
using JalraNia.CrashRecovery;
using Utils;
using Utils.Chronic;

namespace IBardHighLevel.AgentFacadeHelpers
{
    /// <summary>
    /// Runs the background cycle of crash recovery every few minutes while connected, and the
    /// cycles the service asks for at once (at start, after the connection comes back).
    /// </summary>
    public class CrashRecoveryChronServant : ChronServant
    {
        private static readonly TimeSpan Period = TimeSpan.FromMinutes(5);

        private readonly ICrashRecoveryManager _crashRecoveryManager;
        private readonly object _recoveryLock = new object();

        public CrashRecoveryChronServant(ICrashRecoveryManager crashRecoveryManager)
            : base(DateTime.UtcNow + Period, Period, ChronType.Connected, ServantRestDelayStrategy.FixedDelay, "CrashRecoveryChronServant")
        {
            _crashRecoveryManager = crashRecoveryManager;
        }

        public override void Serve()
        {
            DoImmediateWork(CrashRecoveryCycleType.BackgroundRecovery);
        }

        /// <summary>
        /// One cycle of the given type; a failure is logged and the next cycle tries again.
        /// </summary>
        public void DoImmediateWork(CrashRecoveryCycleType cycleType)
        {
            lock (_recoveryLock)
            {
                try
                {
                    _crashRecoveryManager.DoRecovery(cycleType);
                }
                catch (Exception e)
                {
                    Logger.WriteException(e);
                }
            }
        }
    }
}
