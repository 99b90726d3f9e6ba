/*
 * Represents an asynchronous connect operation as an IAsyncResult; because it derives from
 * MarshalByRefObject, it can be used across remoting boundaries. The constructor creates an
 * unsignaled ManualResetEvent and hands it back through an out parameter. The code that does the
 * work keeps that event and sets it, while callers wait on AsyncWaitHandle. The worker also fills
 * ServiceFacade or ExceptionThrown and calls SetAsCompleted, which is what IsCompleted reports.
 */
using System;
using System.Threading;

namespace ElriDor
{
    class ConnectToIBardAsyncResult : MarshalByRefObject, IAsyncResult
    {    
        private readonly object _state;
        private readonly WaitHandle _waitHandle;
        private bool _isCompleted;

        public ConnectToIBardAsyncResult(out ManualResetEvent waitHandle, object state)
        {
            _state = state;
            waitHandle = new ManualResetEvent(false);
            _waitHandle = waitHandle;
        }

        public ServiceFacade ServiceFacade { get; set; }
        internal Exception ExceptionThrown { get; set; }

        #region IAsyncResult Members

        public object AsyncState
        {
            get { return _state; }
        }

        public WaitHandle AsyncWaitHandle
        {
            get { return _waitHandle; }
        }

        public bool CompletedSynchronously
        {
            get { throw new NotImplementedException(); }
        }

        public bool IsCompleted
        {
            get { return _isCompleted; }
        }

        #endregion

        internal void SetAsCompleted()
        {
            _isCompleted = true;
        }
    }
}
