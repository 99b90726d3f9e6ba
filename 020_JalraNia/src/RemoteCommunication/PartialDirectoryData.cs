/*
 * DirectoryData plus a LastPart flag, returned by the paged GetDirectoryChildren overload.
 */
namespace JalraNia.RemoteCommunication
{
    public class PartialDirectoryData : DirectoryData
    {
        public bool LastPart;
    }
}
