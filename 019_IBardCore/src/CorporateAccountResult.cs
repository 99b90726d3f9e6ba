/*
 * Lets an IsCorporateAccountResponse be used directly wherever a CorporateAccountResult is
 * expected.
 */
using IBardCore.OnlineBackup;

internal sealed partial class CorporateAccountResult : FlaggedResultBase
{
    public static implicit operator CorporateAccountResult(IsCorporateAccountResponse response)
    {
        return new CorporateAccountResult(response);
    }
}
