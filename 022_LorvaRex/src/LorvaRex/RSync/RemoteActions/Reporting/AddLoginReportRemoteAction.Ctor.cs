using JalraNia.FunctionalSubsystems.Reporting;
using Utils;

namespace LorvaRex.RSync.RemoteActions.Reporting
{
	public partial class AddLoginReportRemoteAction
	{
		public AddLoginReportRemoteAction(ILoggedUserContext userContext, string message, LogCollection logCollection, string version, string language)
			: base(userContext, message, logCollection, version, language)
		{
		}
	}
}
