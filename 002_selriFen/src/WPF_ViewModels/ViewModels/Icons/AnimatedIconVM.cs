/*
 * Icon view model that lets callers switch the icon to its static state, or signal that an
 * animation starts or stops. Each of these actions only raises an event for whatever view listens.
 */
using System;

namespace selriFen.WPF_ViewModels.ViewModels.Icons {
    public class AnimatedIconVM : IconVM
    {
        #region Public methods

        /// <summary>
        /// Publicly exposes the base class's internal SetStatic, which raises Setted.
        /// </summary>
        public void SetStatic()
        {
            base.SetStatic();
        }

        public void StartAnimation()
        {
            OnAnimationStarted();
        }

        public void StopAnimation()
        {
            OnAnimationStopped();
        }

        #endregion

        #region Events

        public event EventHandler AnimationStarted;

        public void OnAnimationStarted() {
            if (AnimationStarted != null)
                AnimationStarted(this, EventArgs.Empty);
        }

        #endregion

        #region Events

        public event EventHandler AnimationStopped;

        public void OnAnimationStopped()
        {
            if (AnimationStopped != null)
                AnimationStopped(this, EventArgs.Empty);
        }

        #endregion
    }
}
