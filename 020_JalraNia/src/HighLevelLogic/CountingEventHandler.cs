/*
 * Wraps one event of type T and counts its subscribers, raising FirstObserverAdded when the count
 * goes from zero to one and LastObserverRemoved when it returns to zero. The HandledEvent add and
 * remove accessors hold observersCountLocker while they change both the delegate and the count, so
 * the two always change together. OnEventHappened takes the same lock, so raising the event never
 * interleaves with a subscription change. The two notification events keep their own handler lists
 * with a compare-and-swap loop instead of the lock. Their handlers run inside the lock, so other
 * threads wait to subscribe to HandledEvent until those handlers finish.
 */
namespace JalraNia.HighLevelLogic
{
    using System;
    using System.Threading;

    public class CountingEventHandler<T> where T : EventArgs
    {
        private EventHandler<T> handledEvent;
        /// <summary>
        /// Number of HandledEvent subscriptions; it is read and changed only while
        /// observersCountLocker is held.
        /// </summary>
        private int observersCount = 0;
        private readonly object observersCountLocker = new object();

        private EventHandler<EventArgs> firstObserverAdded;

        private EventHandler<EventArgs> lastObserverRemoved;

        /// <summary>
        /// Adds e without a lock: it builds the combined delegate from a snapshot and stores it
        /// only if the field still holds that snapshot, and retries with the newer value otherwise.
        /// Delegates are immutable, so losing a race only repeats the combine.
        /// </summary>
        private void OnHandledEventAdd(EventHandler<T> e)
        {
            var temp = this.handledEvent;
            EventHandler<T> t2;
            do
            {
                t2 = temp;
                var t3 = (EventHandler<T>)Delegate.Combine(t2, e);
                temp = Interlocked.CompareExchange(ref handledEvent, t3, t2);
            }
            while (temp != t2);
        }

        /// <summary>
        /// Uses the same retry loop as OnHandledEventAdd, but with Delegate.Remove, which drops the
        /// last matching occurrence of e from the invocation list.
        /// </summary>
        private void OnHandledEventRemove(EventHandler<T> e)
        {
            var temp = this.handledEvent;
            EventHandler<T> t2;
            do
            {
                t2 = temp;
                var t3 = (EventHandler<T>)Delegate.Remove(t2, e);
                temp = Interlocked.CompareExchange(ref handledEvent, t3, t2);
            }
            while (temp != t2);
        }

        /// <summary>
        /// Handlers are called once each time the observer count rises from zero to one; add and
        /// remove use the compare-and-swap loop.
        /// </summary>
        public event EventHandler<EventArgs> FirstObserverAdded
        {
            add
            {
                var temp = this.firstObserverAdded;
                EventHandler<EventArgs> t2;
                var t3 = default(EventHandler<EventArgs>);
                do
                {
                    t2 = temp;
                    t3 = (EventHandler<EventArgs>)Delegate.Combine(t2, value);
                    temp = Interlocked.CompareExchange(ref this.firstObserverAdded, t3, t2);
                }
                while (temp != t2);
            }
            remove
            {
                var temp = this.firstObserverAdded;
                EventHandler<EventArgs> t2;
                var t3 = default(EventHandler<EventArgs>);
                do
                {
                    t2 = temp;
                    t3 = (EventHandler<EventArgs>)Delegate.Remove(t2, value);
                    temp = Interlocked.CompareExchange(ref this.firstObserverAdded, t3, t2);
                }
                while (temp != t2);
            }
        }

        private void OnFirstObserverAdded()
        {
            if (this.firstObserverAdded != null)
            {
                // Raised with null arguments, not EventArgs.Empty.
                this.firstObserverAdded(this, null);
            }
        }

        /// <summary>
        /// Handlers are called each time the observer count drops back to zero.
        /// </summary>
        public event EventHandler<EventArgs> LastObserverRemoved
        {
            add
            {
                var temp = this.lastObserverRemoved;
                EventHandler<EventArgs> t2;
                var t3 = default(EventHandler<EventArgs>);
                do
                {
                    t2 = temp;
                    t3 = (EventHandler<EventArgs>)Delegate.Combine(t2, value);
                    temp = Interlocked.CompareExchange(ref this.lastObserverRemoved, t3, t2);
                }
                while (temp != t2);
            }
            remove
            {
                var temp = this.lastObserverRemoved;
                EventHandler<EventArgs> t2;
                var t3 = default(EventHandler<EventArgs>);
                do
                {
                    t2 = temp;
                    t3 = (EventHandler<EventArgs>)Delegate.Remove(t2, value);
                    temp = Interlocked.CompareExchange(ref this.lastObserverRemoved, t3, t2);
                }
                while (temp != t2);
            }
        }

        private void OnLastObserverRemoved()
        {
            if (this.lastObserverRemoved != null)
            {
                this.lastObserverRemoved(this, null);
            }
        }

        public event EventHandler<T> HandledEvent
        {
            add
            {
                // Counting and firing under one lock means two threads adding at once cannot both
                // see a count of 1, so FirstObserverAdded fires once for each rise from zero.
                lock (observersCountLocker)
                {
                    this.OnHandledEventAdd(value);
                    ++this.observersCount;
                    if (this.observersCount == 1)
                    {
                        this.OnFirstObserverAdded();
                    }
                }
            }
            remove
            {
                lock (observersCountLocker)
                {
                    this.OnHandledEventRemove(value);
                    --this.observersCount;
                    if (this.observersCount == 0)
                    {
                        this.OnLastObserverRemoved();
                    }
                }
            }
        }

        /// <summary>
        /// Raises HandledEvent with e, which may be null, only while the count is above zero; with
        /// no counted subscriptions the call does nothing.
        /// </summary>
        public void OnEventHappened(T e = null)
        {
            lock (observersCountLocker)
            {
                if (this.observersCount > 0)
                {
                    this.handledEvent(this, e);
                }
            }
        }
    }
}
