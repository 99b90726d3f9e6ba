/*
 * Builds an IsTwoWaySync request for one file id and converts implicitly to that request type.
 */
using IBardCore.OnlineBackup;

sealed class TwoWaySyncRequest {
    readonly IsTwoWaySync request;
        
    public TwoWaySyncRequest(long fileId) {
        request = new IsTwoWaySync();
        request.fileId = fileId;
    }
    
    public static implicit operator IsTwoWaySync(TwoWaySyncRequest wrapper) {
        return wrapper.request;
    }
}
