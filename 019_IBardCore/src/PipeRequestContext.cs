/// <summary>
/// One shell request being read, after its type byte: the handlers of
/// IBardCore.Communication.Shell.RequestHandlers read it as an IRequestStream, the CommandBase ones
/// as an IFileItemData. ShellInformationProvider creates a BinaryPayloadReader over the message.
/// </summary>
internal interface PipeRequestContext : IFileItemData, IBardCore.Communication.Shell.IRequestStream
{
}
