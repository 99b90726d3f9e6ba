/*
 * Session whose base stream is wrapped in a CancellableUploadStream, so breaking it first cancels
 * any upload in progress and then breaks the connection.
 */
using System.IO;

internal sealed partial class BreakableTransferStream : TcpSessionBase
{
	protected override void HandleStream(Stream stream)
	{
		SetBaseStream(new CancellableUploadStream(UserContext, stream));
	}

	public override void BreakAndCancelTransfer()
	{
		RunWithErrorHandling(new OperationDelegate<bool>(CancelTransferAndBreak));
	}

	private void BreakConnection()
	{
		base.Break();
	}

	private bool CancelTransferAndBreak()
	{
		if (BaseStream != null && IsTransferInProgress)
		{
			(BaseStream as CancellableUploadStream).CancelUpload();
		}
		BreakConnection();
		return true;
	}
}
