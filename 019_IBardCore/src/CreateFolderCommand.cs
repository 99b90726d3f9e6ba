/*
 * Creates an unencrypted folder for a pipe request. The parent path and folder name come from the
 * request item data, and the logic layer creates the folder. The outcome is one CreateFolderResult
 * status or, for unexpected errors, an ErrorItem.
 */
using System;
using System.IO;
using SCFS = JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.FunctionalSubsystems.Crypt;
using JalraNia.FunctionalSubsystems.Exceptions;
using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.Exceptions;
using JalraNia.RemoteCommunication.Exceptions.RSyncExceptions;
using Utils;

internal sealed class CreateFolderCommand : CommandHandlerBase
{
    public CreateFolderCommand(IBardCore.Communication.Pipes.PipeHeaders headers, JalraNia.HighLevelLogic.IUserActionsFacade actions, JalraNia.HighLevelLogic.IUserQueriesFacade queries, IFileItemData itemData, Utils.ILoggedUserContext userContext)
        : base(headers, actions, queries, itemData, userContext)
    {
    }

    private PidlStreamHolder[] CreateFolderCore()
    {
        SCFS::InternalPath path = GetContext().GetPath();
        string name = GetContext().GetLabel();
        PidlStreamHolder[] result = new PidlStreamHolder[1];
        try
        {
            // EncryptionType.None is fixed here; the request supplies no encryption choice.
            GetLogic().CreateFolder(path, name, EncryptionType.None);
            result[0] = new CreateFolderResult(CreateFolderStatus.Created);
        }
        catch (InvalidFolderNameException)
        {
            // Expected failures are answers rather than errors: each maps to a status, and nothing
            // is logged.
            result[0] = new CreateFolderResult(CreateFolderStatus.InvalidName);
        }
        catch (PathTooLongException)
        {
            result[0] = new CreateFolderResult(CreateFolderStatus.PathTooLong);
        }
        catch (RemoteElementAlreadyExistException)
        {
            // The remote duplicate and the local existing-file exceptions both map to
            // AlreadyExists, so the client cannot tell them apart.
            result[0] = new CreateFolderResult(CreateFolderStatus.AlreadyExists);
        }
        catch (FileAlreadyExistsException)
        {
            result[0] = new CreateFolderResult(CreateFolderStatus.AlreadyExists);
        }
        catch (AddToSynchronizedDirectoryException)
        {
            result[0] = new CreateFolderResult(CreateFolderStatus.InsideSynchronizedDirectory);
        }
        catch (Exception ex)
        {
            // This catch takes every other exception, so ExecuteSafely's mappings are not reached
            // by CreateFolder failures; the exception message goes back to the client.
            Logger.WriteException(loggedUser, ex);
            result[0] = new ErrorItem(ResponseCode.UnknownError, ex.Message);
        }
        return result;
    }

    public override PidlStreamHolder[] ProcessRequest()
    {
        return CommandBase.ExecuteSafely(new CommandBase.ResultProducer(CreateFolderCore));
    }
}
