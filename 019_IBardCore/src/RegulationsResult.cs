/*
 * Converts a CheckRegulationsResponse implicitly into a RegulationsResult and holds a regulations
 * text that is set and read through plain accessors.
 */
using IBardCore.OnlineBackup;

sealed partial class RegulationsResult : BackupResponseBase {
    string regulationsText;
    
    public string GetRegulationsText() {
        return regulationsText;
    }
    
    public void SetRegulationsText(string text) {
        regulationsText = text;
    }
    
    public static implicit operator RegulationsResult(CheckRegulationsResponse response) {
        return new RegulationsResult(response);
    }
}
