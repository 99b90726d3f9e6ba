using IBardSQLServerRestoreTool.Model;

namespace IBardSQLServerRestoreTool.ViewModel
{
    /// <summary>
    /// Where the backups come from: the account (downloaded in the chain) or local files. The
    /// local file paths are also where the downloads put the files they fetch.
    /// </summary>
    class SourceSelectionStepVM : BaseStepVM
    {
        bool _useIBard;
        string _fullBackup;
        string _diffBackup;
        bool _useDifferential;

        public bool UseIBard
        {
            get { return _useIBard; }
            set { Set(() => this.UseIBard, ref _useIBard, value); }
        }

        public string FullBackup
        {
            get { return _fullBackup; }
            set { Set(() => this.FullBackup, ref _fullBackup, value); }
        }

        public string DiffBackup
        {
            get { return _diffBackup; }
            set { Set(() => this.DiffBackup, ref _diffBackup, value); }
        }

        public bool UseDifferential
        {
            get { return _useDifferential; }
            set { Set(() => this.UseDifferential, ref _useDifferential, value); }
        }

        public override BaseStepVM NextStep
        {
            get
            {
                return UseIBard
                    ? (BaseStepVM)VMsContainer.GetVM<DownloadSelectionStepVM>()
                    : VMsContainer.GetVM<TargetSelectionStepVM>();
            }
        }
    }
}
