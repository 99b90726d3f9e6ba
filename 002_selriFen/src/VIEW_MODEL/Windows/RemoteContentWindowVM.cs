using System.Collections.Generic;
using System.Windows.Input;
using IBardClient.WPF_Model;
using JalraNia.DataElements;
using JalraNia.FunctionalSubsystems.Crypt;
using JalraNia.HighLevelLogic.GUI;
using selriFen.Infrastructure;
using selriFen.WPF_Model.ObjectLists;
using selriFen.WPF_Model.Services;
using selriFen.WPF_ViewModels.Utils;
using selriFen.WPF_ViewModels.ViewModels;
using selriFen.WPF_ViewModels.ViewModels.Workspace;

namespace selriFen.VIEW_MODEL.Windows
{
    /// <summary>
    /// The window in which the user picks the remote folder, schedule and filter for files the
    /// service is asked to add (RemoteContentWindow).
    /// </summary>
    public class RemoteContentWindowVM : WindowViewModel, IRemoteActionInfo
    {
        private RemoteContentPanelVM _panel;
        public RemoteContentAction RemoteAction { get; set; }

        public new OkCancelDialogResult DialogResult { get; set; }

        public RemoteContentPanelVM Panel
        {
            get { return _panel; }
        }

        /// <summary>
        /// The schedules and filters the client loaded, from which SelectedScheduleId and SelectedFilterId are picked.
        /// The services exist after the log-on only, so they are resolved when the combos are read.
        /// </summary>
        public IList<IScheduleDescriptor> FilesSchedules
        {
            get { return ModelContainer.Resolve<SchedulesService>().FilesScheduleDatas; }
        }

        public FilterDatasList FilesFilters
        {
            get { return ModelContainer.Resolve<FiltersService>().FilterDatas; }
        }

        public long SelectedScheduleId { get; set; }

        public long SelectedFilterId { get; set; }

        public bool ForceVSS { get; set; }

        /// <summary>
        /// The folder the picker starts at (the panel's own default when null).
        /// </summary>
        public string InitSelectedPath { get; set; }

        public string SelectedPath
        {
            get { return _panel != null ? _panel.SelectedPath : null; }
        }

        public EncryptionType EncryptionType
        {
            get { return _panel != null ? _panel.EncryptionType : default(EncryptionType); }
            set { if (_panel != null) _panel.EncryptionType = value; }
        }

        public bool CompressPackages
        {
            get { return _panel != null && _panel.CompressPackages; }
            set { if (_panel != null) _panel.CompressPackages = value; }
        }

        /// <summary>
        /// The local roots the chosen action is for (set by the files backup tab).
        /// </summary>
        public string[] LocalPaths { get; set; }

        /// <summary>
        /// For a two-way synchronization: whether the folder's content is synchronized as well.
        /// </summary>
        public bool IsSynchronizeContent { get; set; }

        public string ResultSelectedPath
        {
            get { return SelectedPath; }
        }

        public string SelectedScheduleName { get; set; }

        protected override void OnOpen()
        {
            DialogResult = OkCancelDialogResult.Cancel;
            if (_panel == null)
            {
                _panel = VMContainer.BuildUpNew<RemoteContentPanelVM>();
            }
            _panel.RemoteAction = RemoteAction;
            if (InitSelectedPath != null)
            {
                _panel.InitSelectedPath = InitSelectedPath;
            }
            _panel.Open();
            OnPropertyChanged("Panel");
        }

        public ICommand OKCommand
        {
            get
            {
                return new RelayCommand(param =>
                {
                    DialogResult = OkCancelDialogResult.OK;
                    Close();
                }, param => SelectedPath != null);
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                return new RelayCommand(param =>
                {
                    DialogResult = OkCancelDialogResult.Cancel;
                    Close();
                });
            }
        }
    }
}
