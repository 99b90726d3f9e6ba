/*
 * Icon view model with a warning flag. Setting IsWarningVisible raises Setted every time, even
 * when the value does not change.
 */
namespace selriFen.WPF_ViewModels.ViewModels.Icons
{
    public class IconWithPossiblyWarningVM : IconVM
    {
        #region Fields

        private bool _warningVisible;

        #endregion

        #region Properties

        public bool IsWarningVisible
        {
            get { return _warningVisible; }
            set
            {
                _warningVisible = value;

                InvokeSetted();
            }
        }

        #endregion
    }
}
