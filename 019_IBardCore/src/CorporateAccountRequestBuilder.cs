/// <summary>
/// Builds an IsCorporateAccount request for one user login and hands it out by implicit conversion;
/// a null login leaves the request's field unset.
/// </summary>
internal sealed class CorporateAccountRequestBuilder
{
    private IBardCore.OnlineBackup.IsCorporateAccount request;

    public CorporateAccountRequestBuilder(string userLogin) { request = new IBardCore.OnlineBackup.IsCorporateAccount();
        if (userLogin != null)
            request.userLogin = userLogin;
    }

    public static implicit operator IBardCore.OnlineBackup.IsCorporateAccount(CorporateAccountRequestBuilder builder) {
        return builder.request;
    }
}
