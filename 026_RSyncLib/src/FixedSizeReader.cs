using System;
using System.Threading;
using System.IO;
using RSyncLib.DataPackages;
using RSyncLib.Exceptions;

namespace RSyncLib
{
    // Wraps a stream, providing methods to read a specific number of bytes.
    public class FixedSizeReader
    {
        // The underlying stream.
        Stream _baseStream;

        // The number of bytes read by the current BeginRead operation.
        int _bytesRead;

        // The number of bytes left to read on a BeginRead operation.
        int _bytesLeftToRead;

        // The position in the buffer to start the read.
        int _currentOffset;

        // Reset event for thread synchronization.
        ManualResetEvent _resetEvent = new ManualResetEvent(true);

        // The original provided buffer to BeginRead.
        byte[] _readBuffer;

        // Flag to signify we have already completed the result.  Used to help
        // ensure we don't Complete the result multiple times.
        bool _resultDone;

        // The object used to return the result of the last BeginRead.
        LazyAsyncResult _currentResult = null;

        // True when no Begin/EndRead method is in progress.  EndRead sets this to true.
        bool _atomicFlag = true;

        // Creates a new wrapper around a stream.
        public FixedSizeReader(Stream baseStream)
        {
            if (baseStream == null) throw new ArgumentNullException(nameof(baseStream));
            _baseStream = baseStream;
            if (!_baseStream.CanRead)
            {
                throw new IOException();
            }
        }

        /// <summary>
        /// Starts a read that completes only once exactly count bytes are in the buffer, or once an
        /// error occurs. Only one read may be active at a time.
        /// </summary>
        public IAsyncResult BeginRead(byte[] buffer, int offset, int count, AsyncCallback asyncCallback, Object state)
        {

            if (_baseStream == null)
            {
                throw new ObjectDisposedException(nameof(FixedSizeReader));
            }

            // This waits up to 10 seconds for the previous read's EndRead to run, then throws
            // InvalidOperationException.
            bool loopForEnd = false;
            lock (this)
            {
                _resultDone = false;

                // See if the last atomic operation is still active.
                loopForEnd = !_atomicFlag;
            }

            // Wait for the previous operation to end before starting a new one.
            if (loopForEnd)
            {
                if (!_resetEvent.WaitOne(10000))
                {
                    throw new InvalidOperationException();
                }
            }

            // These fields are shared by every callback of this read, so they are all set before
            // the first base read begins.
            _atomicFlag = false;
            _resetEvent.Reset();

            _currentResult = new LazyAsyncResult(asyncCallback, state);

            _currentOffset = offset;
            _bytesLeftToRead = count;
            _bytesRead = 0;
            _readBuffer = buffer;

            // The reader is passed as state so the static callback can find its fields.
            _baseStream.BeginRead(buffer, offset, count, IterativeCallback, this);
            return _currentResult;
        }

        // A worker function to do the BeginRead at the base level.  It loops
        // with Reads until all the bytes have been read.
        static void IterativeCallback(IAsyncResult ar)
        {
            bool done = true;
            FixedSizeReader reader = (FixedSizeReader)ar.AsyncState;
            try
            {
                int num = reader._baseStream.EndRead(ar);

                reader._bytesLeftToRead -= num;
                reader._currentOffset += num;
                reader._bytesRead += num;

                // A negative remainder means the stream reported more bytes than were requested.
                if (reader._bytesLeftToRead < 0)
                {
                    reader._currentResult.Exception = new IOException();
                    return;
                }
                else if (reader._bytesLeftToRead == 0)
                {
                    return;
                }
                else if (num == 0)
                {
                    reader._currentResult.Exception = new IOException();
                    reader._baseStream = null;
                    return;
                }

                reader._baseStream.BeginRead(reader._readBuffer, reader._currentOffset, reader._bytesLeftToRead, FixedSizeReader.IterativeCallback, reader);
                // Another read is pending, so completion must wait for its callback.
                done = false;
            }
            catch (Exception e)
            {
                reader._currentResult.Exception = e;
                done = true;
            }
            finally
            {
                // The lock and _resultDone make sure the result is completed only once, even if an
                // exception follows the completion path.
                lock (reader)
                {
                    if (done && !reader._resultDone)
                    {
                        // Mark that we have completed the result, and then set
                        // the event to signal waiting threads to continue.
                        reader._currentResult.Complete();
                        reader._resultDone = true;
                    }
                }
            }
        }

        // A simple function that waits for the result.
        public int EndRead(IAsyncResult result)
        {
            if (result != _currentResult) throw new InvalidOperationException();

            // This releases any BeginRead that is waiting on the previous operation.
            _atomicFlag = true;
            _resetEvent.Set();

            if (!(_currentResult.IsCompleted))
                _currentResult.AsyncWaitHandle.WaitOne();

            if (_currentResult.Exception != null)
                throw _currentResult.Exception;

            return _bytesRead;
        }
    }
    // A simple async result whose callback is invoked on the thread pool
    // once the operation is completed.
    class LazyAsyncResult : IAsyncResult
    {
        object _asyncObject;
        AsyncCallback _asyncCallback;
        ManualResetEvent _manualResetEvent;
        bool _isCompleted;
        Exception _exception;

        // Creates a new result.  Note the "completed" flag is initially false.
        internal LazyAsyncResult(AsyncCallback callback, object state)
        {
            _asyncObject = state;
            _asyncCallback = callback;
            _manualResetEvent = new ManualResetEvent(false);
        }

        // Method to return the state object on an IAsyncResult interface.
        public object AsyncState { get { return _asyncObject; } }

        // Method to return the completion event.
        public WaitHandle AsyncWaitHandle { get { return _manualResetEvent; } }

        // The result never completes synchronously.
        public bool CompletedSynchronously { get { return false; } }

        // Returns true if this object has completed.
        public bool IsCompleted { get { return _isCompleted; } }

        private void SetIsCompleted(bool value)
        {
            _isCompleted = value;
        }

        // Marks the result as completed and queues the callback.
        public void Complete()
        {
            WaitCallback callback = null;
            SetIsCompleted(true);
            _manualResetEvent.Set();
            if (_asyncCallback != null)
            {
                if (callback == null)
                {
                    callback = new WaitCallback(this._proceed);
                }
                ThreadPool.QueueUserWorkItem(callback);
            }
        }

        public Exception Exception { get { return _exception; } internal set { _exception = value; } }

        // Invokes the user callback.
        void _proceed(object dummyObject)
        {
            _asyncCallback.Invoke(this);
        }
    }
}
