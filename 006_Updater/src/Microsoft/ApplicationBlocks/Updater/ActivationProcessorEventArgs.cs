/*
 * Event data pairing an updater task, passed on to TaskEventArgs, with the activation processor
 * acting on it; both are fixed at construction.
 */
namespace Microsoft.ApplicationBlocks.Updater
{
    public class ActivationProcessorEventArgs : TaskEventArgs
    {
        private readonly IActivationProcessor processor;

        public ActivationProcessorEventArgs(UpdaterTask task, IActivationProcessor processor) : base(task)
        {
            this.processor = processor;
        }

        public IActivationProcessor Processor
        {
            get { return processor; }
        }
    }
}
