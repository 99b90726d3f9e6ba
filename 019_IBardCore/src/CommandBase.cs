/*
 * Base for pipe request handlers that answer with an array of PidlStreamHolder items. Invoke
 * forwards to the subclass's ProcessRequest. The constructor stores the request item data, pipe
 * headers and logged user for subclasses. ExecuteSafely runs a ResultProducer and turns known
 * file-system exceptions into one ErrorItem with a ResponseCode.
 */
using System;
using System.Diagnostics;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.FunctionalSubsystems.CachedFileSystem.Exceptions;
using JalraNia.FunctionalSubsystems.Exceptions;
using Utils;
using IBardCore.Communication.Pipes;

internal abstract class CommandBase : PipeRequestHandlerBase
{
    private readonly IFileItemData context;
    private readonly PipeHeaders pipeHeaders;
    protected readonly ILoggedUserContext loggedUser;

    public abstract PidlStreamHolder[] ProcessRequest();

    public override PidlStreamHolder[] Invoke()
    {
        return ProcessRequest();
    }

    public CommandBase(PipeHeaders headers, IFileItemData itemData, ILoggedUserContext user)
    {
        context = itemData;
        pipeHeaders = headers;
        loggedUser = user;
    }

    [DebuggerStepThrough()]
    protected IFileItemData GetContext()
    {
        return context;
    }

    protected PipeHeaders GetPipeHeaders()
    {
        return pipeHeaders;
    }

    protected static PidlStreamHolder[] WrapSingle(PidlStreamHolder item)
    {
        PidlStreamHolder[] result = new PidlStreamHolder[1];
        result[0] = item;
        return result;
    }

    /// <summary>
    /// Catch clauses are tried top to bottom. A FileSystemElementNotFoundException, for example,
    /// becomes one ErrorItem with ElementNotFound and no message, while any unlisted exception is
    /// logged and its message is sent back with UnknownError.
    /// </summary>
    protected static PidlStreamHolder[] ExecuteSafely(ResultProducer producer)
    {
        PidlStreamHolder[] result;
        try
        {
            result = producer();
        }
        catch (ParentNotFoundException)
        {
            result = WrapSingle(new ErrorItem(ResponseCode.InvalidParent, null));
        }
        catch (FileSystemElementIsNotDirectory)
        {
            result = WrapSingle(new ErrorItem(ResponseCode.InvalidParent, null));
        }
        catch (FileSystemElementNotFoundException)
        {
            result = WrapSingle(new ErrorItem(ResponseCode.ElementNotFound, null));
        }
        catch (CannotRetrieveFolderDataException ex)
        {
            // ParentFolderNotExists is chosen only when the inner exception's message equals a
            // resolved resource string exactly; a missing inner exception or any other message
            // gives UnknownError.
            if (ex.InnerException != null)
            {
                if (ex.InnerException.Message == StringResolver.GetString(627456459))
                {
                    result = WrapSingle(new ErrorItem(ResponseCode.ParentFolderNotExists, null));
                }
                else
                {
                    result = WrapSingle(new ErrorItem(ResponseCode.UnknownError, null));
                }
            }
            else
            {
                result = WrapSingle(new ErrorItem(ResponseCode.UnknownError, null));
            }
        }
        catch (Exception ex)
        {
            Logger.WriteException(ex);
            result = WrapSingle(new ErrorItem(ResponseCode.UnknownError, ex.Message));
        }
        return result;
    }

    /// <summary>
    /// Signature of the work ExecuteSafely wraps; subclasses pass a private method that returns
    /// their response items.
    /// </summary>
    internal delegate PidlStreamHolder[] ResultProducer();
}
