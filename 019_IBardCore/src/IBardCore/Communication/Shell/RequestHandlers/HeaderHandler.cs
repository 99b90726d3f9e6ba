/*
 * Consumes the shell's header request: reads an info level and, only when it is 1, the string that
 * follows, then returns an empty response array.
 */
using Language;
using IBardCore.Communication.Shell.Messages;
using Utils;

namespace IBardCore.Communication.Shell.RequestHandlers
{
	internal class HeaderHandler : BasicRequestHandler
	{
		public HeaderHandler(Pipes.PipeHeaders headers, IRequestStream requestData, ILoggedUserContext loggedUserContext)
			: base(headers, requestData, loggedUserContext)
		{ }

		public override BasicResponse[] Handle()
		{
			int infoLevel = RequestData.ReadInt32();
			if (infoLevel == 1)
			{
				string versionInfo = RequestData.ReadString();
			}
		    return new BasicResponse[0];
		}
	}
}
