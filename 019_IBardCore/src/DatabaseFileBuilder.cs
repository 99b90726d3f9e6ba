/*
 * Builds an IsDatabaseFile request for one file id and converts implicitly to that request type.
 */
using IBardCore.OnlineBackup;

internal sealed class DatabaseFileBuilder
{
    private readonly IsDatabaseFile data;

    public DatabaseFileBuilder(long fileId)
    {
        data = new IsDatabaseFile { fileId = fileId };
    }

    public static implicit operator IsDatabaseFile(DatabaseFileBuilder wrapperReq)
    {
        return wrapperReq.data;
    }
}
