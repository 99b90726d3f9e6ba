/*
 * Runs a delegate on a new background thread, with an optional setup action run first under a
 * lock. When multiple calls are disallowed, later calls return without starting anything once
 * IsStarted is set.
 */
using System.Threading;
using System;

namespace Utils
{
    public class LongTaskRunner
    {
        public LongTaskRunner(bool allowMultipleCalls)
        {
            this.allowMultipleCalls = allowMultipleCalls;
        }

        public void Run(Action preThreadStartAction, Action threadActionAction)
        {
            ThreadStart threadStartProc = null;
            lock (syncObj)
            {
                if (!allowMultipleCalls && IsStarted)
                    return;

                if (threadStartProc == null)
                    threadStartProc = () => {
                        threadActionAction();
                    };

                var longThread = new Thread(threadStartProc);
                // A background thread does not keep the process alive after foreground threads
                // end.
                longThread.IsBackground = true;
                IsStarted = true;
                if (preThreadStartAction != null)
                    preThreadStartAction();

                // Because the thread starts last, the setup action always finishes before the
                // thread body begins.
                longThread.Start();
            }
        }

        bool allowMultipleCalls;
        bool IsStarted;
        object syncObj = new object();
    }
}
