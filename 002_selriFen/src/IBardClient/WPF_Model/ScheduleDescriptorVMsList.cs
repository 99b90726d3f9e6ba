/*
 * Observable list of ScheduleDescriptorVM items. The constructors start it empty or fill it from a
 * given list or sequence through the base collection.
 */
using System.Collections.Generic;
using selriFen.VIEW_MODEL.Items.TaskScheduler;
using WpfUtil.Collections;

namespace IBardClient.WPF_Model
{
    public class ScheduleDescriptorVMsList : ModelObservableCollection<ScheduleDescriptorVM>
    {
        #region Constructors

        public ScheduleDescriptorVMsList()
        {
        }

        public ScheduleDescriptorVMsList(List<ScheduleDescriptorVM> list)
            : base(list)
        {
        }

        public ScheduleDescriptorVMsList(IEnumerable<ScheduleDescriptorVM> collection)
            : base(collection)
        {
        }

        #endregion
    }
}
