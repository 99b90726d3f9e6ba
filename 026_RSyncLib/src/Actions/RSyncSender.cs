/*
 * Starts and finishes a send. BeginSend runs a SenderAsyncWorker, passing the Compress setting as
 * its CompressPackages flag. EndSend blocks until the worker completes, rethrows any recorded
 * error and otherwise returns the worker's Md5 bytes.
 */
using System;
using System.IO;

namespace RSyncLib.Actions
{
    public class RSyncSender
    {
        public IAsyncResult BeginSend(Stream stream, PackageOrientedStream communicationStream, AsyncCallback callback, object state)
        {
            SenderAsyncWorker worker = new SenderAsyncWorker(stream, communicationStream, callback, state);

            worker.CompressPackages = Compress;

            worker.Run();

            return worker;
        }

        bool m_coompress;

        public bool Compress { get { return m_coompress; } set { m_coompress = value; } }

        public byte[] EndSend(IAsyncResult result)
        {
            SenderAsyncWorker localWorker = result as SenderAsyncWorker;

            if (localWorker == null)
                throw new ArgumentException("Argument is not an RSyncSender");

            if (!result.IsCompleted)
                result.AsyncWaitHandle.WaitOne();

            if (localWorker.Error != null)
                throw localWorker.Error;

            return localWorker.Md5;
        }
    }
}
