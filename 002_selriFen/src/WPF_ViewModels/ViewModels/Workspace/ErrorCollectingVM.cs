/*
 * Shows the errors gathered by an ErrorCollectingService. The service and the taskbar icon view
 * model arrive through the Unity injection method, which must run before OnOpen. Opening mirrors
 * the service's error list into a bounded list of CollectedErrorVM wrappers and clears the taskbar
 * warning overlay. Errors stays null until the first open.
 */
using System.Linq;
using selriFen.Infrastructure;
using selriFen.WPF_ViewModels.Utils;
using selriFen.WPF_Model.Services;

using JalraNia.HighLevelLogic.GUI;
using Unity;
using WpfUtil.Collections;

namespace selriFen.WPF_ViewModels.ViewModels.Workspace
{

    public class ErrorCollectingVM : BaseViewModel
    {

        private TaskbarIconVM _taskbarIconVm;
        private ErrorCollectingService _errorCollectingService;
        private BoundedLinkedList<CollectedErrorVM> _errors;

        [InjectionMethod]
        public void Inject(ErrorCollectingService errorCollectingService, TaskbarIconVM taskbarIconVm)
        {
            _errorCollectingService = errorCollectingService;
            _taskbarIconVm = taskbarIconVm;
        }

        protected override void OnOpen()
        {
            // The mirror list gets the same Max and overflow action as the service's list, so both
            // drop errors on the same rule.
            _errors = _errorCollectingService.Errors.ToObservableLinkedList(
                ce => new CollectedErrorVM(ce),
                () => new BoundedLinkedList<CollectedErrorVM>(_errorCollectingService.Errors.Max, _errorCollectingService.Errors.MaxExcededAction));

            // Opening this view counts as seeing the errors, so the warning overlay is switched
            // off here.
            _taskbarIconVm.SetWarningOverlay(false);

            base.OnOpen();
        }

        public BoundedLinkedList<CollectedErrorVM> Errors
        {
            get
            {
                return _errors;
            }
        }
    }
}
