/*
 * Builds a GetRecentlyModifiedDirChildren request for a directory id and a date, with an optional
 * last id.
 */
using System;
using IBardCore.OnlineBackup;

sealed class RecentlyModifiedChildrenRequest {
    GetRecentlyModifiedDirChildren request;
    
    public RecentlyModifiedChildrenRequest(long dirId, DateTime date, long? lastId) {
        request = new GetRecentlyModifiedDirChildren();
        request.dirId = dirId;
        // The date is always marked as specified, while lastId is sent only when a value is given,
        // with its Specified flag set to match.
        request.dateSpecified = true;
        request.date = date;
        if (!lastId.HasValue) {
            request.lastIdSpecified = false;
        } else {
            request.lastIdSpecified = true;
            request.lastId = lastId.Value;
        }
    }
    
    public static implicit operator GetRecentlyModifiedDirChildren(RecentlyModifiedChildrenRequest wrapper) {
        return wrapper.request;
    }
}
