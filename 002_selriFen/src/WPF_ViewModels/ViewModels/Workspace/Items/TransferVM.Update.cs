namespace selriFen.WPF_ViewModels.ViewModels.Workspace.Items
{
    public partial class TransferVM
    {
        /// <summary>
        /// Refreshes the row's bindings after a statistics event (the service carries no figures of
        /// its own; the row's values are set by whoever fills it).
        /// </summary>
        private void Update()
        {
            OnPropertyChanged("Name");
            OnPropertyChanged("SizeInBytes");
            OnPropertyChanged("Progress");
            OnPropertyChanged("Speed");
        }
    }
}
