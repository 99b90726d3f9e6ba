/*
 * Root of the shell request handlers: it stores the request stream, pipe headers and logged user
 * context, and maps PipeRequestHandlerBase.Invoke onto the typed Handle that each subclass
 * implements. CatchElementNotFoundException runs a handler body and turns file-system exceptions
 * into a single ExceptionResponse carrying an error code, so query handlers reply with an error
 * instead of throwing.
 */
using System;
using IBardCore.Communication.Pipes;
using IBardCore.Communication.Shell.Messages;
using JalraNia.FunctionalSubsystems.Exceptions;
using JalraNia.HighLevelLogic;
using Utils;

namespace IBardCore.Communication.Shell.RequestHandlers
{
    internal abstract class BasicRequestHandler : PipeRequestHandlerBase
    {
        private readonly IRequestStream _requestData;
        private readonly PipeHeaders _headers;

        protected readonly ILoggedUserContext _loggedUserContext;

        protected IRequestStream RequestData
        {
            get { return _requestData; }
        }
        protected PipeHeaders PipeHeaders
        {
            get { return _headers; }
        }

        public abstract BasicResponse[] Handle();

        public override PidlStreamHolder[] Invoke()
        {
            // The BasicResponse array is returned as a PidlStreamHolder array, which is allowed
            // because BasicResponse derives from PidlStreamHolder.
            return Handle();
        }

        public BasicRequestHandler(PipeHeaders headers, IRequestStream requestData, ILoggedUserContext loggedUserContext)
        {
            _requestData = requestData;
            _headers = headers;
            _loggedUserContext = loggedUserContext;
        }

        internal delegate BasicResponse[] HandleCallback();
        protected static BasicResponse[] WrapSingleResponse(BasicResponse response)
        {
            return new BasicResponse[] { response };
        }
        /// <summary>
        /// The catch clauses are tried top to bottom, so a type listed earlier takes priority over
        /// a later one; the last clause turns any other exception into Unknown.
        /// </summary>
        protected static BasicResponse[] CatchElementNotFoundException(HandleCallback handler)
        {
            try
            {
                return handler();
            }
            catch (ParentNotFoundException)
            {
                return WrapSingleResponse(
                    new ExceptionResponse(RequestErrorCodes.SpecifiedDirectoryNotExists)
                );
            }
            catch (FileSystemElementIsNotDirectory)
            {
                return WrapSingleResponse(
                    new ExceptionResponse(RequestErrorCodes.SpecifiedDirectoryNotExists)
                );
            }
            catch (FileSystemElementNotFoundException)
            {
                return WrapSingleResponse(
                    new ExceptionResponse(RequestErrorCodes.FileNotExists)
                );
            }
            catch (JalraNia.FunctionalSubsystems.CachedFileSystem.Exceptions.CannotRetrieveFolderDataException e)
            {
                // Only an inner exception whose message equals that exact text maps to
                // AccessDenied; any other inner exception, or none at all, gives Unknown.
                if (e.InnerException != null)
                {
                    if (e.InnerException.Message == "Blad WS: AccessDenied")
                    {
                        return WrapSingleResponse(
                            new ExceptionResponse(RequestErrorCodes.AccessDenied)
                        );
                    }
                    else
                    {
                        return WrapSingleResponse(
                            new ExceptionResponse(RequestErrorCodes.Unknown)
                        );
                    }
                }
                else
                {
                    return WrapSingleResponse(
                        new ExceptionResponse(RequestErrorCodes.Unknown)
                    );
                }
            }
            catch (Exception e)
            {
                // Only this fallback logs the exception; the mapped cases above return their code
                // without logging.
                Logger.WriteException(e);
                return WrapSingleResponse(
                    new ExceptionResponse(RequestErrorCodes.Unknown)
                );
            }
        }
    }
}
