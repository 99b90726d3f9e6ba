/*
 * Answers a pipe query for an item's synchronization status. When the profile configuration
 * enables rich visual styles, the request's label is treated as a local path and the user queries
 * report that path's status; otherwise a fixed NotManaged status is returned. Either result is
 * sent as a single holder, produced through CommandBase.ExecuteSafely.
 */
using IBardCore.Communication.Pipes;
using JalraNia;
using JalraNia.Configuration;
using JalraNia.HighLevelLogic;
using RalvoRix.Paths;
using JalraNia.RemoteCommunication;
using Utils;

sealed class ItemStatusProvider : UserQueryBase {
    ProfileConfiguration profileConfiguration;
    
    public ItemStatusProvider(PipeHeaders headers, IUserQueriesFacade userQueries,
        IFileItemData itemData, ProfileConfiguration configuration, ILoggedUserContext userContext) : base(headers, userQueries, itemData, userContext) {
        profileConfiguration = configuration;
    }
    
    PidlStreamHolder[] GetStatus() {
        if (profileConfiguration.UseRichVisualStyles) {
            string localPath = GetContext().GetLabel();
            IExtendedFileStatus status =
                GetUserQueries().GetItemLocalStatus(IBardLocalPath.Wrap(localPath));
            return CommandBase.WrapSingle(new FileStatusHolder(status));
        }
        // With rich styles turned off, no lookup happens, so every item reports NotManaged with
        // the flag set to false.
        return CommandBase.WrapSingle(new FileStatusHolder(new ExtendedFileStatus(
            FileSynchronizationStatus.NotManaged, false)));
    }
    
    public override PidlStreamHolder[] ProcessRequest() {
        return CommandBase.ExecuteSafely(new CommandBase.ResultProducer(GetStatus));
    }
}
