/*
 * Base classes for read-only shell queries. QueryHandler stores the queries facade.
 * BasicElementDescriptorRequestHandler fixes the flow for queries about one element: it reads a
 * full internal path, fetches its descriptor and wraps the single reply that a subclass builds
 * from it. GetEncryptionAlgorithmHandler is one such subclass and replies with the descriptor's
 * encryption type.
 */
using RalvoRix.Paths;
using IBardCore.Communication.Pipes;
using IBardCore.Communication.Shell.Messages;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.FunctionalSubsystems.Exceptions;
using JalraNia.HighLevelLogic;
using Language;
using Utils;

namespace IBardCore.Communication.Shell.RequestHandlers
{
    internal abstract class QueryHandler : BasicRequestHandler
    {
        private readonly IUserQueriesFacade _userQueriesFacade;
        protected IUserQueriesFacade UserQueriesFacade
        {
            get { return _userQueriesFacade; }
        }

        public QueryHandler(PipeHeaders headers, IUserQueriesFacade userQueriesFacade, IRequestStream requestStream, ILoggedUserContext loggedUserContext)
            :base(headers, requestStream, loggedUserContext)
        {
            _userQueriesFacade = userQueriesFacade;
        }
    }

    internal abstract class BasicElementDescriptorRequestHandler : QueryHandler
    {
        /// <summary>
        /// Subclasses build one reply from the descriptor; exceptions they throw are mapped by
        /// CatchElementNotFoundException in the same way as lookup failures.
        /// </summary>
        protected abstract BasicResponse RawHandle(IExtendedElementDescriptor elementDescriptor);

        protected BasicElementDescriptorRequestHandler(
            PipeHeaders headers,
            IUserQueriesFacade userQueriesFacade,
            IRequestStream requestData,
            ILoggedUserContext loggedUserContext
            )
            :base(headers, userQueriesFacade, requestData, loggedUserContext)
        { }

        public override BasicResponse[] Handle()
        {
            return CatchElementNotFoundException(delegate
            {
                // The path is read inside the wrapper, so a failure while reading it also becomes
                // an error reply rather than an exception.
                InternalPath internalPath = RequestData.ReadFullInternalIdPath();
                IExtendedElementDescriptor elementDescriptor = UserQueriesFacade.GetElementDescriptor(internalPath);

                return WrapSingleResponse(RawHandle(elementDescriptor));
            });
        }
    }

    internal class GetEncryptionAlgorithmHandler : BasicElementDescriptorRequestHandler
    {
        public GetEncryptionAlgorithmHandler(
            PipeHeaders headers,
            IUserQueriesFacade userQueriesFacade,
            IRequestStream requestStream, 
            ILoggedUserContext loggedUserContext
        )
            : base(headers, userQueriesFacade, requestStream, loggedUserContext)
        {
        }

        protected override BasicResponse RawHandle(IExtendedElementDescriptor elementDescriptor)
        {
            // GetEncryptionAlgorithmResponse sends the type as a single byte.
            return new GetEncryptionAlgorithmResponse(elementDescriptor.EncryptionAlgorithm);
        }
    }
}
