using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Utils;

/// <summary>
/// Log file writer that rolls the file over when the size limit is reached.
/// </summary>
internal sealed class RollingLogWriter
{
    // The current writer.
    private StreamWriter _writer;

    // The variables used for directory and logfile name creation.
    private readonly string _directory;
    private readonly string _filename;
    private readonly string _extension;

    // The size limit (in bytes) of the logfile.
    private readonly long _sizeLimit;

    // The session lifetime.
    private readonly TimeSpan _sessionLifetime;

    private readonly ILoggedUserContext _info;

    // The number of bytes written.
    private long _bytesWritten;

    // The full path of the file currently written.
    private string _currentPath;

    private readonly object _lock = new object();

    private readonly Dictionary<string, SmartTraceSource> _traceSources = new Dictionary<string, SmartTraceSource>();

    /// <summary>
    /// c-tor
    /// </summary>
    /// <param name="info">Data context info</param>
    /// <param name="directory">Directory to store the log file.</param>
    /// <param name="filename"></param>
    /// <param name="sizeLimit">Maximum size in MB of logfile. It will be archived upon this limit.</param>
    /// <param name="sessionLifetime">Maximum age of old log files. Older files are deleted.</param>
    public RollingLogWriter(ILoggedUserContext info, string directory, string filename, long sizeLimit, TimeSpan sessionLifetime)
    {
        _directory = directory;
        _filename = Path.GetFileNameWithoutExtension(filename);
        _extension = Path.GetExtension(filename);
        // The limit arrives in megabytes and is stored in bytes, so 5 becomes 5 * 1024 * 1024 =
        // 5,242,880. long.MaxValue means no limit and is kept as is, because multiplying it would
        // overflow.
        _sizeLimit = sizeLimit == long.MaxValue ? long.MaxValue : sizeLimit * 1024L * 1024L;
        _sessionLifetime = sessionLifetime;
        _info = info;
        // The writer is opened here, so the write methods can assume _writer is set once
        // construction succeeds.
        CreateWriter();
    }

    public string GetCurrentPath()
    {
        lock (_lock)
        {
            return _currentPath;
        }
    }

    private void QueueCleanup()
    {
        ThreadPool.QueueUserWorkItem(RemoveOldLogfiles);
    }

    /// <summary>
    /// Opens the log file, archiving it first when it exceeds the size limit.
    /// </summary>
    private bool CreateWriter()
    {
        lock (_lock)
        {
            // Every open or rollover also schedules old-file cleanup on the thread pool. That
            // cleanup runs outside this lock.
            QueueCleanup();

            // Close current session.
            if (_writer != null)
            {
                _writer.Flush();
                _writer.Close();
                _writer = null;
            }

            string logfile = Path.Combine(_directory, _filename + _extension);
            if (File.Exists(logfile))
            {
                bool tooLarge = false;
                try
                {
                    tooLarge = new FileInfo(logfile).Length > _sizeLimit;
                }
                catch
                {
                }

                // The archive takes a timestamped name, and the method then runs again to open a
                // fresh file under the base name. The lock is re-entrant, so the recursive call
                // does not block on itself.
                if (tooLarge)
                {
                    string archiveName = string.Format("{0}.{1}{2}", _filename, DateTime.Now.ToString(DataFormattingUtil.InvariantFilenameFormat), _extension);
                    for (int i = 0; i < 20; i++)
                    {
                        try
                        {
                            File.Move(logfile, Path.Combine(_directory, archiveName));
                            return CreateWriter();
                        }
                        catch
                        {
                            // If the move fails, for example because the name is taken, the next
                            // try shifts the timestamp forward by i minutes. This gives up to 20
                            // distinct names before giving up.
                            archiveName = string.Format("{0}.{1}{2}", _filename, (DateTime.Now + TimeSpan.FromMinutes(i)).ToString(DataFormattingUtil.InvariantFilenameFormat), _extension);
                        }
                    }
                    // When every archive attempt fails, no writer is left open and false is
                    // returned.
                    _writer = null;
                    return false;
                }

                // The first try appends to the base file. If it cannot be opened, later tries use
                // name.0.ext, name.1.ext and so on.
                string name = string.Format("{0}{1}", _filename, _extension);
                for (int i = 0; i < 20; i++)
                {
                    try
                    {
                        string path = Path.Combine(_directory, name);
                        _writer = new StreamWriter(new FileStream(Path.Combine(_directory, name), FileMode.Append, FileAccess.Write, FileShare.Read));
                        // The counter starts from the existing file length, so appending to a
                        // partly filled file still rolls over at the limit.
                        _bytesWritten = new FileInfo(path).Length;
                        _currentPath = path;
                        return true;
                    }
                    catch (Exception)
                    {
                        name = string.Format("{0}.{1}{2}", _filename, i, _extension);
                    }
                }
                _writer = null;
                return false;
            }

            if (!Directory.Exists(_directory))
            {
                try
                {
                    // After the directory is created, the method runs again so the normal open
                    // path is taken.
                    Directory.CreateDirectory(_directory);
                    if (Directory.Exists(_directory))
                        return CreateWriter();
                    else
                        return false;
                }
                catch
                {
                    return false;
                }
            }

            // FileShare.Read lets other processes read the log while it is being written.
            _writer = new StreamWriter(new FileStream(logfile, FileMode.Append, FileAccess.Write, FileShare.Read));
            _currentPath = logfile;
            _bytesWritten = 0;
            return true;
        }
    }

