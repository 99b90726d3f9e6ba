/*
 * Wraps a GetNewestLangVersion message for one language and converts implicitly to the message it
 * built.
 */
using IBardCore.OnlineBackup;

internal sealed class NewestLangVersionRequest
{
    private GetNewestLangVersion mRequest;

    public NewestLangVersionRequest(string lang)
    {
        mRequest = new GetNewestLangVersion();
        mRequest.lang = lang;
    }

    public static implicit operator GetNewestLangVersion(NewestLangVersionRequest request)
    {
        return request.mRequest;
    }
}
