/*
 * Observable collection of TaskBaseVM items with no added behaviour.
 */
using selriFen.WPF_ViewModels.ViewModels.TaskList;
using WpfUtil.Collections;

namespace selriFen.WPF_Model.ObjectLists
{
    public class TaskBaseVMsList : ModelObservableCollection<TaskBaseVM>
    {
    }
}
