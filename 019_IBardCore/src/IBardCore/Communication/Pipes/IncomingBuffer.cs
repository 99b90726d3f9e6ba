using System;
using System.IO;
using System.Runtime.InteropServices;

namespace IBardCore.Communication.Pipes
{
    /// <summary>
    /// Receiving side of a pipe instance. ReadFile fills the unmanaged <see cref="Buffer"/>; each
    /// completed read is appended here and every whole message found is raised as
    /// <see cref="MessageReceived"/> with the owning instance as sender. A message is framed as on the
    /// sending side (<see cref="OutgoingBuffer"/>): a 4-byte length followed by that many bytes, so a
    /// message may arrive split over several reads and one read may carry several messages.
    /// </summary>
    internal sealed class IncomingBuffer : IDisposable
    {
        private const int LengthPrefixSize = sizeof(int);

        private readonly PipeInstance owner;
        private readonly MemoryStream pending = new MemoryStream();
        private IntPtr buffer;

        public IncomingBuffer(uint bufferSize, PipeInstance owner)
        {
            this.owner = owner;
            buffer = Marshal.AllocHGlobal((int)bufferSize);
        }

        /// <summary>
        /// Unmanaged memory of the size given to the constructor, the target of ReadFile.
        /// </summary>
        public IntPtr Buffer
        {
            get { return buffer; }
        }

        public event EventHandler<MessageReceivedEventArgs> MessageReceived;

        /// <summary>
        /// Takes the first <paramref name="bytesRead"/> bytes of <see cref="Buffer"/> and raises one
        /// event per message they complete; an incomplete rest waits for the next read.
        /// </summary>
        public void ReadFinished(uint bytesRead)
        {
            if (bytesRead == 0)
                return;

            byte[] chunk = new byte[bytesRead];
            Marshal.Copy(buffer, chunk, 0, (int)bytesRead);
            pending.Seek(0, SeekOrigin.End);
            pending.Write(chunk, 0, chunk.Length);

            byte[] data = pending.ToArray();
            int offset = 0;
            while (data.Length - offset >= LengthPrefixSize)
            {
                int length = BitConverter.ToInt32(data, offset);
                if (data.Length - offset - LengthPrefixSize < length)
                    break;

                byte[] message = new byte[length];
                Array.Copy(data, offset + LengthPrefixSize, message, 0, length);
                offset += LengthPrefixSize + length;
                OnMessageReceived(new MessageReceivedEventArgs(new PipeMessage(message), owner));
            }

            pending.SetLength(0);
            pending.Write(data, offset, data.Length - offset);
        }

        private void OnMessageReceived(MessageReceivedEventArgs e)
        {
            EventHandler<MessageReceivedEventArgs> handler = MessageReceived;
            if (handler != null)
                handler(owner, e);
        }

        public void Dispose()
        {
            if (buffer != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(buffer);
                buffer = IntPtr.Zero;
            }
            pending.Dispose();
        }
    }
}
