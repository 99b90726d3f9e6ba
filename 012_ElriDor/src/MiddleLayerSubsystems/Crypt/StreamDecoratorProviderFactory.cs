using System;
using System.IO;
using System.Security.Cryptography;
using JalraNia.FunctionalSubsystems.Crypt;
using JalraNia.FunctionalSubsystems.Crypt.MiddleLayerSubsystems.Crypt;

namespace MiddleLayerSubsystems.Crypt
{
    /// <summary>
    /// The decorators of the transfer streams: files without encryption pass unchanged, encrypted
    /// files are encrypted on upload and decrypted on download with the user's key file (the one
    /// CryptingProperties holds at the moment of the transfer).
    /// </summary>
    public class StreamDecoratorProviderFactory : IStreamDecoratorProviderFactory
    {
        private readonly CryptingProperties _cryptingProperties;

        public StreamDecoratorProviderFactory(CryptingProperties cryptingProperties)
        {
            _cryptingProperties = cryptingProperties;
        }

        public StreamDecoratorProvider GetProvider(EncryptionType type)
        {
            if (type == EncryptionType.NoEncryption)
            {
                return new IdentityStreamDecoratorProvider();
            }
            return new AesStreamDecoratorProvider(ReadKey());
        }

        /// <summary>
        /// The AES-256 key is the SHA-256 hash of the key file's content.
        /// </summary>
        private byte[] ReadKey()
        {
            string keyPath = _cryptingProperties.KeyPath;
            if (keyPath == null || !File.Exists(keyPath))
            {
                throw new JalraNia.RemoteCommunication.Exceptions.CryptoExceptions.CryptoException(Language.Resource.CRE_EncryptionKeyNotFound);
            }
            using (var sha = SHA256.Create())
            {
                return sha.ComputeHash(File.ReadAllBytes(keyPath));
            }
        }
    }

    /// <summary>
    /// AES-256 in CBC mode with PKCS7 padding; an encrypted file starts with its random 16-byte IV.
    /// </summary>
    internal class AesStreamDecoratorProvider : StreamDecoratorProvider
    {
        private const int BlockSize = 16;
        private readonly byte[] _key;

        public AesStreamDecoratorProvider(byte[] key)
        {
            _key = key;
        }

        public override Stream DecorateUploadStream(Stream s)
        {
            var aes = CreateAes();
            aes.GenerateIV();
            var encrypted = new CryptoStream(s, aes.CreateEncryptor(), CryptoStreamMode.Read);
            return new PrefixedStream(aes.IV, encrypted);
        }

        public override long EvaluateUploadStreamSize(Stream s)
        {
            return BlockSize + (s.Length / BlockSize + 1) * BlockSize;
        }

        public override Stream DecorateDownloadStream(Stream s)
        {
            var iv = new byte[BlockSize];
            int read = 0;
            while (read < BlockSize)
            {
                int n = s.Read(iv, read, BlockSize - read);
                if (n == 0)
                {
                    throw new JalraNia.RemoteCommunication.Exceptions.CryptoExceptions.CryptoException(Language.Resource.CRE_EncryptionFileError);
                }
                read += n;
            }
            var aes = CreateAes();
            aes.IV = iv;
            return new CryptoStream(s, aes.CreateDecryptor(), CryptoStreamMode.Read);
        }

        public override byte GetFileDecoratorNumber()
        {
            return (byte)EncryptionType.Aes256;
        }

        private Aes CreateAes()
        {
            var aes = Aes.Create();
            aes.KeySize = 256;
            aes.Key = _key;
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            return aes;
        }

        /// <summary>
        /// Reads the prefix bytes, then the inner stream.
        /// </summary>
        private class PrefixedStream : Stream
        {
            private readonly byte[] _prefix;
            private readonly Stream _inner;
            private int _prefixRead;
            private long _position;

            public PrefixedStream(byte[] prefix, Stream inner)
            {
                _prefix = prefix;
                _inner = inner;
            }

            public override int Read(byte[] buffer, int offset, int count)
            {
                int read;
                if (_prefixRead < _prefix.Length)
                {
                    read = Math.Min(count, _prefix.Length - _prefixRead);
                    Array.Copy(_prefix, _prefixRead, buffer, offset, read);
                    _prefixRead += read;
                }
                else
                {
                    read = _inner.Read(buffer, offset, count);
                }
                _position += read;
                return read;
            }

            public override bool CanRead { get { return true; } }
            public override bool CanSeek { get { return false; } }
            public override bool CanWrite { get { return false; } }
            public override long Length { get { throw new NotSupportedException(); } }
            public override long Position { get { return _position; } set { throw new NotSupportedException(); } }
            public override void Flush() { }
            public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
            public override void SetLength(long value) { throw new NotSupportedException(); }
            public override void Write(byte[] buffer, int offset, int count) { throw new NotSupportedException(); }

            protected override void Dispose(bool disposing)
            {
                if (disposing)
                {
                    _inner.Dispose();
                }
                base.Dispose(disposing);
            }
        }
    }
}
