/*
 * Prepare copies the chunk id and the last-chunk flag from the context, so Execute must run after
 * it to report the finished chunk transfer with them.
 */
using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.GUI;

using Utils;

internal sealed class ChunkTransferState : BackgroundActionBase
{
    uint mChunkId;
    bool mLastChunk;

    protected override void Prepare()
    {
        mChunkId = GetContext().GetCookie();
        mLastChunk = GetContext().IsPinned();
    }

    protected override void Execute()
    {
        GetUserActions().ChunkTransferEnded(mChunkId, mLastChunk, new GuiProviderContext(GetPipeHeaders().Sid));
    }
}
