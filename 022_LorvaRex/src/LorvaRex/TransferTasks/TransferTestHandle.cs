using System;
using System.Diagnostics;
using System.IO;

namespace LorvaRex.TransferTasks
{
    /// <summary>
    /// Timing notes of one transfer attempt for the task's test writer: values and lap times in
    /// milliseconds, one per line, and the total when stopped.
    /// </summary>
    public class TransferTestHandle
    {
        private readonly StreamWriter _writer;
        private readonly Stopwatch _total = Stopwatch.StartNew();
        private readonly Stopwatch _lap = Stopwatch.StartNew();

        public TransferTestHandle(StreamWriter writer)
        {
            _writer = writer ?? StreamWriter.Null;
        }

        public void WriteLong(long value)
        {
            _writer.WriteLine(value);
        }

        public void WriteLap()
        {
            _writer.WriteLine("lap {0}", _lap.ElapsedMilliseconds);
            _lap.Restart();
        }

        public void Stop()
        {
            _total.Stop();
            _writer.WriteLine("total {0}", _total.ElapsedMilliseconds);
            _writer.Flush();
        }
    }
}
