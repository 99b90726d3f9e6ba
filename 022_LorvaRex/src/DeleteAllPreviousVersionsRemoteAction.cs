using System.Collections.Generic;
using RSyncLib.DataPackages.InitTaskPackages;

internal sealed class DeleteAllPreviousVersionsRemoteAction : AbstractRemoveAction
{
	protected override BaseDeleteFilesPackage CreateDeletePackage(ICollection<long> g)
	{
		return new DeleteAllPreviousVersionsPackage(g);
	}
}
