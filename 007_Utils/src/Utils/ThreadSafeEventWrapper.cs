/*
 * Holds the subscribers of one event and raises them from any thread. A handler whose target is a
 * MarshalByRefObject goes into a separate list, while every other handler is merged into one
 * multicast delegate that is swapped in by a compare-and-exchange loop. AddHandler, RemoveHandler
 * and the snapshot taken in Raise all use the same lock. Raise calls the multicast delegate first
 * and then each listed handler. A listed handler that fails with a socket or remoting error is
 * logged and dropped afterwards, so it is not called on later raises.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Net.Sockets;
using System.Runtime.Remoting;

namespace Utils
{
    /// <summary>
    /// Does .NET events thread sychronization and nothing more. Remoting (Cassini) edition.
    /// </summary>
    /// <typeparam name="TEventArgs">EventArgs derived argument type</typeparam>
    public class ThreadSafeEventWrapper<TEventArgs>
		where TEventArgs : EventArgs
	{
		/// <summary>
		/// Multicast of the local handlers; null while none are subscribed.
		/// </summary>
		EventHandler<TEventArgs> eventHandler = null;
		object mutex = new object();

        /// <summary>
        /// Non-exclusive <see cref="EventHandler"/> used when system event
        /// is run on current domain or object that derives from <see cref="MarshalByRefObject"/>.
        /// </summary>
        List<EventHandler<TEventArgs>> crossDomainLink = new List<EventHandler<TEventArgs>>();

		public ThreadSafeEventWrapper()
		{

		}

		/// <summary>
		/// Retries until no other writer replaced eventHandler between the read and
		/// CompareExchange, so a concurrent add is never lost.
		/// </summary>
		private void Combine(EventHandler<TEventArgs> c)
		{
			EventHandler<TEventArgs> prev_handler, new_handler, prev_handler_inner;

			prev_handler = eventHandler;

			do
			{
				prev_handler_inner = prev_handler;
				new_handler = (EventHandler<TEventArgs>)Delegate.Combine(prev_handler_inner, c);
				prev_handler = Interlocked.CompareExchange<EventHandler<TEventArgs>>(ref eventHandler, new_handler, prev_handler_inner);
			} while (prev_handler != prev_handler_inner);
		}

		/// <summary>
		/// Same retry loop as Combine; Delegate.Remove drops the last matching invocation of c.
		/// </summary>
		private void Remove(EventHandler<TEventArgs> c)
		{
			EventHandler<TEventArgs> prev_handler, new_handler, prev_handler_inner;

			prev_handler = eventHandler;

			do
			{
				prev_handler_inner = prev_handler;
				new_handler = (EventHandler<TEventArgs>)Delegate.Remove(prev_handler_inner, c);
				prev_handler = Interlocked.CompareExchange<EventHandler<TEventArgs>>(ref eventHandler, new_handler, prev_handler_inner);
			} while (prev_handler != prev_handler_inner);
		}

		/// <summary>
		/// Add event to synchronization queue.
		/// </summary>
		public void AddHandler(EventHandler<TEventArgs> handler)
		{
			lock (mutex)
			{
                // Remote-target handlers are kept apart so that a failing one can be dropped on
                // its own in Raise.
                if (handler.Target is MarshalByRefObject)
                    crossDomainLink.Add(handler);
                else
				    Combine(handler);
			}
		}

		/// <summary>
		/// Remove event handler from event queue.
		/// </summary>
		public void RemoveHandler(EventHandler<TEventArgs> handler)
		{
			lock (mutex)
			{
                if (handler.Target is MarshalByRefObject)
                    crossDomainLink.Remove(handler);
                else
				    Remove(handler);
			}
		}

		public void Raise(object sender, TEventArgs args)
		{
			EventHandler<TEventArgs> local_handler;
            List<EventHandler<TEventArgs>> local_crossDomainLink = new List<EventHandler<TEventArgs>>();
            List<EventHandler<TEventArgs>> crossDomainErrs = new List<EventHandler<TEventArgs>>();

			// Handlers run on copies taken under the lock, so other threads can add or remove
			// handlers while the handlers execute.
			lock (mutex)
			{
				local_handler = eventHandler;
                local_crossDomainLink.AddRange(crossDomainLink);
			}

			// An exception from a local handler propagates out of Raise, and the listed handlers
			// are then not called.
			if (local_handler != null)
				local_handler(sender, args);

            foreach (EventHandler<TEventArgs> handler in local_crossDomainLink)
            {
                try
                {
                    handler(sender, args);
                }
                catch (SocketException e)
                {
                    crossDomainErrs.Add(handler);
                    Logger.WriteException(e);
                }
                catch (RemotingException re)
                {
                    crossDomainErrs.Add(handler);
                    Logger.WriteException(re);
                }
            }

            // Failed handlers are removed after the loop and under the lock; List.Remove drops
            // only the first equal entry.
            lock (mutex)
            {
                foreach (EventHandler<TEventArgs> handler in crossDomainErrs)
                {
                    crossDomainLink.Remove(handler);
                }
            }
		}
    }
}
