/*
 * Reserves the ulong ids 0 to 4 for the null id, the root and three special directories;
 * FirstFreeId is 5.
 */
namespace JalraNia.FunctionalSubsystems.CachedFileSystem
{
    public enum SpecialShellIds : ulong
    {
        Null = 0, 
        Root = 1,
        UsersSharingWithMeDir = 2,
        UsersIShareWithDir = 3,
        AppData = 4,
        FirstFreeId = 5
    }
}
