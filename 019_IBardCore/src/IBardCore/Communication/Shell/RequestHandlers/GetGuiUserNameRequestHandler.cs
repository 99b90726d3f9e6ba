/*
 * Answers the shell with the user name of the GUI bound to the request's Sid, sent as the string
 * payload of a GetGuiSidResponse (message 138).
 */
using IBardCore.Communication.Pipes;
using IBardCore.Communication.Shell.Messages;
using JalraNia.FunctionalSubsystems;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.FunctionalSubsystems.Exceptions;
using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.GUI;
using Language;
using Utils;

namespace IBardCore.Communication.Shell.RequestHandlers
{
	internal class GetGuiUserNameRequestHandler : BasicRequestHandler
	{
		private readonly IGuiDispatcher _guiProvider;
		private readonly GuiProviderContext _guiCtx;

		public GetGuiUserNameRequestHandler(PipeHeaders headers, IGuiDispatcher quiProvider, IRequestStream requestStream, ILoggedUserContext loggedUserContext)
			: base(headers, requestStream, loggedUserContext)
		{
			_guiProvider = quiProvider;
			// The context is built once per handler from the Sid in the headers.
			_guiCtx = new GuiProviderContext( headers.Sid );
		}

		public override BasicResponse[] Handle()
		{
			// Returns exactly one response; exceptions from the GUI lookup are not caught here.
			return new BasicResponse[] {
				new GetGuiSidResponse(
					_guiProvider.GetGui( _guiCtx ).GetGuiUserName()
				) 
			};
		}
	}
}
