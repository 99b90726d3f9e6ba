/*
 * Base interface of IDatabaseBackupTask and IDatabaseServerTask; Encrypted holds a long, not a
 * bool.
 */
namespace JalraNia.FunctionalSubsystems.LocalDBManagement
{
    
    public interface IBackupTask
    {
        string Name { get; }
        bool Accept(BackupTaskVisitor visitor);
        bool Compression { get; set; }
        long Encrypted { get; set; }
    }

}
