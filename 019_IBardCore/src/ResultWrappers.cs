using System;
using System.Collections.Generic;
using IBardCore.OnlineBackup;
using IBardCore.Communication.WebServices.Wrappers;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.RemoteCommunication;

// Request builders and result classes Consumer uses that no first-commit file declares, written in
// the style of the builders and results beside them.

internal sealed class DirChildrenRequest
{
    private readonly GetDirChildren request;

    public DirChildrenRequest(long dirId, long? lastId)
    {
        request = new GetDirChildren();
        request.dirId = dirId;
        request.lastIdSpecified = lastId.HasValue;
        if (lastId.HasValue)
            request.lastId = lastId.Value;
    }

    public static implicit operator GetDirChildren(DirChildrenRequest builder)
    {
        return builder.request;
    }
}

internal sealed class FileVersionsRequest
{
    private readonly GetFileVersions request;

    public FileVersionsRequest(long fileId, long? lastId)
    {
        request = new GetFileVersions();
        request.fileId = fileId;
        request.lastIdSpecified = lastId.HasValue;
        if (lastId.HasValue)
            request.lastId = lastId.Value;
    }

    public static implicit operator GetFileVersions(FileVersionsRequest builder)
    {
        return builder.request;
    }
}

internal sealed class UsersSharingWithRequest
{
    private readonly GetUsersSharingWith request;

    public UsersSharingWithRequest(string lastLogin)
    {
        request = new GetUsersSharingWith();
        request.lastLogin = lastLogin;
    }

    public static implicit operator GetUsersSharingWith(UsersSharingWithRequest builder)
    {
        return builder.request;
    }
}

internal sealed class SharedToWriteRequest
{
    private readonly IsSharedToWrite request;

    public SharedToWriteRequest(long fileId)
    {
        request = new IsSharedToWrite { fileId = fileId };
    }

    public static implicit operator IsSharedToWrite(SharedToWriteRequest builder)
    {
        return builder.request;
    }
}

internal sealed class DescendantSyncRootsRequest
{
    private readonly GetDescendantSyncRoots request;

    public DescendantSyncRootsRequest(string dirPath, string lastPath)
    {
        request = new GetDescendantSyncRoots();
        request.dirIBardPath = dirPath;
        request.lastPath = lastPath;
    }

    public static implicit operator GetDescendantSyncRoots(DescendantSyncRootsRequest builder)
    {
        return builder.request;
    }
}

internal sealed class UserMessageRequest
{
    private readonly GetUserMessage request;

    public UserMessageRequest(string lang)
    {
        request = new GetUserMessage { lang = lang };
    }

    public static implicit operator GetUserMessage(UserMessageRequest builder)
    {
        return builder.request;
    }
}

internal sealed class FindTextWrapper
{
    private readonly FindText request;

    public FindTextWrapper(long[] parentIds, string text)
    {
        request = new FindText { pid = parentIds, text = text };
    }

    public static implicit operator FindText(FindTextWrapper builder)
    {
        return builder.request;
    }
}

internal sealed class GetURLsByLangWrapper
{
    private readonly GetUrlsDictByLang request;

    public GetURLsByLangWrapper(string lang, string product)
    {
        request = new GetUrlsDictByLang { lang = lang, product = product };
    }

    public static implicit operator GetUrlsDictByLang(GetURLsByLangWrapper builder)
    {
        return builder.request;
    }
}

/// <summary>
/// The URL dictionary of the reply as URLsWrapper; entries are read only on success.
/// </summary>
internal sealed class GetURLsByLangResponseWrapper : BackupResponseBase
{
    private readonly Dictionary<string, string> urls = new Dictionary<string, string>();

    private GetURLsByLangResponseWrapper(GetUrlsDictByLangResponse response) : base(response.Error)
    {
        if (ErrorCode == 0 && response.Dictionary != null && response.Dictionary.dict != null)
        {
            foreach (xmlStringToStringDictionaryEntry entry in response.Dictionary.dict)
                urls[entry.key] = entry.value;
        }
    }

    public static implicit operator GetURLsByLangResponseWrapper(GetUrlsDictByLangResponse response)
    {
        return new GetURLsByLangResponseWrapper(response);
    }

    public IURLs GetUrls()
    {
        return (URLsWrapper)urls;
    }
}

