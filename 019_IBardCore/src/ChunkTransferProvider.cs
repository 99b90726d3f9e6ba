/*
 * Starts a chunked transfer into the context's target folder with the context's chunk size. On
 * success it replies with a single empty byte item.
 */
using System;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.HighLevelLogic.GUI;
using Utils;

internal sealed class ChunkTransferProvider : CommandHandlerBase
{
    private PidlStreamHolder[] InitChunkTransfer()
    {
        PidlStreamHolder[] result;
        try
        {
            uint chunkSize = GetContext().ChunkSize;
            InternalPath targetPath = GetContext().CorrespondingTargetFolderInternalPath;
            GetUserActions().InitChunkTransfer(chunkSize, targetPath, new GuiProviderContext(GetPipeHeaders().Sid));
            result = WrapSingle(new ByteDataItem(new byte[0]));
        }
        catch (Exception ex)
        {
            // Any failure is logged and returned as an error item with ResponseCode.Error instead
            // of propagating to the caller.
            Logger.WriteException(loggedUser, ex);
            result = WrapSingle(new ErrorItem(ResponseCode.Error, null));
        }

        return result;
    }

    public override PidlStreamHolder[] Execute()
    {
        return ExecuteSafely(new ResultProducer(InitChunkTransfer));
    }
}
