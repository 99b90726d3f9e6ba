/*
 * Base icon view model whose only behavior is raising Setted, which SetStatic and derived classes
 * trigger to tell listeners the icon state changed. Handlers are kept in a ThreadSafeEventWrapper
 * instead of a plain delegate field. The file also defines an args type that carries a step
 * number.
 */
using System;
using Utils;

namespace selriFen.WPF_ViewModels.ViewModels.Icons {
 
    public class StepChangedEventArgs
    {
        private int step;

        public StepChangedEventArgs(int step)
        {
            this.step = step;
        }

        public int Step
        {
            get { return step; }
            set { step = value; }
        }
    }

    public class IconVM
    {
        #region Public methods

        internal void SetStatic()
        {
            InvokeSetted();
        }

        #endregion

        #region InvokeEvents

        protected void InvokeSetted()
        {
            if (_setted != null)
                _setted.Raise(this, EventArgs.Empty);
        }

        #endregion

        #region Events

        /// <summary>
        /// Add and remove go straight to the wrapper, so subscribers are held only there.
        /// </summary>
        public event EventHandler<EventArgs> Setted
        {
            add { _setted.AddHandler(value); }
            remove { _setted.RemoveHandler(value); }
        }

        private readonly ThreadSafeEventWrapper<EventArgs> _setted = new ThreadSafeEventWrapper<EventArgs>();

        #endregion
    }
}
