/*
 * Remove action that hands the file ids to AbstractRemoveAction and builds its delete request as a
 * DeleteAllPreviousVersionsPackage.
 */
using System.Collections.Generic;
using RSyncLib.DataPackages.InitTaskPackages;

internal sealed class DeleteAllPreviousVersionsRemoteAction : AbstractRemoveAction
{
	public DeleteAllPreviousVersionsRemoteAction(Utils.ILoggedUserContext userContext, ICollection<long> fileIds) : base(userContext, fileIds)
	{
	}

	protected override BaseDeleteFilesPackage CreateDeletePackage(ICollection<long> g)
	{
		return new DeleteAllPreviousVersionsPackage(g);
	}
}
