/*
 * Builds a HasSynchronizedDescendant request that carries the given directory path, and converts
 * implicitly to that request type wherever one is expected.
 */
using IBardCore.OnlineBackup;

sealed class DescendantCheckRequest {
    HasSynchronizedDescendant request;
    
    public DescendantCheckRequest(string dirPath) {
        request = new HasSynchronizedDescendant();
        request.dirIBardPath = dirPath;
    }
    
    public static implicit operator HasSynchronizedDescendant(DescendantCheckRequest wrapper) {
        return wrapper.request;
    }
}
