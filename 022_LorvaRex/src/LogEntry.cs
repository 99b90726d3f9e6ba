/*
 * Holds one logged transfer event and writes it as an XML element named after its lowercased event
 * type. Optional revision, relative path and author attributes are added, and the pre-serialized
 * details are inserted as they are. GetEventType maps the stored type string back to an enum
 * value.
 */
using System;
using System.Xml;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;

internal sealed class LogEntry
{
    private readonly string _relativeFilePath;
    private readonly string _eventDetailsXml;
    private readonly string _eventType;
    private readonly string _revision;
    private readonly string _author;

    public LogEntry(string eventType, string relativeFilePath, string eventDetailsXml, string revision, string author)
    {
        _relativeFilePath = relativeFilePath;
        _eventDetailsXml = eventDetailsXml;
        _eventType = eventType;
        _revision = revision;
        _author = author;
    }

    /// <summary>
    /// The relative file path doubles as the entry's category.
    /// </summary>
    public string GetCategory()
    {
        return _relativeFilePath;
    }

    public string GetContent()
    {
        return _eventDetailsXml;
    }

    /// <summary>
    /// The comparison is case-sensitive against lowercased enum names, so "successevent" yields
    /// SuccessEvent but "SuccessEvent" does not match. Any unmatched value, including null, falls
    /// through to FailureEvent.
    /// </summary>
    public LogEventType GetEventType()
    {
        if (_eventType == LogEventType.FailureEvent.ToString().ToLower())
            return LogEventType.FailureEvent;

        if (_eventType == LogEventType.SuccessEvent.ToString().ToLower())
            return LogEventType.SuccessEvent;

        if (_eventType == LogEventType.PostponedEvent.ToString().ToLower())
            return LogEventType.PostponedEvent;

        return LogEventType.FailureEvent;
    }

    public void WriteXml(XmlTextWriter xtw)
    {
        xtw.WriteStartElement(_eventType.ToLower());

        if (_revision != null)
            xtw.WriteAttributeString("revision", _revision); // revision attr

        // Attributes whose value is null are left out of the element entirely.
        if (_relativeFilePath != null)
            xtw.WriteAttributeString("relative_path", _relativeFilePath); // relative_path attr

        if (_author != null)
            xtw.WriteAttributeString("author", _author); // author attr

        // WriteRaw does no escaping, so the details must already be well-formed XML.
        if (_eventDetailsXml != String.Empty)
            xtw.WriteRaw(_eventDetailsXml); // event details

        xtw.WriteEndElement();
    }
}
