/*
 * Builds a GetWebLoginHash request for a login name with an optional integer tag; the tag is set,
 * and its Specified flag turned on, only when a value is given.
 */
using IBardCore.OnlineBackup;

sealed class WebLoginHashRequest {
    GetWebLoginHash request;
    
    public WebLoginHashRequest(int? tag, string loginName) {
        request = new GetWebLoginHash();
        if (tag.HasValue) {
            request.tag = tag.Value;
            request.tagSpecified = true;
        } else {
            request.tagSpecified = false;
        }
        request.LoginName = loginName;
    }
    
    public static implicit operator GetWebLoginHash(WebLoginHashRequest wrapper) {
        return wrapper.request;
    }
}
