using System;
using System.IO;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using JalraNia.HighLevelLogic.GUI;
using RalvoRix.Paths;
using Utils;

namespace IBardHighLevel.AgentFacadeHelpers
{
    /// <summary>
    /// "Execute locally": a remote file is downloaded into a folder of its own under the
    /// execution folder and, once the download is finished, the client's process runner opens it
    /// read-only (a cancelled download removes its folder).
    /// </summary>
    public class IBardFilesExecutionManager
    {
        private readonly string _executionDirectory;
        private readonly IGuiDispatcher _guiDispatcher;
        private readonly ITransferTasksManager _tasksManager;

        public IBardFilesExecutionManager(string executionDirectory, IGuiDispatcher guiDispatcher, ITransferTasksManager tasksManager)
        {
            _executionDirectory = executionDirectory;
            _guiDispatcher = guiDispatcher;
            _tasksManager = tasksManager;
            RemoveOldFiles();
        }

        public string ExecutionDirectory
        {
            get { return _executionDirectory; }
        }

        /// <summary>
        /// A new folder of its own for a file that is to be executed.
        /// </summary>
        public IBardLocalPath PrepareTargetPath(string fileName)
        {
            string directory = Path.Combine(_executionDirectory, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(directory);
            return IBardLocalPath.Wrap(Path.Combine(directory, fileName));
        }

        /// <summary>
        /// Queues the download and has the file opened when it is finished.
        /// </summary>
        public void Execute(IDownloadTransferTask task, IBardLocalPath targetPath, GuiProviderContext guiCtx)
        {
            ITaskCompletionProcessRunner runner = _guiDispatcher.GetGui(guiCtx).GetNewTaskCompletionProcessRunner(targetPath.FullPath);
            runner.AttachTo(task);
            _tasksManager.AddToQueue(task);
        }

        /// <summary>
        /// Files executed in an earlier session are no longer open: their folders go.
        /// </summary>
        private void RemoveOldFiles()
        {
            try
            {
                if (!Directory.Exists(_executionDirectory))
                {
                    Directory.CreateDirectory(_executionDirectory);
                    return;
                }
                foreach (string directory in Directory.GetDirectories(_executionDirectory))
                {
                    try
                    {
                        foreach (string file in Directory.GetFiles(directory, "*", SearchOption.AllDirectories))
                        {
                            File.SetAttributes(file, FileAttributes.Normal);
                        }
                        Directory.Delete(directory, true);
                    }
                    catch (IOException e)
                    {
                        Logger.WriteException(e);
                    }
                    catch (UnauthorizedAccessException e)
                    {
                        Logger.WriteException(e);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.WriteException(e);
            }
        }
    }
}
