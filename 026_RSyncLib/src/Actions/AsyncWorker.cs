/*
 * Runs a protocol as a chain of phases and exposes its progress as an IAsyncResult. Run calls
 * ProcessProtocol, which copies NextPhase into CurrentPhase and passes control to the subclass's
 * ProcessProtocolInternal. A subclass continues by starting an asynchronous operation whose
 * callback is ProcessProtocol again. An exception thrown from a phase ends the run through
 * CompleteAction, which records the error, marks completion, signals the wait handle if one exists
 * and calls the user callback.
 */
namespace RSyncLib.Actions
{
    using System;
    using System.Diagnostics;
    using System.Threading;
    using RSyncLib.DataPackages;

    internal abstract class AsyncWorker : IAsyncResult
    {
        private readonly AsyncCallback m_async_callback;
        private readonly object m_sync_lock = new object();
        /// <summary>
        /// Created only when AsyncWaitHandle is first read; volatile so the unlocked null check
        /// there sees a handle published by another thread.
        /// </summary>
        private volatile ManualResetEvent m_async_wait_handle;
        private uint m_current_phase;
        private Exception m_error;
        private PackageOrientedStream m_communication_stream;
        private bool m_isCompleted;
        private object m_state;
        private uint m_next_phase;

        /// <summary>
        /// Called once per phase with the result of the operation that triggered it, or null on the
        /// first call from Run; it reads CurrentPhase to pick the step.
        /// </summary>
        protected abstract void ProcessProtocolInternal(IAsyncResult result);

        public AsyncWorker(PackageOrientedStream communicationStream, AsyncCallback callback, object state)
        {
            this.CommunicationStream = communicationStream;
            this.m_async_callback = callback;
            this.AsyncState = state;
        }

        public Exception Error
        {
            get
            {
                return this.m_error;
            }

            private set
            {
                this.m_error = value;
            }
        }

        protected virtual TraceSource Source
        {
            get
            {
                return null;
            }
        }

        protected PackageOrientedStream CommunicationStream
        {
            get
            {
                return this.m_communication_stream;
            }

            set
            {
                this.m_communication_stream = value;
            }
        }

        public bool IsCompleted
        {
            get
            {
                return this.m_isCompleted;
            }

            private set
            {
                this.m_isCompleted = value;
            }
        }

        public WaitHandle AsyncWaitHandle
        {
            get
            {
                if (this.m_async_wait_handle == null)
                {
                    // synchronize access to the wait handle
                    // quick-check above to handle 95% of all cases optimized
                    lock (this.m_sync_lock)
                    {
                        if (this.m_async_wait_handle == null)
                        {
                            // The initial state follows IsCompleted, so a handle first requested
                            // after CompleteAction is already signaled and WaitOne returns at
                            // once.
                            this.m_async_wait_handle = new ManualResetEvent(this.IsCompleted);
                        }
                    }
                }

                return this.m_async_wait_handle;
            }
        }

        public object AsyncState
        {
            get
            {
                return this.m_state;
            }

            private set
            {
                this.m_state = value;
            }
        }

        public bool CompletedSynchronously
        {
            get
            {
                // Reports false even though the first phase runs on the caller's thread inside
                // Run.
                return false;
            }
        }

        public void Run()
        {
            this.ProcessProtocol(null);
        }

        protected void ProcessProtocol(IAsyncResult result)
        {
            // Because NextPhase is copied on every call, a phase that leaves it unchanged runs
            // again on the next callback.
            this.CurrentPhase = this.NextPhase;

            try
            {
                this.ProcessProtocolInternal(result);
            }
            catch (Exception error)
            {
                // The exception is stored rather than propagated to the caller of Run or to the
                // I/O callback; the End methods rethrow it.
                this.CompleteAction(error);
            }
        }

        public virtual string PhaseToString(uint phase)
        {
            return phase.ToString();
        }

        protected void CompleteAction(Exception error)
        {
            this.Error = error;

            // synchronize access to the wait handle
            lock (this.m_sync_lock)
            {
                this.IsCompleted = true;
                if (this.m_async_wait_handle != null)
                {
                    this.m_async_wait_handle.Set();
                }
            }

            if (this.Source != null)
                this.Source.TraceInformation(this.Error == null ? "Finished gracefully" : this.Error.ToString());

            // Runs after completion is marked, so the callback can call an End method without
            // blocking.
            if (this.m_async_callback != null)
                this.m_async_callback(this);
        }

        protected uint CurrentPhase
        {
            get
            {
                return this.m_current_phase;
            }

            private set
            {
                lock (this)
                {
                    if (this.Source != null)
                        this.Source.TraceInformation("Finished phase \"{0}\". Moving into \"{1}\"", this.PhaseToString(this.m_current_phase), this.PhaseToString(value));
                    this.m_current_phase = value;
                }
            }
        }

        protected uint NextPhase
        {
            get
            {
                return this.m_next_phase;
            }

            set
            {
                this.m_next_phase = value;
            }
        }
    }
}
