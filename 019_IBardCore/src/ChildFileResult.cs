/*
 * Converts a child-lookup response into a result whose Directory is set only when the response
 * carries a file and reports no error.
 */
using IBardCore.Communication.WebServices.Wrappers;
using IBardCore.OnlineBackup;

internal sealed class ChildFileResult : FileResultBase
{
    private ChildFileResult(GetChildResponse response) : base(response.err)
    {
        if (response.file != null && ErrorCode == 0)
        {
            Directory = (IBardFileWrapper)response.file;
        }
    }

    public static implicit operator ChildFileResult(GetChildResponse response)
    {
        return new ChildFileResult(response);
    }
}
