using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using RSyncLib;
using RSyncLib.Actions;
using Xunit;

namespace Tests.RSync
{
    public class DeltaTransferTests
    {
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ChangedFileIsRebuiltFromTheBasisAndTheDelta(bool compress)
        {
            var random = new Random(4);
            byte[] basis = new byte[300 * 1024];
            random.NextBytes(basis);

            // The new file: a changed run, an inserted run, a removed run and an appended tail.
            byte[] inserted = new byte[5000];
            random.NextBytes(inserted);
            var changed = basis.Take(100000).ToArray();
            for (int i = 50000; i < 50100; i++) changed[i] ^= 0x5A;
            byte[] newFile = changed.Concat(inserted).Concat(basis.Skip(100000).Take(120000))
                .Concat(basis.Skip(230000)).Concat(inserted.Take(777)).ToArray();

            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                using (var client = new TcpClient())
                {
                    client.Connect(IPAddress.Loopback, ((IPEndPoint)listener.LocalEndpoint).Port);
                    using (var server = listener.AcceptTcpClient())
                    {
                        var senderWire = new CountingStream(client.GetStream());
                        var target = new MemoryStream();

                        var receiver = new RSyncReceiver { AllowCompression = compress };
                        var receiving = receiver.BeginReceive(target, new MemoryStream(basis), new PackageOrientedStream(server.GetStream()), null, null);
                        var sender = new RSyncSender { Compress = compress };
                        var sending = sender.BeginSend(new MemoryStream(newFile), new PackageOrientedStream(senderWire), null, null);

                        Assert.True(sending.AsyncWaitHandle.WaitOne(30000));
                        Assert.True(receiving.AsyncWaitHandle.WaitOne(30000));
                        byte[] md5 = sender.EndSend(sending);
                        receiver.EndReceive(receiving);

                        Assert.Equal(newFile, target.ToArray());
                        using (var hash = MD5.Create())
                        {
                            Assert.Equal(hash.ComputeHash(newFile), md5);
                        }
                        // Unchanged blocks went as copies: far less than the file crossed the wire.
                        Assert.True(senderWire.Written < newFile.Length / 4, "sent " + senderWire.Written);
                    }
                }
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void CompressedDataIsRefusedWhenTheReceiverDoesNotAllowIt()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                using (var client = new TcpClient())
                {
                    client.Connect(IPAddress.Loopback, ((IPEndPoint)listener.LocalEndpoint).Port);
                    using (var server = listener.AcceptTcpClient())
                    {
                        var receiver = new RSyncReceiver { AllowCompression = false };
                        var receiving = receiver.BeginReceive(new MemoryStream(), new MemoryStream(), new PackageOrientedStream(server.GetStream()), null, null);
                        var sender = new RSyncSender { Compress = true };
                        var sending = sender.BeginSend(new MemoryStream(new byte[1000]), new PackageOrientedStream(client.GetStream()), null, null);

                        Assert.True(receiving.AsyncWaitHandle.WaitOne(30000));
                        Assert.Throws<RSyncLib.Exceptions.UnauthorizedFeatureUse>(() => receiver.EndReceive(receiving));
                        client.Close();
                        sending.AsyncWaitHandle.WaitOne(30000);
                    }
                }
            }
            finally
            {
                listener.Stop();
            }
        }

        sealed class CountingStream : Stream
        {
            readonly Stream inner;
            public long Written;
            public CountingStream(Stream inner) { this.inner = inner; }
            public override bool CanRead => true;
            public override bool CanSeek => false;
            public override bool CanWrite => true;
            public override long Length => throw new NotSupportedException();
            public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public override void Flush() => inner.Flush();
            public override int Read(byte[] buffer, int offset, int count) => inner.Read(buffer, offset, count);
            public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
            public override void SetLength(long value) => throw new NotSupportedException();
            public override void Write(byte[] buffer, int offset, int count) { Written += count; inner.Write(buffer, offset, count); }
        }
    }
}
