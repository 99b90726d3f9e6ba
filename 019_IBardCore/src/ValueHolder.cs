internal sealed partial class ValueHolder<T> : BackupResponseBase
{
    /// <summary>
    /// Holds a value of type T that callers read and overwrite freely.
    /// </summary>
    private T storedValue;

    public T GetStoredValue() { return storedValue; }

    public void SetStoredValue(T value) { storedValue = value; }
}
