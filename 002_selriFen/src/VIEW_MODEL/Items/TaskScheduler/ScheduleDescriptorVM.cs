using JalraNia.DataElements;
using JalraNia.TaskScheduler;
using selriFen.WPF_ViewModels.ViewModels;

namespace selriFen.VIEW_MODEL.Items.TaskScheduler
{
    /// <summary>
    /// A schedule as the schedule lists show it: the service's descriptor and its place in the
    /// list.
    /// </summary>
    public class ScheduleDescriptorVM : BaseViewModel, IScheduleDescriptor
    {
        private readonly IScheduleDescriptor _descriptor;

        public ScheduleDescriptorVM(IScheduleDescriptor descriptor, int itemIndex)
        {
            _descriptor = descriptor;
            ItemIndex = itemIndex;
        }

        public IScheduleDescriptor Descriptor
        {
            get { return _descriptor; }
        }

        public int ItemIndex { get; set; }

        public ScheduleType Type
        {
            get { return _descriptor.Type; }
        }

        public bool IsDefaultProfile
        {
            get { return _descriptor.IsDefaultProfile; }
        }

        public bool IsNamedProfile
        {
            get { return _descriptor.IsNamedProfile; }
        }

        public string Name
        {
            get { return _descriptor.Name; }
            set { _descriptor.Name = value; }
        }

        public string UserFriendlyName
        {
            get { return _descriptor.UserFriendlyName; }
        }

        public long ProfileId
        {
            get { return _descriptor.ProfileId; }
            set { _descriptor.ProfileId = value; }
        }

        public bool IsOwn
        {
            get { return _descriptor.IsOwn; }
        }
    }
}
