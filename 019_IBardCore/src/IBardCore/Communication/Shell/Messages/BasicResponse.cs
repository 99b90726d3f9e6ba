/*
 * Base for shell reply messages: the constructor passes the message ID to PidlStreamHolder and
 * wraps that holder's writer stream in a ResponseStream, which subclasses fill through
 * InternalData.
 */
using System.IO;

namespace IBardCore.Communication.Shell.Messages
{
    internal class BasicResponse : PidlStreamHolder
    {
        private readonly ResponseStream _data;

        protected ResponseStream InternalData
        {
            get { return _data; }
        }

        public Stream Data
        {
            get
            {
                Stream stream = _data.Data;
                // Rewinds the stream before handing it out, so a reader starts at its first byte
                // rather than where writing stopped.
                stream.Position = 0;
                return stream;
            }
        }

        public BasicResponse(byte messageID)
            : base(messageID)
        {
            _data = new ResponseStream(GetWriter().GetStream());
        }
    }
}
