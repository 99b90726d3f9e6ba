/*
 * Reply base that keeps a list of error strings and an allowed flag, which are filled only when
 * the error code is zero.
 */
using System.Collections.Generic;
using IBardCore.OnlineBackup;

class ErrorCollectionResponse : BackupResponseBase {
    protected ICollection<string> errorList;
    bool isAllowed;
    
    protected ErrorCollectionResponse(IBardWSError error, string[] errors, bool allowed) : base(error) {
        // When the code is non-zero, errorList stays null and GetIsAllowed returns false.
        if (ErrorCode == 0) {
            if (errors != null) {
                errorList = errors;
            } else {
                errorList = new List<string>();
            }
            isAllowed = allowed;
        }
    }
    
    public bool GetIsAllowed() {
        return isAllowed;
    }
}
