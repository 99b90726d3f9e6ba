/*
 * Command that keeps a GUI dispatcher next to the pipe headers, item data and user context passed
 * to the command base.
 */
using IBardCore.Communication.Pipes;
using JalraNia.HighLevelLogic.GUI;
using Utils;

internal sealed class PipeGuiHandler : CommandBase
{
    private readonly IGuiDispatcher dispatcher;
    public PipeGuiHandler(PipeHeaders headers, IGuiDispatcher guiDispatcher, IFileItemData itemData, ILoggedUserContext userContext) : base(headers, itemData, userContext) { dispatcher = guiDispatcher; }
}
