using System;
using System.Threading;
using Utils.Chronic;
using Xunit;

namespace Tests.Chronic
{
    public class ChronicTests
    {
        private sealed class CountingServant : ChronServant
        {
            public readonly ManualResetEventSlim Served = new ManualResetEventSlim();
            public int Count;
            public Exception Handled;
            public bool Fail;

            public CountingServant(DateTime first, TimeSpan period, ChronType type, ServantRestDelayStrategy strategy)
                : base(first, period, type, strategy, "test") { }

            public override void Serve()
            {
                Interlocked.Increment(ref Count);
                Served.Set();
                if (Fail)
                    throw new InvalidOperationException("serve failed");
            }

            protected override void HandleException(Exception e) { Handled = e; }
        }

        [Fact]
        public void ChronMaster_ServesADueServant_AndHoldsConnectedOnesWhileDisconnected()
        {
            var master = new ChronMaster();
            var due = new CountingServant(DateTime.UtcNow, TimeSpan.FromHours(1), ChronType.Daemon, ChronServant.ServantRestDelayStrategy.FixedDelay);
            var online = new CountingServant(DateTime.UtcNow, TimeSpan.FromHours(1), ChronType.SERVER, ChronServant.ServantRestDelayStrategy.FixedDelay);
            master.RespondToConnectionChanged(false);
            master.RegisterServant(due);
            master.RegisterServant(online);
            master.Start();
            try
            {
                Assert.True(due.Served.Wait(TimeSpan.FromSeconds(10)));
                Assert.False(online.Served.Wait(TimeSpan.FromMilliseconds(300)));

                master.RespondToConnectionChanged(true);
                Assert.True(online.Served.Wait(TimeSpan.FromSeconds(10)));
            }
            finally
            {
                master.Stop();
            }
            Assert.False(master.IsStarted);
            Assert.Equal(1, due.Count);
        }

        [Fact]
        public void ServeAndPlan_FixedDelayCountsFromTheEnd_PrecieseKeepsTheRateAndSkipsMissedServes()
        {
            DateTime planned = DateTime.UtcNow - TimeSpan.FromMinutes(150);
            var fixedDelay = new CountingServant(planned, TimeSpan.FromHours(1), ChronType.All, ChronServant.ServantRestDelayStrategy.FROM_COMPLETION_DATETIME);
            var precise = new CountingServant(planned, TimeSpan.FromHours(1), ChronType.All, ChronServant.ServantRestDelayStrategy.Period);

            DateTime before = DateTime.UtcNow;
            fixedDelay.ServeAndPlan();
            precise.ServeAndPlan();

            Assert.InRange(fixedDelay.NextServeUtc, before + TimeSpan.FromHours(1), DateTime.UtcNow + TimeSpan.FromHours(1));
            Assert.Equal(planned + TimeSpan.FromHours(3), precise.NextServeUtc);
        }

        [Fact]
        public void ServeAndPlan_HandsAFailureToHandleException_AndStillPlansTheNextServe()
        {
            DateTime planned = DateTime.UtcNow;
            var servant = new CountingServant(planned, TimeSpan.FromMinutes(5), ChronType.All, ChronServant.ServantRestDelayStrategy.Preciese) { Fail = true };

            servant.ServeAndPlan();

            Assert.IsType<InvalidOperationException>(servant.Handled);
            Assert.Equal(planned + TimeSpan.FromMinutes(5), servant.NextServeUtc);
        }
    }
}
