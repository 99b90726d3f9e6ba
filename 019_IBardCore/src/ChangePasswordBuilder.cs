/*
 * Builds an OnlineBackup.ChangePassword request from a plain and an encrypted password. An
 * implicit conversion returns that stored request, so the builder can be passed wherever the
 * request is expected.
 */
using JalraNia.RemoteCommunication;
using OnlineBackup = IBardCore.OnlineBackup;


internal sealed class ChangePasswordBuilder
{

    private OnlineBackup.ChangePassword request;

    public ChangePasswordBuilder(string password, string encryptedPassword)
    {//construct
        request = new OnlineBackup.ChangePassword()
        {
            Password = password,
            epass = encryptedPassword
        };
    }

    public static implicit operator OnlineBackup.ChangePassword(ChangePasswordBuilder builder)
    {
        ChangePasswordBuilder instance = builder;

        return instance.request;
    }

}
