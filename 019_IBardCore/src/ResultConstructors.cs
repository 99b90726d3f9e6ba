using System;
using System.Collections.Generic;
using IBardCore.OnlineBackup;

// The constructor halves of the partial result classes: each takes its service reply and hands the
// error and the reply's content to its base.

internal sealed partial class DirChildIdsResult
{
    private DirChildIdsResult(GetDirChildIdsResponse response) : base(response.err, response.idsListPart) { }
}

internal sealed partial class SynchronizeRootsResult
{
    private SynchronizeRootsResult(GetSynchronizeRootsResponse response) : base(response.err, response.iBardSynchronizedFilesListPart) { }
}

internal sealed partial class SharingUsersResult
{
    private SharingUsersResult(GetUsersSharingWithResponse response)
        : base(response.Error, response.userLoginsListPart != null ? response.userLoginsListPart.ul : null,
               response.userLoginsListPart != null && response.userLoginsListPart.lastPart) { }
}

internal sealed partial class UsersSharingResult
{
    private UsersSharingResult(GetUsersSharingByResponse response)
        : base(response.Error, response.userLoginsListPart != null ? response.userLoginsListPart.ul : null,
               response.userLoginsListPart != null && response.userLoginsListPart.lastPart) { }
}

internal partial class SubuserListResult
{
    protected SubuserListResult(IBardWSError error, string[] users, bool lastPart) : base(error, users, lastPart) { }
}

internal partial class GroupListResult
{
    protected GroupListResult(IBardWSError error, string[] groups) : base(error, groups, true) { }
}

internal sealed partial class AccountGroupsResult
{
    private AccountGroupsResult(GetAccountGroupsResponse response) : base(response.err, response.AccountGroups) { }
}

internal sealed partial class AccountSubusersResult
{
    private AccountSubusersResult(IBardWSError error, string[] subusers) : base(error, subusers, true) { }
}

internal sealed partial class RidResult
{
    private RidResult(GetRidResponse response) : base(response.err)
    {
        if (ErrorCode == 0 && response.getRidResult != null)
            SetRid(response.getRidResult.Value);
    }
}

internal sealed partial class RegulationsResult
{
    private RegulationsResult(CheckRegulationsResponse response) : base(response.err) { }
}

internal sealed partial class PasswordChangeResult
{
    private PasswordChangeResult(ChangePasswordResponse response) : base(response.err) { }
}

internal sealed partial class SendInvitationResult
{
    private SendInvitationResult(SendInvitationResponse response) : base(response.Error) { }
}

internal sealed partial class DatabaseFileResult
{
    private DatabaseFileResult(IsDatabaseFileResponse response) : base(response.Error, response.ReturnValue) { }
}

internal sealed partial class TwoWaySyncResult
{
    private TwoWaySyncResult(IsTwoWaySyncResponse response) : base(response.Error, response.ReturnValue) { }
}

internal sealed partial class SynchronizationRootResult
{
    private SynchronizationRootResult(IsSynchronizationRootResponse response) : base(response.Error, response.ReturnValue) { }
}

internal sealed partial class CorporateAccountResult
{
    private CorporateAccountResult(IsCorporateAccountResponse response) : base(response.Error, response.ReturnValue) { }
}

internal sealed partial class IsSharedToWriteResult
{
    private IsSharedToWriteResult(IsSharedToWriteResponse response) : base(response.Error, response.ReturnValue) { }
}

internal sealed partial class DescendantSyncResult
{
    private DescendantSyncResult(HasSynchronizedDescendantResponse response) : base(response.Error, response.ReturnValue) { }
}

internal sealed partial class SharedToWriteResult
{
    private SharedToWriteResult(HasDescendantSharedToWriteResponse response) : base(response.Error, response.ReturnValue) { }
}

internal sealed partial class DatabaseBackupFileResult
{
    private DatabaseBackupFileResult(GetDatabaseBackupFileResponse response) : base(response.err)
    {
        if (ErrorCode == 0 && response.ret != null)
            SetDatabaseFile(new IBardCore.Communication.WebServices.Wrappers.IBardDatabaseFileWrapper(response.ret));
    }
}

internal sealed partial class DescendantSyncRootsResult
{
    private DescendantSyncRootsResult(GetDescendantSyncRootsResponse response) : base(response.err, response.pathsListPart) { }
}

internal sealed partial class DirChildrenResult
{
    private DirChildrenResult(GetDirChildrenResponse response) : base(response.err, response.filesListPart) { }
}

internal sealed partial class RecentlyModifiedResult
{
    private RecentlyModifiedResult(GetRecentlyModifiedDirChildrenResponse response) : base(response.err, response.filesListPart) { }
}

internal sealed partial class SharedRootsResponse
{
    private SharedRootsResponse(GetRootsSharedWithUserResponse response) : base(response.err, response.filesListPart) { }
}

internal sealed partial class SharedRootsResult
{
    private SharedRootsResult(GetRootsSharedByUserResponse response) : base(response.err, response.filesListPart) { }
}

internal sealed partial class DirLastChildRemovalDate
{
    private DirLastChildRemovalDate(GetDirLastChildRemovalDateResponse response) : base(response.err, response.date) { }
}

internal sealed partial class FileResult
{
    private FileResult(GetFileResponse response) : base(response.err, response.file) { }
}

internal sealed partial class RootDirWrapper
{
    private RootDirWrapper(GetRootDirResponse response) : base(response.err, response.file) { }
}

internal sealed partial class SharedRootsSyncResult
{
    private SharedRootsSyncResult(GetRootSharedByUserByFileNameResponse response)
        : base(response.err, response.root != null ? MarkNotSynchronized(response.root) : null) { }
}

internal sealed partial class FileSharingInfoResult
{
    private FileSharingInfoResult(GetFileSharingInfoResponse response) : base(response.err, response.privilegesListPart) { }
}

internal sealed partial class FileVersionsResult
{
    private FileVersionsResult(GetFileVersionsResponse response) : base(response.err, response.versionsListPart) { }
}

internal sealed partial class ValueHolder<T>
{
    public ValueHolder(IBardWSError error, T value) : base(error)
    {
        SetStoredValue(value);
    }
}

internal sealed partial class InvalidSessionException
{
    public InvalidSessionException(IBardCore.Communication.WebServices.IResponseWrapper response)
        : base(GetErrorMessage((IBardCore.Communication.WebServices.ExceptionCode)response.ErrorCode)) { }

    private InvalidSessionException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        : base(info, context) { }
}
