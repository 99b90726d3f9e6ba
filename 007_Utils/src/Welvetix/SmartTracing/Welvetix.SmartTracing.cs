/*
 * Turns System.Diagnostics trace calls into LogEntry records written to a rotating file stream and
 * decodes such files back into text. Each trace override stamps the message with a time, the
 * correlation manager's activity id, the thread id, and the process and machine names captured at
 * construction, then writes it straight to the listener's stream. DecodeFile is static and needs
 * no listener instance.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Xml.Serialization;

namespace Welvetix.SmartTracing
{
    public class SmartTraceListener : TraceListener
    {
        /// <summary>
        /// One rotating stream per listener; every write, Flush and Close goes to it.
        /// </summary>
        private readonly Stream _stream;
        private readonly string _processName;
        private readonly string _machineName;

        /// <summary>
        /// Static, so the first listener constructed assigns it and every later listener reuses it;
        /// each call opens a new CompressedStream for the file name it is given.
        /// </summary>
        private static StreamObtainer _streamObtainer = null;

        public SmartTraceListener(string filePath)
        {
            // Read once here and stamped on every entry this listener writes.
            _processName = Process.GetCurrentProcess().ProcessName;
            _machineName = Process.GetCurrentProcess().MachineName;

            if (_streamObtainer == null)
            {
                _streamObtainer = fileName =>
                {
                    return new CompressedStream(fileName, 1048576);
                };
            }

            // The path is split into directory, bare name and extension without its dot, e.g.
            // logs/app.trace gives logs, app and trace; a path with no extension makes
            // Substring(1) throw.
            _stream = new RotatingStream(
                _streamObtainer, 5, TimeSpan.FromDays(7.0),
                Path.GetDirectoryName(filePath), Path.GetFileNameWithoutExtension(filePath), Path.GetExtension(filePath).Substring(1)
                );
        }

        #region Trace Members

        /// <summary>
        /// Write and WriteLine produce identical entries: type Information, empty source, no
        /// related activity, and no line break is added.
        /// </summary>
        public override void Write(string message)
        {
            DateTime now = DateTime.Now;
            Guid activity = Trace.CorrelationManager.ActivityId;
            Guid relatedActivity = Guid.Empty;
            LogEntry encodedTraceData = new LogEntry(now, activity, relatedActivity, _processName, Thread.CurrentThread.ManagedThreadId, _machineName, message, (int)TraceEventType.Information, string.Empty);
            encodedTraceData.WriteTo(_stream);
        }

        public override void WriteLine(string message)
        {
            DateTime now = DateTime.Now;
            Guid activity = Trace.CorrelationManager.ActivityId;
            Guid relatedActivity = Guid.Empty;
            LogEntry encodedTraceData = new LogEntry(now, activity, relatedActivity, _processName, Thread.CurrentThread.ManagedThreadId, _machineName, message, (int)TraceEventType.Information, string.Empty);
            encodedTraceData.WriteTo(_stream);
        }

        public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string message)
        {
            // The timestamp comes from eventCache, so a null eventCache throws before anything is
            // written.
            DateTime now = eventCache.DateTime;
            Guid activity = System.Diagnostics.Trace.CorrelationManager.ActivityId;
            Guid relatedActivity = Guid.Empty;
            LogEntry encodedTraceData = new LogEntry(now, activity, relatedActivity, _processName, Thread.CurrentThread.ManagedThreadId, _machineName, message, (int)eventType, source);
            encodedTraceData.WriteTo(_stream);
        }

        public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string format, params object[] args)
        {
            DateTime now = eventCache.DateTime;
            Guid activity = System.Diagnostics.Trace.CorrelationManager.ActivityId;
            Guid relatedActivity = Guid.Empty;
            // Formatting happens here, so a format string whose placeholders do not match args
            // throws FormatException.
            LogEntry encodedTraceData = new LogEntry(now, activity, relatedActivity, _processName, Thread.CurrentThread.ManagedThreadId, _machineName, String.Format(format, args), (int)eventType, source);
            encodedTraceData.WriteTo(_stream);
        }

        public override void TraceTransfer(TraceEventCache eventCache, string source, int id, string message, Guid relatedActivityId)
        {
            DateTime now = eventCache.DateTime;
            Guid activity = System.Diagnostics.Trace.CorrelationManager.ActivityId;
            // Only transfer entries carry a related activity; all others write Guid.Empty.
            Guid relatedActivity = relatedActivityId;
            LogEntry encodedTraceData = new LogEntry(now, activity, relatedActivity, _processName, Thread.CurrentThread.ManagedThreadId, _machineName, message, (int)TraceEventType.Transfer, source);
            encodedTraceData.WriteTo(_stream);
        }

        public override void Flush()
        {
            _stream.Flush();
        }

        public override void Close()
        {
            // Flushes first so buffered entries reach the stream before it closes.
            _stream.Flush();
            _stream.Close();
        }
        #endregion

        #region Decorder tool

        public static void DecodeFile(string inFile, string outFile)
        {
            using (BinaryReader binaryReader = new BinaryReader(File.OpenRead(inFile)))
            {
                using (StreamWriter outputFile = new StreamWriter(outFile))
                {
                    // No count or length is read; the loop runs until building or writing an entry
                    // throws, which the catch treats as the end of input.
                    while (true)
                    {
                        try
                        {
                            LogEntry encodedTraceData = new LogEntry(binaryReader);
                            outputFile.Write(StringTable.Decrypt(1043840983));
                            outputFile.Write(StringTable.Decrypt(1043840774));
                            outputFile.Write(StringTable.Decrypt(1043840882));
                            outputFile.Write(StringTable.Decrypt(1043840663));

                            outputFile.Write(StringTable.Decrypt(1043840642), Enum.ToObject(typeof(TraceEventType), encodedTraceData.GetThreadId()).ToString());

                            outputFile.Write(StringTable.Decrypt(1043840684));

                            outputFile.Write(StringTable.Decrypt(1043840709), encodedTraceData.GetTimestamp().ToString());

                            outputFile.Write(StringTable.Decrypt(1043840751), encodedTraceData.GetMessage());

                            outputFile.Write(StringTable.Decrypt(1043840516), encodedTraceData.GetSessionId().ToString());

                            // Supplies three format arguments: the process name, the constant 0
                            // and the process id.
                            outputFile.Write(StringTable.Decrypt(1043840558), encodedTraceData.GetProcessName(), 0, encodedTraceData.GetProcessId());

                            outputFile.Write(StringTable.Decrypt(1043840618));

                            outputFile.Write(StringTable.Decrypt(1043837337), encodedTraceData.GetHost());

                            outputFile.Write(StringTable.Decrypt(1043837370));

                            outputFile.Write(StringTable.Decrypt(1043837354), encodedTraceData.GetAppVersion());

                            outputFile.Write(StringTable.Decrypt(1043837437));

                            // Flushing per entry keeps every fully decoded entry in outFile even
                            // if a later read fails.
                            outputFile.Flush();
                        }
                        catch (Exception e)
                        {
                            // Any exception ends decoding; the output is flushed and closed, then
                            // the using blocks dispose both files.
                            outputFile.Flush();
                            outputFile.Close();
                            break;
                        }
                    }
                }
            }
        }

        #endregion
    }
}
