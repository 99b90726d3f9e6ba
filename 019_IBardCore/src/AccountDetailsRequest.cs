/*
 * Builds an empty GetAccountDetails request and supplies it wherever that type is expected,
 * through an implicit conversion.
 */
using IBardCore.OnlineBackup;

sealed class AccountDetailsRequest {
    GetAccountDetails request;
    
    public AccountDetailsRequest() {
        request = new GetAccountDetails();
    }
    
    public static implicit operator GetAccountDetails(AccountDetailsRequest wrapper) {
        return wrapper.request;
    }
}
