/*
 * Registers a synchronization root with the server. The base SendSinglePackageRSyncAction is given
 * an AddSynchronizationRootPackageV2 built from the id, VSS drive path and relative path. After
 * the base request returns, SynchronizationRootAdded is raised with the id and drive path. The
 * relative path goes only into the package.
 */
using System;
using JalraNia.RemoteCommunication.Actions.Synchronize;
using LorvaRex.RSync.RemoteActions;
using RSyncLib.DataPackages.InitTaskPackages.SynchronizationRootPackages;
using Utils;

internal sealed class AddSynchronizationRootRemoteAction : SendSinglePackageRSyncAction, IAddSynchronizationRootAction
{
	private readonly long _id;
	private readonly string _vssDrivePath;
	private readonly string _relativePath;

	/// <summary>
	/// Holds the subscribers; the add and remove accessors forward to this wrapper, which also
	/// raises the event.
	/// </summary>
	private ThreadSafeEventWrapper<SynchronizationRootAddedEventArgs> _synchronizationRootAdded = new ThreadSafeEventWrapper<SynchronizationRootAddedEventArgs>();

	public AddSynchronizationRootRemoteAction(ILoggedUserContext loggedUserContext, long id, string vssDrivePath, string relativePath)
			: base(loggedUserContext, new AddSynchronizationRootPackageV2(id, vssDrivePath, relativePath))
	{
		_id = id;
		_vssDrivePath = vssDrivePath;
		_relativePath = relativePath;
	}

	public event EventHandler<SynchronizationRootAddedEventArgs> SynchronizationRootAdded
	{
		add
		{
			_synchronizationRootAdded.AddHandler(value);
		}
		remove
		{
			_synchronizationRootAdded.RemoveHandler(value);
		}
	}

	protected override void ProceedRequestInternal(RSyncLib.PackageOrientedStream packageOrientedStream)
	{
		// The event fires only after the base call returns, so an exception thrown there means no
		// event is raised.
		base.ProceedRequestInternal(packageOrientedStream);
		OnSynchronizationRootAdded(new SynchronizationRootAddedEventArgs(_id, _vssDrivePath));
	}

	protected void OnSynchronizationRootAdded(SynchronizationRootAddedEventArgs e)
	{
		_synchronizationRootAdded.Raise(this, e);
	}
}
