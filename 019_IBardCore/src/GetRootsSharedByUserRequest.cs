/*
 * Wraps a GetRootsSharedByUser message built from a user login and an optional last id, and
 * converts implicitly to that message.
 */
using System;
using IBardCore.OnlineBackup;

internal sealed class GetRootsSharedByUserRequest
{
    private GetRootsSharedByUser mRequest;

    public GetRootsSharedByUserRequest(string userLogin, System.Nullable<long> lastId)
    {
        mRequest = new GetRootsSharedByUser();
        mRequest.userLogin = userLogin;
        // A null lastId clears lastIdSpecified and leaves lastId unset.
        if ((lastId.HasValue == true))
        {
            mRequest.lastIdSpecified = true;
            mRequest.lastId = lastId.Value;
        }
        else
        {
            mRequest.lastIdSpecified = false;
        }
    }

    public static implicit operator GetRootsSharedByUser(GetRootsSharedByUserRequest request)
    {
        return request.mRequest;
    }
}
