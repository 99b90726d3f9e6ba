/*
 * Reads a byte range of a file for a pipe request. The cookie, path, offset and length come from
 * the request item data. The logic layer returns the bytes, and the reply is one ByteDataItem.
 */
using System;
using JalraNia.FunctionalSubsystems.Exceptions;
using JalraNia.HighLevelLogic.Exceptions;
using Utils;
using SCFS = JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.HighLevelLogic.GUI;

internal sealed class ChunkReadCommand : CommandHandlerBase
{
    public ChunkReadCommand(IBardCore.Communication.Pipes.PipeHeaders headers, JalraNia.HighLevelLogic.IUserActionsFacade actions, JalraNia.HighLevelLogic.IUserQueriesFacade queries, IFileItemData itemData, Utils.ILoggedUserContext userContext)
        : base(headers, actions, queries, itemData, userContext)
    {
    }

    private PidlStreamHolder[] ReadChunk()
    {
        try
        {
            // These four GetContext reads must stay in this order, since each call consumes the
            // next field of the request.
            uint cookie = GetContext().GetCookie();
            SCFS::InternalPath path = GetContext().GetPath();
            long offset = GetContext().GetOffset();
            // GetCookie reads the next UInt32 on the wire, so count is the length field sent after the offset.
            uint count = GetContext().GetCookie();
            byte[] data = GetLogic().GetFileChunk(cookie, path, offset, count, new GuiProviderContext(GetPipeHeaders().Sid));
            PidlStreamHolder[] result = new PidlStreamHolder[1];
            // A null chunk still yields an item, built with the empty constructor, so the reply
            // always has one element.
            if (data == null)
            {
                result[0] = new ByteDataItem();
            }
            else
            {
                result[0] = new ByteDataItem(data);
            }
            return result;
        }
        catch (Exception ex)
        {
            // This catch takes every exception from the read, so ExecuteSafely's mappings do not
            // apply here: such failures are logged with the user context and reported as
            // ChunkReadFailed.
            Logger.WriteException(loggedUser, ex);
            return CommandBase.WrapSingle(new ErrorItem(ResponseCode.ChunkReadFailed, null));
        }
    }

    public override PidlStreamHolder[] ProcessRequest()
    {
        return CommandBase.ExecuteSafely(new CommandBase.ResultProducer(ReadChunk));
    }
}
