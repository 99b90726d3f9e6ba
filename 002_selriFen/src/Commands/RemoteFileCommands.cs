using System;
using System.Collections.Generic;
using JalraNia.FunctionalSubsystems;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.GUI;
using Utils.Threading;

namespace selriFen.Commands
{
    /// <summary>
    /// The remote file commands of a view, by tag. They share the facades, the thread pool they run
    /// on, the pending-commands queue and the function that gives the descriptor of their parameter.
    /// </summary>
    public class RemoteFileCommands
    {
        private readonly Dictionary<RemoteFileCommandTag, RemoteFileCommand> _commands = new Dictionary<RemoteFileCommandTag, RemoteFileCommand>();

        public RemoteFileCommands(ITaskManagementFacade tasksFacade, ISynchronizationDatabase synchronizationDatabase,
                                  IUserActionsFacade userActionsFacade, IUserQueriesFacade userQueriesFacade,
                                  IGuiProvider guiProvider, Func<object, RemoteFileGroupDescriptor> getRemoteFileDescriptorFunc)
        {
            TasksFacade = tasksFacade;
            SynchronizationDatabase = synchronizationDatabase;
            UserActionsFacade = userActionsFacade;
            UserQueriesFacade = userQueriesFacade;
            GuiProvider = guiProvider;
            GetRemoteFileDescriptorFunc = getRemoteFileDescriptorFunc;
            CommandsThreadPool = new SimpleThreadPool("RemoteFileCommands", 1, 10);
            ExecutedCommands = new Queue<RemoteFileCommand>();
            AlwaysCanExecuteDescriptor = new RemoteFileGroupDescriptor(null, new RemoteFileDescriptor[0], null);

            Add(RemoteFileCommandTag.Rename, new RenameCommand());
            Add(RemoteFileCommandTag.AddFolder, new AddFolderCommand());
            Add(RemoteFileCommandTag.Delete, new DeleteCommand());
            Add(RemoteFileCommandTag.RecoverToOrginalLocation, new RecoverToOrginalLocationCommand());
            Add(RemoteFileCommandTag.RecoverToSpecifiedLocation, new RecoverToSpecifiedLocationCommand());
            Add(RemoteFileCommandTag.Download, new DownloadCommand());
            Add(RemoteFileCommandTag.DisableBackup, new DisableBackupCommand());
            Add(RemoteFileCommandTag.EnableVersioning, new EnableVersioningCommand());
            Add(RemoteFileCommandTag.DisableVersioning, new DisableVersioningCommand());
        }

        private void Add(RemoteFileCommandTag tag, RemoteFileCommand command)
        {
            command.Commands = this;
            command.ExecutionCompleted += (sender, args) => OnCommandExecuted(new CommandExecutedEventArgs(sender, args));
            _commands[tag] = command;
        }

        public RemoteFileCommand this[RemoteFileCommandTag tag]
        {
            get { return _commands[tag]; }
        }

        internal ITaskManagementFacade TasksFacade { get; private set; }
        internal ISynchronizationDatabase SynchronizationDatabase { get; private set; }
        internal IUserActionsFacade UserActionsFacade { get; private set; }
        internal IUserQueriesFacade UserQueriesFacade { get; private set; }
        internal IGuiProvider GuiProvider { get; private set; }
        internal SimpleThreadPool CommandsThreadPool { get; private set; }
        internal Queue<RemoteFileCommand> ExecutedCommands { get; private set; }
        internal Func<object, RemoteFileGroupDescriptor> GetRemoteFileDescriptorFunc { get; private set; }
        internal RemoteFileGroupDescriptor AlwaysCanExecuteDescriptor { get; private set; }

        public void RaiseCanExecuteChanged()
        {
            foreach (var command in _commands.Values)
                command.RaiseCanExecuteChanged();
        }

        public class CommandExecutedEventArgs : EventArgs
        {
            public CommandExecutedEventArgs(RemoteFileCommand command, RemoteFileCommand.ExecutedEventArgs args)
            {
                Command = command;
                Args = args;
            }

            public RemoteFileCommand Command { get; private set; }
            public RemoteFileCommand.ExecutedEventArgs Args { get; private set; }
        }

        /// <summary>
        /// Raised after any command of the set has run to its end.
        /// </summary>
        public event EventHandler<CommandExecutedEventArgs> CommandExecuted;

        protected void OnCommandExecuted(CommandExecutedEventArgs args)
        {
            var handler = CommandExecuted;
            if (handler != null) handler(this, args);
        }
    }

    public enum RemoteFileCommandTag
    {
        Rename,
        AddFolder,
        Delete,
        RecoverToOrginalLocation,
        RecoverToSpecifiedLocation,
        Download,
        DisableBackup,
        EnableVersioning,
        DisableVersioning
    }
}
