using System;
using Hardcodet.Wpf.TaskbarNotification;
using selriFen.WPF_ViewModels.ViewModels.Icons;

namespace selriFen.WPF_View.Icons.Asemblers
{
    /// <summary>
    /// Connects icons with iconVMs
    /// </summary>
    public class IconConnector
    {
        /// <summary>
        /// The animation controller
        /// </summary>
        private readonly AnimationController _animationController;

        /// <summary>
        /// The taskbar icon
        /// </summary>
        private readonly TaskbarIcon _taskbarIcon;

        /// <summary>
        /// The auto stop animation timeout
        /// </summary>
        public readonly TimeSpan? AUTO_STOP_ANIMATION_TIMEOUT = new TimeSpan(0, 0, 100);

        /// <summary>
        /// Connects the specified icon vm with icon.
        /// </summary>
        /// <param name="iconVM">The icon vm.</param>
        /// <param name="icon">The icon.</param>
        public void Connect(IconVM iconVM, Icon icon)
        {
            // The handler reads StaticIcon each time Setted is raised, not only once when it is
            // connected.
            iconVM.Setted += (sender, args) =>
            {
                _taskbarIcon.Icon = icon.StaticIcon;
            };
        }

        /// <summary>
        /// Connects the specified icon vm with icon.
        /// </summary>
        /// <param name="iconVM">The icon vm.</param>
        /// <param name="icon">The icon.</param>
        public void Connect(IconWithPossiblyWarningVM iconVM, IconWithPossiblyWarning icon)
        {
            // IsWarningVisible is read each time Setted is raised, so the same view-model can
            // switch between the warning icon and the plain icon.
            iconVM.Setted += (sender, args) =>
            {
                if (iconVM.IsWarningVisible)
                {
                    _taskbarIcon.Icon = icon.IconWithWarning;
                }
                else
                {
                    _taskbarIcon.Icon = icon.StaticIcon;
                }
            };
        }

        /// <summary>
        /// Connects the specified animated icon VM with animated icon.
        /// </summary>
        /// <param name="animatedIconVM">The animated icon VM.</param>
        /// <param name="animatedIcon">The animated icon.</param>
        public void Connect(AnimatedIconVM animatedIconVM, AnimatedIcon animatedIcon)
        {
            // The casts pick the static-icon overload. Without them, overload resolution would
            // choose this method again, and it would call itself.
            Connect(
                (IconVM)animatedIconVM, (Icon)animatedIcon);

            animatedIconVM.AnimationStarted += delegate
            {
                // With the 100-second timeout, an icon with a 500 ms interval shows at most 200
                // frames before the animation stops on its own.
                _animationController.StartAnimation(animatedIcon, AUTO_STOP_ANIMATION_TIMEOUT);
            };

            animatedIconVM.AnimationStopped +=
                delegate
                {
                    // This blocks the thread that raised the event until the animating thread has
                    // finished and restored the static icon.
                    _animationController.StopAnimation();
                };
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IconConnector"/> class.
        /// </summary>
        /// <param name="animationController">The animation controller.</param>
        /// <param name="taskbarIco">The taskbar ico.</param>
        public IconConnector(AnimationController animationController, TaskbarIcon taskbarIco)
        {
            _animationController = animationController;
            _taskbarIcon = taskbarIco;
        }
    }
}
