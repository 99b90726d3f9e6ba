/*
 * Starts and finishes a receive. BeginReceive builds a ReceiveAsyncWorker, copies AllowCompression
 * into it and calls Run, so the worker's first phase runs on the caller's thread before the
 * IAsyncResult is returned. EndReceive blocks until that worker completes and rethrows any error
 * it recorded.
 */
using System;
using System.IO;

namespace RSyncLib.Actions
{
    public class RSyncReceiver
    {
        public IAsyncResult BeginReceive(Stream targetStream, Stream sourceStream, PackageOrientedStream communicationStream, AsyncCallback callback, object state)
        {
            ReceiveAsyncWorker worker = new ReceiveAsyncWorker(targetStream, sourceStream, communicationStream, callback, state);

            worker.AllowCompression = AllowCompression;

            worker.Run();

            return worker;
        }

        bool m_allowCompression;
        public bool AllowCompression { get { return m_allowCompression; } set { m_allowCompression = value; } }

        public void EndReceive(IAsyncResult result)
        {
            ReceiveAsyncWorker receiver = result as ReceiveAsyncWorker;

            if (receiver == null)
                throw new ArgumentException("Argument is not an RSyncSender");

            if (!result.IsCompleted)
                result.AsyncWaitHandle.WaitOne();

            if (receiver.Error != null)
                throw receiver.Error;
        }
    }
}
