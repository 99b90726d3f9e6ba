namespace Microsoft.ApplicationBlocks.Updater
{
    /// <summary>
    /// One activation step of a downloaded task. Init is given the step's settings from the
    /// manifest; OnError undoes Execute when this or a later step fails.
    /// </summary>
    public interface IActivationProcessor
    {
        void Init(VersionService.ActivationProcessor config, UpdaterTask task);

        void PrepareExecution();

        void Execute();

        void OnError();
    }
}
