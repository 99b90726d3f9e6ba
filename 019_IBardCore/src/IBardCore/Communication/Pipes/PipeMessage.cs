using System.Text;
using System.IO;

namespace IBardCore.Communication.Pipes
{
    /// <summary>
    /// Represents message sent to or received from instance of pipe.
    /// </summary>
    public class PipeMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PipeMessage"/> class.
        /// </summary>
        /// <param name="msg">The message.</param>
        public PipeMessage(byte[] msg) {
            this._msg = msg;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PipeMessage"/> class.
        /// </summary>
        /// <param name="msg">The message.</param>
        /// <param name="usedEncoding">The used encoding.</param>
        public PipeMessage(string msg, Encoding usedEncoding) {
            this._msg = usedEncoding.GetBytes(msg);
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="PipeMessage"/> class.
        /// </summary>
        /// <param name="source">The stream containing the message.</param>
        public PipeMessage(Stream source) {
            this._msg = new byte[source.Length];
            // This reads the whole stream from its start, repeating Read until Length bytes are read.
            source.Position = 0;
            int offset = 0;
            while (offset < this._msg.Length) {
                int read = source.Read(this._msg, offset, this._msg.Length - offset);
                if (read <= 0) {
                    throw new EndOfStreamException();
                }
                offset += read;
            }
        }
        
        /// <summary>
        /// Gets a memory stream containing pipe message.
        /// </summary>
        /// <value>
        /// The message as binary.
        /// </value>
        public Stream MessageAsBinary {
            // The stream wraps the stored array, so writes through it change this message.
            get { return new MemoryStream(_msg); }
        }

        byte[] _msg;

        /// <summary>
        /// Gets the message buffer.
        /// </summary>
        /// <value>
        /// The message buffer.
        /// </value>
        public byte[] MessageBuffer {
            get {
                // The internal array itself is returned, not a copy.
                return _msg;
            }
        }

        /// <summary>
        /// Gets string representation of instance.
        /// </summary>
        /// <param name="usedEncoding">The used encoding.</param>
        public string GetText(Encoding usedEncoding) {
            return usedEncoding.GetString(this._msg, 0, this._msg.Length);
        }
    }
}
