/*
 * Holds a Context and lets a Context convert implicitly into the wrapper; GetContext returns the
 * held value.
 */
using IBardCore.OnlineBackup;

sealed class BackupContextWrapper {
    Context context;
    
    public BackupContextWrapper(Context value) {
        context = value;
    }
    
    public static implicit operator BackupContextWrapper(Context value) {
        return new BackupContextWrapper(value);
    }
    
    internal Context GetContext() {
        return context;
    }
}
