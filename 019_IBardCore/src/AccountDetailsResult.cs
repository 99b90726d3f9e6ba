/*
 * Wraps a GetAccountDetailsResponse as a BackupResponseBase result created by implicit conversion;
 * the base keeps the error, and on error code zero the account is kept and must be present.
 */
using System;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using IBardCore.OnlineBackup;
using IBardCore.Communication.WebServices.Wrappers;

internal sealed class AccountDetailsResult : BackupResponseBase
{
    private IBardAccountWrapper account;

    private AccountDetailsResult(GetAccountDetailsResponse response) : base(response.err)
    {
        if (base.ErrorCode == 0)
        {
            account = response.account;
            // The null check runs after the assignment, so a success response without an account
            // throws ArgumentException instead of leaving Account() null.
            if (response.account == null)
            {
                throw new ArgumentException(StringResolver.GetString(627447073));
            }
        }
    }

    public static implicit operator AccountDetailsResult(GetAccountDetailsResponse response)
    {
        return new AccountDetailsResult(response);
    }

    public IBardAccountWrapper Account()
    {
        return account;
    }
}
