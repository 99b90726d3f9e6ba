using IBardCore.OnlineBackup;

internal sealed class FindUsersRequest
{
    private FindUsers mRequest;

    /// <summary>
    /// Login, name, surname and city all go into the request.
    /// </summary>
    public FindUsersRequest(string login, string name, string surname, string city)
    {
        mRequest = new FindUsers();
        mRequest.login = login;
        mRequest.name = name;
        mRequest.surname = surname;
        mRequest.city = city;
    }

    public static implicit operator FindUsers(FindUsersRequest request)
    {
        return request.mRequest;
    }
}
