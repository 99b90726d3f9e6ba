/*
 * Holds three working copy settings taken from a profile configuration: the temporary files path,
 * the working copy area as a percent of free space, and the action to take on locked files.
 * ApplyConfiguration replaces all three under one lock, and each getter reads its value under that
 * lock. Two separate getter calls may still straddle an update.
 */
using JalraNia.Configuration;
using JalraNia.FunctionalSubsystems.WorkingCopies;

internal sealed class WorkingCopySettings
{
    private string _pathToTemporaryFilesDir;
    private long _workingCopyAreaInPercentOfFreeSpace;
    private LockedFilesAction _actionWhenFileLocked;

    private readonly object _lockObj = new object();

    /// <summary>
    /// Until ApplyConfiguration is called, the path is null, the percent is 0 and the locked-files
    /// action is the enum default.
    /// </summary>
    public WorkingCopySettings()
    {
    }

    public WorkingCopySettings(ProfileConfiguration info)
    {
        ApplyConfiguration(info);
    }

    public void ApplyConfiguration(ProfileConfiguration info)
    {
        lock (_lockObj)
        {
            _pathToTemporaryFilesDir = info.TemporaryPath;
            _workingCopyAreaInPercentOfFreeSpace = info.WorkingCopyAreaInPercentOfFreeSpace;
            _actionWhenFileLocked = info.ActionWhenFileLocked;
        }
    }

    public string GetTemporaryPath()
    {
        string result;
        lock (_lockObj)
        {
            result = _pathToTemporaryFilesDir;
        }

        return result;
    }

    public long GetWorkingCopyPercent()
    {
        long result;
        lock (_lockObj)
            result = _workingCopyAreaInPercentOfFreeSpace;
        return result;
    }

    public LockedFilesAction GetLockedFilesAction()
    {
        LockedFilesAction result;
        lock (_lockObj)
            result = _actionWhenFileLocked;
        return result;
    }
}
