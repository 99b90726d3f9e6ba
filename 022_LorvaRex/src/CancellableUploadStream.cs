using System;
using System.IO;
using RSyncLib;
using RSyncLib.DataPackages;
using Utils;

/// <summary>
/// Package stream that refuses to send any more data once the upload has been cancelled.
/// </summary>
sealed class CancellableUploadStream : PackageOrientedStream
{
	Boolean cancelFailed;
	ILoggedUserContext lui;

	public CancellableUploadStream(ILoggedUserContext lui, Stream packetStream)
		: base(packetStream)
	{
		this.cancelFailed = false;
		this.lui = lui;
	}

	/// <summary>
	/// Ustala czy nastapial zakonczenie operacji
	/// </summary>
	public Boolean IsCancelled()
	{
		return cancelFailed;
	}

	private void SetCancelled(Boolean value)
	{
		cancelFailed = value;
	}

	Object sentLock = new Object();
	/// <summary>
	/// Wysyla dane, o ile operacja nie zostala porzucona
	/// </summary>
	protected override void SendRawData(byte[] data)
	{
		// The same lock as CancelUpload, so a cancel package is never interleaved with a data
		// write.
		lock (sentLock)
		{
			if (IsCancelled())
				throw new TransferCancelledException();
			else
				base.SendRawData(data);
		}
	}

	/// <summary>
	/// Podejmuj probe zakonczenia wymiany pakietu sygnalizujac jednoczesnie porzucenie danych
	/// </summary>
	public void CancelUpload()
	{
		lock (sentLock)
		{
			try
			{
				if (BaseStream.CanWrite)
					SendPackage(new CancelUploadPackage());
			} catch(Exception ex)
			{
				Logger.WriteException(lui, ex);
			}
			// Set even if sending the cancel package failed, so later sends still throw
			// TransferCancelledException.
			SetCancelled(true);
		}
	}
}
