/*
 * LogEntry carries one trace record whose fields are fixed at construction, with public getters
 * and private setters. WriteTo serializes the record with BinaryWriter, and the BinaryReader
 * constructor reads the same fields back in the same order, so each must change only together with
 * the other. Timestamps round-trip through ToBinary/FromBinary and GUIDs as 16 raw bytes.
 */
using System;
using System.IO;

internal sealed class LogEntry
{
    /// <summary>
    /// SmartTraceListener passes the managed thread id as processId, the event type as threadId and
    /// the trace source as appVersion; DecodeFile reads them back in that sense.
    /// </summary>
    public LogEntry(DateTime timestamp, Guid sessionId, Guid traceId, string processName, int processId, string host, string message, int threadId, string appVersion)
    {
        SetTimestamp(timestamp);
        SetSessionId(sessionId);
        SetTraceId(traceId);
        SetProcessName(processName);
        SetProcessId(processId);
        SetHost(host);
        SetMessage(message);
        SetThreadId(threadId);
        SetAppVersion(appVersion);
    }

    /// <summary>
    /// Reads one record in the layout that WriteTo writes (the host is not part of it).
    /// </summary>
    public LogEntry(BinaryReader reader)
    {
        // FromBinary reverses ToBinary, so the DateTimeKind stored by WriteTo is restored along
        // with the ticks.
        SetTimestamp(DateTime.FromBinary(reader.ReadInt64()));
        SetThreadId(reader.ReadInt32());
        SetProcessName(reader.ReadString());
        SetProcessId(reader.ReadInt32());
        // ReadBytes(16) matches the 16 bytes of Guid.ToByteArray; a truncated stream yields fewer
        // bytes and the Guid constructor then throws.
        SetSessionId(new Guid(reader.ReadBytes(16)));
        SetTraceId(new Guid(reader.ReadBytes(16)));
        SetAppVersion(reader.ReadString());
        SetMessage(reader.ReadString());
    }

    /// <summary>
    /// Host is set only by the first constructor, so it stays null for entries read from a stream.
    /// </summary>
    private DateTime _timestamp;
    private Guid _sessionId;
    private Guid _traceId;
    private string _processName;
    private int _processId;
    private string _host;
    private string _appVersion;
    private int _threadId;
    private string _message;

    public DateTime GetTimestamp()
    {
        return _timestamp;
    }

    private void SetTimestamp(DateTime value)
    {
        _timestamp = value;
    }

    public Guid GetSessionId()
    {
        return _sessionId;
    }

    private void SetSessionId(Guid value)
    {
        _sessionId = value;
    }

    public Guid GetTraceId()
    {
        return _traceId;
    }

    private void SetTraceId(Guid value)
    {
        _traceId = value;
    }

    public string GetProcessName()
    {
        return _processName;
    }

    private void SetProcessName(string value)
    {
        _processName = value;
    }

    public int GetProcessId()
    {
        return _processId;
    }

    private void SetProcessId(int value)
    {
        _processId = value;
    }

    public string GetHost()
    {
        return _host;
    }

    private void SetHost(string value)
    {
        _host = value;
    }

    public string GetAppVersion()
    {
        return _appVersion;
    }

    private void SetAppVersion(string value)
    {
        _appVersion = value;
    }

    public int GetThreadId()
    {
        return _threadId;
    }

    private void SetThreadId(int value)
    {
        _threadId = value;
    }

    public string GetMessage()
    {
        return _message;
    }

    private void SetMessage(string value)
    {
        _message = value;
    }

    public void WriteTo(Stream stream)
    {
        // The record is built in a MemoryStream first so the target stream receives it in a single
        // Write call.
        var buffer = new MemoryStream();
        var writer = new BinaryWriter(buffer);
        writer.Write(GetTimestamp().ToBinary());
        writer.Write(GetThreadId());
        // BinaryWriter.Write(string) prefixes a length and throws ArgumentNullException on null,
        // so process name, app version and message must be non-null.
        writer.Write(GetProcessName());
        writer.Write(GetProcessId());
        writer.Write(GetSessionId().ToByteArray());
        writer.Write(GetTraceId().ToByteArray());
        writer.Write(GetAppVersion());
        writer.Write(GetMessage());
        // Flush before ToArray so everything the writer holds has reached the buffer.
        writer.Flush();
        byte[] data = buffer.ToArray();
        stream.Write(data, 0, data.Length);
    }
}
