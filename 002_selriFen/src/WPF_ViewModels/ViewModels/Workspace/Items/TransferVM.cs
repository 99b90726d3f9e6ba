/*
 * Shows a transfer entry with a name, a size, progress and speed, plus a collection of child
 * transfer entries. The statistics service is supplied by the Unity container through Inject. Each
 * time the model is opened it subscribes to the service's StatisticsUpdate event, and both the
 * open and every later event call Update to refresh the values.
 */
using JalraNia.RemoteCommunication;
using selriFen.Infrastructure;
using selriFen.WPF_Model;
using System;
using System.Collections.ObjectModel;
using selriFen.WPF_ViewModels.Utils;
using Unity;

namespace selriFen.WPF_ViewModels.ViewModels.Workspace.Items
{
    using WPF_Model;

    public partial class TransferVM : BaseViewModel
    {
        private TransferStatisticsService _tss;
        private string _name;
        /// <summary>
        /// Size, progress and speed are nullable so that a value can stay unset.
        /// </summary>
        private long? _sizeInBytes;
        private float? _progress;
        private float? _speed;

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }
        public long? SizeInBytes
        {
            get { return _sizeInBytes; }
            set
            {
                _sizeInBytes = value;
                OnPropertyChanged("SizeInBytes");
            }
        }
        public float? Progress
        {
            get { return _progress; }
            set
            {
                _progress = value;
                OnPropertyChanged("Progress");
            }
        }
        public float? Speed
        {
            get { return _speed; }
            set
            {
                _speed = value;
                OnPropertyChanged("Speed");
            }
        }

        /// <summary>
        /// Unity calls this after construction, and _tss must be set before OnOpen runs.
        /// </summary>
        [InjectionMethod]
        public void Inject(TransferStatisticsService tss)
        {
            _tss = tss;
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            // Removing the handler before adding it means repeated opens leave exactly one
            // subscription, so Update runs once per event.
            _tss.StatisticsUpdate -= OnStatisticsUpdate;
            _tss.StatisticsUpdate += OnStatisticsUpdate;
            Update();
        }

        private void OnStatisticsUpdate(object sender, EventArgs args)
        {
            Update();
        }

        public ObservableCollection<TransferVM> TransferSubModels
        {
            get
            {
                return _transferSubModels;
            }
            // Unlike the scalar properties, replacing the collection raises no PropertyChanged.
            set
            {
                _transferSubModels = value;
            }
        }

        private ObservableCollection<TransferVM> _transferSubModels = new ObservableCollection<TransferVM>();
    }
}
