/*
 * Wraps a GetWebLoginHashResponse and keeps its hash only when the error code is zero; otherwise
 * GetHash returns null.
 */
using IBardCore.OnlineBackup;

sealed class WebLoginHashResult : BackupResponseBase {
    string hash;
    
    WebLoginHashResult(GetWebLoginHashResponse response) : base(response.Error) {
        if (ErrorCode == 0) {
            hash = response.hash;
        }
    }
    
    public static implicit operator WebLoginHashResult(GetWebLoginHashResponse response) {
        return new WebLoginHashResult(response);
    }
    
    public string GetHash() {
        return hash;
    }
}
