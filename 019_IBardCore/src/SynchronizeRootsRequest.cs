/*
 * Builds a GetSynchronizeRoots request from a session id and an optional last id, and converts
 * implicitly to that request type.
 */
using IBardCore.OnlineBackup;

sealed class SynchronizeRootsRequest {
    GetSynchronizeRoots request;
    
    public SynchronizeRootsRequest(string sessionId, long? lastId) {
        request = new GetSynchronizeRoots();
        request.usid = sessionId;
        // With no last id, lastIdSpecified stays false and lastId keeps its default value.
        if (!lastId.HasValue) {
            request.lastIdSpecified = false;
        } else {
            request.lastIdSpecified = true;
            request.lastId = lastId.Value;
        }
    }
    
    public static implicit operator GetSynchronizeRoots(SynchronizeRootsRequest wrapper) {
        return wrapper.request;
    }
}
