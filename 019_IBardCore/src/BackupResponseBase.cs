/*
 * Common base for service replies. It copies the error part of a reply into read-only properties:
 * the code, the description, an optional Guid parsed from the error's uuid, and a dictionary of
 * the error's parameters.
 */
using System;
using System.Collections.Generic;
using IBardCore.Communication.WebServices;
using IBardCore.OnlineBackup;

abstract class BackupResponseBase : IResponseWrapper {
    int errorCode;
    string errorDescription;
    Guid? errorGuid;
    Dictionary<string, string> parameters;
    
    protected BackupResponseBase(IBardWSError error) {
        errorCode = error.code;
        errorDescription = error.desc;
        SetParams(new Dictionary<string, string>());
        // A missing uuid leaves ErrorGuid null, and a uuid that is not a valid Guid string makes
        // the Guid constructor throw.
        if (error.uuid != null) {
            errorGuid = new Guid(error.uuid);
        } else {
            errorGuid = null;
        }
        if (error.@params != null) {
            foreach (var entry in error.@params) {
                // Dictionary.Add throws on a repeated key, so an error whose parameters repeat a
                // key makes the constructor fail.
                Params.Add(entry.key, entry.value);
            }
        }
    }
    
    public int ErrorCode {
        get { return errorCode; }
    }
    
    public string ErrorDescription {
        get { return errorDescription; }
    }
    
    public Guid? ErrorGuid {
        get { return errorGuid; }
    }
    
    public Dictionary<string, string> Params {
        get { return parameters; }
    }
    
    void SetParams(Dictionary<string, string> value) {
        parameters = value;
    }
}
