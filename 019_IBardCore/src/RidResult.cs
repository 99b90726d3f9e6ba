internal sealed partial class RidResult : BackupResponseBase {
    /// <summary>
    /// Stays null until SetRid stores a value.
    /// </summary>
    private string rid;
    public string GetRid() {
        return rid;
    }
    private void SetRid(string value) {
        rid = value;
    }
    /// <summary>
    /// Lets a GetRidResponse be used directly where a RidResult is expected.
    /// </summary>
    public static implicit operator RidResult(IBardCore.OnlineBackup.GetRidResponse response) {
        return new RidResult(response);
    }
}
