using System;

namespace Utils.Chronic
{
    /// <summary>
    /// A job that a ChronMaster serves repeatedly: first at the given time, then every period,
    /// while the connection state suits its ChronType.
    /// </summary>
    public abstract class ChronServant
    {
        /// <summary>
        /// How the next serve is planned after one ends.
        /// </summary>
        public enum ServantRestDelayStrategy
        {
            /// <summary>The plan keeps the rate: previous planned time plus the period (missed serves are skipped).</summary>
            Preciese,
            /// <summary>The period is counted from the end of the serve.</summary>
            FixedDelay,
            Period = Preciese,
            FROM_COMPLETION_DATETIME = FixedDelay,
        }

        private readonly TimeSpan _period;
        private readonly ChronType _type;
        private readonly ServantRestDelayStrategy _strategy;
        private readonly string _name;

        protected ChronServant(DateTime firstServeUtc, TimeSpan period, ChronType type, ServantRestDelayStrategy strategy, string name)
        {
            NextServeUtc = firstServeUtc;
            _period = period;
            _type = type;
            _strategy = strategy;
            _name = name;
        }

        public abstract void Serve();

        /// <summary>
        /// Receives what Serve throws; the servant stays registered.
        /// </summary>
        protected virtual void HandleException(Exception e)
        {
            Logger.WriteException(e);
        }

        internal DateTime NextServeUtc { get; private set; }

        internal ChronType Type
        {
            get { return _type; }
        }

        internal string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// Serves once, hands an exception to HandleException and plans the next serve.
        /// </summary>
        internal void ServeAndPlan()
        {
            DateTime planned = NextServeUtc;
            try
            {
                Serve();
            }
            catch (Exception e)
            {
                try
                {
                    HandleException(e);
                }
                catch (Exception handlerError)
                {
                    Logger.WriteException(handlerError);
                }
            }

            DateTime now = DateTime.UtcNow;
            if (_strategy == ServantRestDelayStrategy.FixedDelay || _period <= TimeSpan.Zero)
            {
                NextServeUtc = now + _period;
            }
            else
            {
                DateTime next = planned + _period;
                if (next <= now)
                    next += TimeSpan.FromTicks(((now - next).Ticks / _period.Ticks + 1) * _period.Ticks);
                NextServeUtc = next;
            }
        }
    }
}
