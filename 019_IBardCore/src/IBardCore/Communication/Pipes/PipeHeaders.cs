/*
 * Holds a version number and session id for a pipe request, built either from dispatcher item data
 * or by parsing a colon-separated header string.
 */
using System;

namespace IBardCore.Communication.Pipes
{
    public partial class PipeHeaders
    {
        private int version;
        private string sid;

        public int Version { get { return version; } }

        private void SetVersion(int value) { version = value; }

        public string Sid { get { return sid; } }

        private void SetSid(string value) { sid = value; }

        internal static PipeHeaders FromDispatcher(IFileItemData itemData) { int version = itemData.GetIndex();

              string sid = itemData.GetLabel();

              return new PipeHeaders(version, sid);
        }

        internal static PipeHeaders Parse(string value) {
            // Needs exactly three parts and ignores the first, e.g. "x:2:abc" gives version 2 and
            // sid "abc"; a sid containing a colon throws, and int.Parse throws FormatException on
            // a non-numeric version.
            string[] headers = value.Split(new char[] { ':' });
            if (headers.Length != 3) { throw new ArgumentException("Failed to resolve pipe headers."); }

            return new PipeHeaders(int.Parse(headers[1]), headers[2]);
        }
    }
}
