/*
 * Lets a GetDirLastChildRemovalDateResponse from the service convert implicitly into a
 * DirLastChildRemovalDate, wrapping the response in a new instance on each conversion.
 */
using JalraNia.RemoteCommunication;
using OnlineBackup = IBardCore.OnlineBackup;


internal sealed partial class DirLastChildRemovalDate : DateResultBase
{

    public static implicit operator DirLastChildRemovalDate(OnlineBackup.GetDirLastChildRemovalDateResponse response) { 
    
        OnlineBackup.GetDirLastChildRemovalDateResponse result = response;

        return new DirLastChildRemovalDate(result);
    }
}
