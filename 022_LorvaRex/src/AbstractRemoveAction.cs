using System;
using System.Collections.Generic;
using JalraNia.RemoteCommunication.Actions.Remove;
using LorvaRex.RSync.RemoteActions;
using RSyncLib;
using RSyncLib.DataPackages;
using RSyncLib.DataPackages.InitTaskPackages;
using Utils;

/// <summary>
/// Sends one delete package for a set of element ids; once the server confirms, the
/// ItemRemovedSuccessfully event fires for each id.
/// </summary>
internal abstract class AbstractRemoveAction : RSyncRemoteAction, IRemoveAction
{
    private readonly List<long> _ids;
    private readonly ThreadSafeEventWrapper<ItemRemovedSuccessfullyEventArgs> _itemRemoved = new ThreadSafeEventWrapper<ItemRemovedSuccessfullyEventArgs>();

    protected AbstractRemoveAction(ILoggedUserContext userContext, ICollection<long> ids)
        : base(userContext)
    {
        _ids = new List<long>(ids);
    }

    protected abstract BaseDeleteFilesPackage CreateDeletePackage(ICollection<long> ids);

    protected override void ProceedRequestInternal(PackageOrientedStream packageOrientedStream)
    {
        packageOrientedStream.SendPackage(CreateDeletePackage(_ids));
        new OperationSuccessfulPackage(packageOrientedStream.ReadPackage());
        foreach (long id in _ids)
            _itemRemoved.Raise(this, new ItemRemovedSuccessfullyEventArgs(id));
    }

    public event EventHandler<ItemRemovedSuccessfullyEventArgs> ItemRemovedSuccessfully
    {
        add { _itemRemoved.AddHandler(value); }
        remove { _itemRemoved.RemoveHandler(value); }
    }
}
