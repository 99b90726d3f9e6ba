/*
 * Holds one history event as raw strings and writes it back to XML. The element name is the event
 * type in lower case, followed by optional ts, eid and file attributes and the details inserted as
 * raw markup. EventType maps the stored type string back to LogEventType.
 */
using System;
using System.Xml;

using JalraNia.FunctionalSubsystems.TransferTasksManagement;

namespace LorvaRex.TransferTasksManagement.History {
    internal class EventDescription {
        private readonly string _eid;
        private readonly string _ts;
        private readonly string _details;
        private readonly string _type;
        private readonly string _file;

        public EventDescription(string eventType, string eid, string details, string ts, string file) {
            this._eid = eid;
            this._details = details;
            this._type = eventType;
            this._ts = ts;
            this._file = file;
        }

        public string Eid { get { return this._eid; } }

        public string Details { get { return this._details; } }

        /// <summary>
        /// Matches against the lower-case enum names, so the stored type must already be lower case
        /// to match. Any other string, including a capitalised "Info", maps to Error.
        /// </summary>
        public LogEventType EventType {
            get {
                if (this._type == LogEventType.Error.ToString().ToLower())
                    return LogEventType.Error;
                else if (this._type == LogEventType.Info.ToString().ToLower())
                    return LogEventType.Info;
                else if (this._type == LogEventType.Warning.ToString().ToLower())
                    return LogEventType.Warning;
                else
                    return LogEventType.Error;
            }
        }

        /// <summary>
        /// The element name is the lower-cased type. Each attribute is written only when it is
        /// non-null.
        /// </summary>
        public void Serialize(XmlTextWriter tw) {
            tw.WriteStartElement(_type.ToLower());
            if (this._ts != null)
                tw.WriteAttributeString("ts", this._ts);
            if (this._eid != null)
                tw.WriteAttributeString("eid", this._eid);
            if (this._file != null)
                tw.WriteAttributeString("file", this._file);
            // WriteRaw inserts details without escaping, so details must already be well-formed
            // XML.
            if (this._details != string.Empty) {
                tw.WriteRaw(this._details);
            }
            tw.WriteEndElement();
        }
    }
}