    private void WriteEntry(Action writeBody)
    {
        // Each entry starts on a new line with the thread id, the thread name and a timestamp. The
        // name is empty for unnamed threads.
        string header = "\r\nThreadId: {0};     ThreadName: {1};     {2}\r\n";
        Append(string.Format(header, Thread.CurrentThread.ManagedThreadId, Thread.CurrentThread.Name, DateTime.Now.ToString(DataFormattingUtil.Iso8601TIMESTAMP_FORMAT)));
        writeBody();
        // Flushing after every entry keeps the file current if the process stops unexpectedly.
        _writer.Flush();
    }

    private void AppendLine(string text)
    {
        _writer.WriteLine(text);
        // The counter adds string length in characters, not encoded bytes, and it does not count
        // the line terminator.
        _bytesWritten += text.Length;
        if (_bytesWritten > _sizeLimit)
        {
            // A rollover can happen in the middle of an entry, so the rest of that entry goes to
            // the new file.
            CreateWriter();
        }
    }

    private void Append(string text)
    {
        _writer.Write(text);
        _bytesWritten += text.Length;
        if (_bytesWritten > _sizeLimit)
        {
            CreateWriter();
        }
    }

    /// <summary>
    /// Call this function to print an error message in the log
    /// </summary>
    /// <param name="ex">Exception.</param>
    public void LogException(Exception ex)
    {
        lock (_lock)
        {
            WriteEntry(() =>
            {
                try
                {
                    // If formatting fails, the fallback below writes both the formatting error and
                    // the plain ToString of the original exception.
                    AppendLine(string.Format("{0}", ExceptionFormatter.Format(ex, 0)));
                }
                catch (Exception formatError)
                {
                    AppendLine(string.Format("{0}", formatError));
                    AppendLine(string.Format("{0}", ex));
                }
            });
        }
    }

    /// <summary>
    /// Writes the passed in message in the log.
    /// </summary>
    /// <param name="format">The message, or a format string when arguments are given.</param>
    /// <param name="args"></param>
    public void LogMessage(string format, object[] args)
    {
        lock (_lock)
        {
            // With no arguments the text is written as it is, so braces in a plain message do not
            // reach string.Format.
            WriteEntry(() => AppendLine(args.Length == 0 ? format : string.Format(format, args)));
        }
    }

    /// <summary>
    /// writes debug information only in Debug dll mode
    /// </summary>
    /// <param name="format"></param>
    /// <param name="args"></param>
    [System.Diagnostics.Conditional("DEBUG")]
    public void LogDebug(string format, object[] args)
    {
        LogMessage(format, args);
    }

    [System.Diagnostics.Conditional("DEBUG")]
    public void TraceFlag(string name, bool value)
    {
    }

    public void WriteEnvironmentHeader(string applicationName)
    {
        lock (_lock)
        {
            // These lines go directly to the writer and bypass the byte counter, so they never
            // trigger a rollover.
            _writer.WriteLine();
            _writer.WriteLine();
            _writer.WriteLine("Log opened: {0}", DateTime.Now.ToString(DataFormattingUtil.Iso8601TIMESTAMP_FORMAT));
            _writer.WriteLine();
            _writer.WriteLine("Application: {0}", applicationName);
            _writer.WriteLine("Assembly directory: {0}", Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
            _writer.WriteLine("Current directory: {0}", Environment.CurrentDirectory);
            _writer.WriteLine("OS version: {0}", Environment.OSVersion);
            _writer.WriteLine("CLR version: {0}", Environment.Version);
            _writer.WriteLine();
        }
    }

    public SmartTraceSource GetTraceSource(string name)
    {
        lock (_lock)
        {
            // One trace source is kept per name, and repeated calls return the same instance.
            if (!_traceSources.ContainsKey(name))
            {
                _traceSources.Add(name, new SmartTraceSource(name, System.Diagnostics.SourceLevels.Off, _info));
            }
            return _traceSources[name];
        }
    }

    /// <summary>
    /// Deletes old logfiles.
    /// </summary>
    private void RemoveOldLogfiles(Object foo)
    {
        // Delete all files older than the session lifetime.
        if (_sessionLifetime == TimeSpan.MaxValue)
        {
            // TimeSpan.MaxValue disables cleanup. It also avoids subtracting it from DateTime.Now,
            // which would be out of range.
            return;
        }

        // This runs on a pool thread, so every failure is swallowed here rather than left to end
        // the process.
        try
        {
            string[] files = Directory.GetFiles(_directory);
            // Matching is by prefix, so archived and numbered files are deleted along with the
            // base file. Directory.GetFiles returns full paths, and Path.Combine with a rooted
            // second path returns that path unchanged.
            IEnumerable<string> oldFiles = from file in files where Path.GetFileName(file).StartsWith(_filename) where File.GetLastWriteTime(Path.Combine(_directory, file)) < DateTime.Now - _sessionLifetime select file;
            foreach (string file in oldFiles)
            {
                try
                {
                    File.Delete(Path.Combine(_directory, file));
                }
                catch
                {
                    // Ignore silently.
                }
            }
        }
        catch
        {
            // Ignore silently.
        }
    }
}
