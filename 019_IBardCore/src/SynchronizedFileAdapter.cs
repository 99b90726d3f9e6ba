/*
 * Exposes an OnlineBackup.SynchronizedFile through the IRemoteSynchronizedFileData interface. The
 * service object is stored once, and each property reads its matching field on every call. An
 * implicit conversion lets a SynchronizedFile be passed wherever the adapter is expected.
 */
using JalraNia.RemoteCommunication;
using OnlineBackup = IBardCore.OnlineBackup;


internal sealed class SynchronizedFileAdapter : IRemoteSynchronizedFileData
{

    private readonly OnlineBackup.SynchronizedFile file;

    public SynchronizedFileAdapter(OnlineBackup.SynchronizedFile synchronizedFile)
    {
        file = synchronizedFile;
    }

    public static implicit operator SynchronizedFileAdapter(OnlineBackup.SynchronizedFile synchronizedFile) {
        OnlineBackup.SynchronizedFile result = synchronizedFile;

        return new SynchronizedFileAdapter(result);
    }

    public long Id
    {
        get
        {
            SynchronizedFileAdapter instance = this;

            return instance.file.Id;
        }
    }

    public string Sid
    {
        get
        {
            SynchronizedFileAdapter instance = this;

            // Sid is read from the file's UserSid field, not from a field of the same name.
            return instance.file.UserSid;
        }
    }

    public string Name
    {
        get
        {
            SynchronizedFileAdapter instance = this;

            return instance.file.fName;
        }
    }

    public string IBardPath
    {
        get
        {
            SynchronizedFileAdapter instance = this;

            return instance.file.ibPath;
        }
    }

    public bool IsTwoWaySynchronization
    {
        get {
            SynchronizedFileAdapter instance = this;

            // Two-way synchronization is reported from the Tracked flag, so any tracked file
            // counts as synchronized in both directions.
            return instance.file.Tracked;
        }
    }

}
