/*
 * Holds three shared icon view models as static instances, created before the class is first used.
 * Every caller reading MainIconVM, LogingInProgressIconVM or DisabledIconVM gets the same instance
 * and sees the same events.
 */
namespace selriFen.WPF_ViewModels.ViewModels.Icons
{
    public static class IconVMsStorage
    {
        private static readonly IconWithPossiblyWarningVM _mainIconVM = new IconWithPossiblyWarningVM();
        
        public static IconWithPossiblyWarningVM MainIconVM
        {
            get { return _mainIconVM; }
        }
        
        
        
        private static readonly AnimatedIconVM _logingInProgressIconVM = new AnimatedIconVM();
        
        public static AnimatedIconVM LogingInProgressIconVM
        {
            get { return _logingInProgressIconVM; }
        }

        private static readonly IconWithPossiblyWarningVM _disabledIconVm = new IconWithPossiblyWarningVM();
        
        public static IconWithPossiblyWarningVM DisabledIconVM
        {
            get { return _disabledIconVm; }
        }
    }
}
