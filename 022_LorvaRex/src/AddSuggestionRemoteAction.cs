/*
 * Sends a user's suggestion text to the server as one AddSuggestionPackage and then reads the
 * reply before returning.
 */
using Utils;
using RSyncLib;
using RSyncLib.DataPackages;
using RSyncLib.DataPackages.InitTaskPackages.ReportingPackages;
using LorvaRex.RSync.RemoteActions;

internal sealed class AddSuggestionRemoteAction : RSyncRemoteAction
{
	private readonly string _suggestion;

	public AddSuggestionRemoteAction(ILoggedUserContext loggedUserContext, string suggestion) : base(loggedUserContext)
	{
		_suggestion = suggestion;
	}

	protected override void ProceedRequestInternal(PackageOrientedStream packageOrientedStream)
	{
		packageOrientedStream.SendPackage(new AddSuggestionPackage(_suggestion));
		// The reply is wrapped as an OperationSuccessfulPackage, but the object is not kept.
		new OperationSuccessfulPackage(packageOrientedStream.ReadPackage());
	}
}
