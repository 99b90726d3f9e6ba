using IBardCore.OnlineBackup;

internal sealed class FindUsersRequest
{
    private FindUsers mRequest;

    /// <summary>
    /// Only login goes into the request; email, fname and lname are accepted but not sent.
    /// </summary>
    public FindUsersRequest(string login, string email, string fname, string lname)
    {
        mRequest = new FindUsers();
        mRequest.login = login;
    }

    public static implicit operator FindUsers(FindUsersRequest request)
    {
        return request.mRequest;
    }
}