/// <summary>
/// The credentials of the reply (e-mail and login); they stay null after an error.
/// </summary>
internal sealed class UserCredentialsResult : BackupResponseBase
{
    private readonly ClientCredentialsWrapper credentials;

    private UserCredentialsResult(GetUserCredentialsResponse response) : base(response.Error)
    {
        if (ErrorCode == 0)
        {
            if (response.Credential == null)
                throw new ArgumentException("response");
            credentials = new ClientCredentialsWrapper(response.Credential.e, response.Credential.l);
        }
    }

    public static implicit operator UserCredentialsResult(GetUserCredentialsResponse response)
    {
        return new UserCredentialsResult(response);
    }

    public IWSClientCredentials GetCredentials()
    {
        return credentials;
    }
}

/// <summary>
/// The files found by a text search, as wrappers; empty after an error.
/// </summary>
internal sealed class FoundFilesResult : BackupResponseBase
{
    private readonly ICollection<IRemoteFileData> files = new List<IRemoteFileData>();

    private FoundFilesResult(FindTextResponse response) : base(response.err)
    {
        if (ErrorCode == 0 && response.file != null)
        {
            foreach (FileV2 file in response.file)
                files.Add((IBardFileWrapper)file);
        }
    }

    public static implicit operator FoundFilesResult(FindTextResponse response)
    {
        return new FoundFilesResult(response);
    }

    public ICollection<IRemoteFileData> GetFiles()
    {
        return files;
    }
}

/// <summary>
/// The revisions whose server value differs from the ones sent.
/// </summary>
internal sealed class RevisionDifferencesResult : BackupResponseBase
{
    private readonly FileRevision[] revisions;

    public RevisionDifferencesResult(IBardWSError error, FileRevision[] differences) : base(error)
    {
        revisions = differences;
    }

    public FileRevision[] GetRevisions()
    {
        return revisions;
    }
}

/// <summary>
/// A file id and revision from the service as IFileRevision; an unspecified value is null.
/// </summary>
internal sealed class FileRevisionWrapper : IFileRevision
{
    private readonly FileRevision revision;

    public FileRevisionWrapper(FileRevision revision)
    {
        this.revision = revision;
    }

    public long? FileId
    {
        get { return revision.fSpecified ? (long?)revision.f : null; }
    }

    public int? Revision
    {
        get { return revision.rSpecified ? (int?)revision.r : null; }
    }
}

/// <summary>
/// One date from a reply.
/// </summary>
internal abstract class DateResultBase : BackupResponseBase
{
    private readonly DateTime date;

    protected DateResultBase(IBardWSError error, DateTime date) : base(error)
    {
        this.date = date;
    }

    public DateTime GetDate()
    {
        return date;
    }
}

/// <summary>
/// One page of synchronization root paths below a directory.
/// </summary>
internal abstract class SyncRootsResultBase : BackupResponseBase
{
    private readonly ICollection<string> roots = new List<string>();
    private readonly bool isLastPart;

    protected SyncRootsResultBase(IBardWSError error, IBardPathListPart part) : base(error)
    {
        if (ErrorCode == 0 && part != null)
        {
            if (part.path != null)
                foreach (string path in part.path)
                    roots.Add(path);
            isLastPart = part.lastPart;
        }
    }

    public ICollection<string> GetRoots()
    {
        return roots;
    }

    public bool IsLastPart()
    {
        return isLastPart;
    }
}

/// <summary>
/// One page of the users a file is shared with and their privileges.
/// </summary>
internal abstract class SharingInfoResultBase : BackupResponseBase
{
    private readonly ICollection<UserFilePrivilegesWrapper> privileges = new List<UserFilePrivilegesWrapper>();
    private readonly bool isLastPart;

    protected SharingInfoResultBase(IBardWSError error, UserFilePrivilegesListPart part) : base(error)
    {
        if (ErrorCode == 0 && part != null)
        {
            if (part.ufp != null)
                foreach (UserFilePrivileges privilege in part.ufp)
                    privileges.Add(privilege);
            isLastPart = part.lastPart;
        }
    }

    public ICollection<UserFilePrivilegesWrapper> GetPrivileges()
    {
        return privileges;
    }

    public bool IsLastPart()
    {
        return isLastPart;
    }
}
