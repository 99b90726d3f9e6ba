internal partial class NotifyingFileStream : System.IO.FileStream {
    /// <summary>
    /// Multicast delegate holding every subscriber; the add and remove methods swap it without a
    /// lock.
    /// </summary>
    private System.EventHandler _dataTransferred;
    public void AddDataTransferredHandler(System.EventHandler handler) {
        System.EventHandler current = _dataTransferred;
        System.EventHandler previous;
        // Combine onto the snapshot and publish it with CompareExchange; if another thread changed
        // the field in between, the returned value differs and the loop retries from it.
        do {
            previous = current;
            System.EventHandler combined = (System.EventHandler)System.Delegate.Combine(previous, handler);
            current = System.Threading.Interlocked.CompareExchange(ref _dataTransferred, combined, previous);
        } while (current != previous);
    }
    public void RemoveDataTransferredHandler(System.EventHandler handler) {
        System.EventHandler current = _dataTransferred;
        System.EventHandler previous;
        // Same retry loop as adding; Delegate.Remove returns null once the last handler is gone,
        // which empties the field.
        do {
            previous = current;
            System.EventHandler remaining = (System.EventHandler)System.Delegate.Remove(previous, handler);
            current = System.Threading.Interlocked.CompareExchange(ref _dataTransferred, remaining, previous);
        } while (current != previous);
    }
    private void OnDataTransferred() {
        // Copying to a local first means a concurrent removal cannot null the field between the
        // check and the call.
        System.EventHandler handler = _dataTransferred;
        if (handler != null) {
            handler(this, System.EventArgs.Empty);
        }
    }
    public override void Write(byte[] buffer, int offset, int count) {
        base.Write(buffer, offset, count);
        // Raised after every write, even one of zero bytes; Read below likewise fires after each
        // read, including the one that returns 0 at end of file.
        OnDataTransferred();
    }
    public override int Read(byte[] buffer, int offset, int count) {
        int read = base.Read(buffer, offset, count);
        OnDataTransferred();
        return read;
    }
}
