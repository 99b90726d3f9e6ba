/*
 * Read-only, forward-only Stream that pulls file contents over a PackageOrientedStream. Each Read
 * sends a FilePartRequestPackage for the current position and requested count, then copies the
 * bytes of the returned FileDataPackage into the caller's buffer. Seeking, length, writing and
 * flushing throw.
 */
using System;
using System.IO;
using RSyncLib;
using RSyncLib.DataPackages;

internal sealed class RemoteFileStream : Stream
{
	private PackageOrientedStream _stream;
	private long _position;

	public RemoteFileStream(PackageOrientedStream stream)
	{
		_stream = stream;
	}

	public override bool CanRead
	{
		get { return true; }
	}

	public override bool CanSeek
	{
		get { return false; }
	}

	public override bool CanWrite
	{
		get { return false; }
	}

	public override void Flush()
	{
		throw new NotSupportedException();
	}

	public override long Length
	{
		get
		{
			throw new NotSupportedException();
		}
	}

	public override long Position
	{
		get { return _position; }
		set { throw new NotSupportedException(); }
	}

	public override int Read(byte[] buffer, int offset, int count)
	{
		var fdp = new FilePartRequestPackage(_position, count);
		_stream.SendPackage(fdp);
		var fileData = new FileDataPackage(_stream.ReadPackage());
		// Position advances by the bytes actually received. For example, at 0 a request for 4096
		// that returns 1000 bytes moves Position to 1000 and returns 1000. An empty reply returns
		// 0.
		_position += fileData.Data.Length;
		Array.Copy(fileData.Data, 0, buffer, offset, fileData.Data.Length);
		return fileData.Data.Length;
	}

	public override long Seek(long offset, SeekOrigin origin)
	{
		throw new NotSupportedException();
	}

	public override void SetLength(long value)
	{
		throw new NotSupportedException();
	}

	public override void Write(byte[] buffer, int offset, int count)
	{
		throw new NotSupportedException();
	}
}
