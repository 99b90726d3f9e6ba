/*
 * Remote action that asks the server to add a directory. It sends one prebuilt
 * AddDirectoryPackageV4, reads back a numeric package whose value becomes the task id, and then
 * raises IdAssigned with that id. Id throws until ProceedRequestInternal has stored the id, so the
 * request must run before Id is read. SentHashSum and ApplyDelta throw NotSupportedException.
 */
using System;
using JalraNia.RemoteCommunication.Actions.Upload;
using JalraNia.FunctionalSubsystems.Crypt;
using LorvaRex.RSync.RemoteActions;
using RSyncLib;
using RSyncLib.DataPackages;
using RSyncLib.DataPackages.InitTaskPackages;
using Utils;

internal sealed class AddDirectoryRemoteAction : RSyncRemoteAction, IAddRemoteAction
{
	private readonly AddDirectoryPackageV4 _addDirectoryPackageV4;

	private long _taskId;

	private ThreadSafeEventWrapper<IdAssignedEventArgs> _idAssigned;

	public AddDirectoryRemoteAction(ILoggedUserContext loggedUserContext, long version, string path, DateTime directoryWriteTimeUtc,
															byte flags, EncryptionType encryptionType)
		: base(loggedUserContext)
	{
		// long.MinValue marks "no id yet"; the Id getter checks for exactly this value.
		_taskId = long.MinValue;
		_idAssigned = new ThreadSafeEventWrapper<IdAssignedEventArgs>();
		// The encryption type is stored in the package as a single byte.
		_addDirectoryPackageV4 = new AddDirectoryPackageV4(version, path, directoryWriteTimeUtc, flags, (byte)encryptionType);
	}

	public long Id
	{
		get
		{
			if (_taskId == long.MinValue)
			{
				throw new InvalidOperationException(TextResources.YouNeedToProceedRequestFirstMessage);
			}
			return _taskId;
		}
	}

	public string SentHashSum
	{
		get
		{
			throw new NotSupportedException();
		}
	}

	protected override void ProceedRequestInternal(PackageOrientedStream packageOrientedStream)
	{
		packageOrientedStream.SendPackage(_addDirectoryPackageV4);
		var idPackage = new NumberValuePackage(packageOrientedStream.ReadPackage());
		// The assigned id travels in the reply's DataSize field.
		_taskId = idPackage.DataSize;
		// The id is stored before the event is raised, so handlers can already read Id.
		OnIdAssigned(new IdAssignedEventArgs(_taskId));
	}


	public event EventHandler<IdAssignedEventArgs> IdAssigned
	{
		add
		{
			_idAssigned.AddHandler(value);
		}
		remove
		{
			_idAssigned.RemoveHandler(value);
		}
	}

	protected void OnIdAssigned(IdAssignedEventArgs e)
	{
		_idAssigned.Raise(this, e);
	}

	public void ApplyDelta(byte[] iv, byte[] buffer)
	{
		throw new NotSupportedException();
	}
}
