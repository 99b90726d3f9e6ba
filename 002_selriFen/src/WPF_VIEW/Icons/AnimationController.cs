using System;
using System.Threading;
using Hardcodet.Wpf.TaskbarNotification;

namespace selriFen.WPF_View.Icons
{
    /// <summary>
    /// Abstract animation controller
    /// </summary>
    public abstract class AnimationController
    {
        #region Animation fields

        /// <summary>
        /// The animation lock
        /// </summary>
        private readonly Object _animationLock = new Object();

        /// <summary>
        /// The animation step
        /// </summary>
        private int _step;

        /// <summary>
        /// Gets the animation step.
        /// </summary>
        /// <value>The animation step.</value>
        public int Step
        {
            get { return _step; }
            protected set { _step = value; }
        }

        /// <summary>
        /// The animating thread
        /// </summary>
        private Thread _animatingThread;

        /// <summary>
        /// The animation in progress
        /// </summary>
        private bool _animationInProgress;

        public bool IsAnimationInProgress
        {
            get { return _animationInProgress; }
            protected set { _animationInProgress = value; }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="AnimationController"/> class.
        /// </summary>
        protected AnimationController()
        {
        }

        /// <summary>
        /// Called when [icon changed].
        /// </summary>
        /// <param name="icon">The icon.</param>
        public abstract void OnIconChanged(System.Drawing.Icon icon);

        /// <summary>
        /// Stops the animation.
        /// </summary>
        public void StopAnimation()
        {
            lock (_animationLock)
            {
                if (IsAnimationInProgress)
                {
                    IsAnimationInProgress = false;
                    // Monitor.Wait releases the lock, so the animating thread's finally block can
                    // take it and call PulseAll. This returns only after the static icon is
                    // restored.
                    Monitor.Wait(_animationLock);
                }
            }
        }

        /// <summary>
        /// Starts the animation.
        /// </summary>
        /// <param name="animatedIcon">The animated icon.</param>
        /// <param name="autoStopAnimationTimeout">The auto stop animation timeout.</param>
        public void StartAnimation(AnimatedIcon animatedIcon, TimeSpan? autoStopAnimationTimeout)
        {
            lock (_animationLock)
            {
                // A running animation is stopped first, and this waits for its thread to finish,
                // so two threads never change the icon at once.
                if (IsAnimationInProgress && _animatingThread != null)
                {
                    IsAnimationInProgress = false;
                    Monitor.Wait(_animationLock);
                }

                _animatingThread = new Thread(() =>
                {
                    try
                    {
                        Step = 0;

                        long totalMilliseconds = 0;
                        // A null timeout gives long.MaxValue. The loop then ends only on
                        // StopAnimation or at the end of a non-cyclic icon.
                        long stopTimeout = autoStopAnimationTimeout.HasValue
                            ? (long)autoStopAnimationTimeout.Value.TotalMilliseconds
                            : long.MaxValue;

                        while (IsAnimationInProgress)
                        {
                            if (totalMilliseconds >= stopTimeout)
                            {
                                break;
                            }

                            var subresult = MoveNext(animatedIcon);

                            if (!subresult)
                            {
                                break;
                            }
                            Thread.Sleep(animatedIcon.Interval);
                            // Only the sleep intervals are counted, not the time spent changing
                            // the icon. With a 250 ms interval the 100-second limit is reached
                            // after 400 steps.
                            totalMilliseconds += animatedIcon.Interval;
                        }
                    }
                    finally
                    {
                        // Runs whether the loop ended by timeout, by stop, at the last frame, or
                        // by an exception. It restores the static icon and wakes every waiting
                        // caller.
                        lock (_animationLock)
                        {
                            _animationInProgress = false;
                            OnIconChanged(animatedIcon.StaticIcon);
                            Monitor.PulseAll(_animationLock);
                        }
                    }
                });

                // A background thread does not keep the process alive when the application exits.
                _animatingThread.IsBackground = true;
                // The flag is set before the thread starts, under the lock, so a StopAnimation or
                // StartAnimation made at once after this one sees the animation running.
                IsAnimationInProgress = true;
                _animatingThread.Start();
            }
        }

        /// <summary>
        /// Moves the next.
        /// </summary>
        /// <param name="animatedIcon">The animated icon.</param>
        /// <returns>false -> иконок в анимированой среде больше нет (не циклично)</returns>
        public bool MoveNext(AnimatedIcon animatedIcon)
        {
            // Step starts at 0, so the first frame shown is Icons[1]. With 4 icons and Cyclic on,
            // the frames run 1,2,3,0,1 and so on. With Cyclic off, the animation stops after 3.
            _step++;

            if (_step == animatedIcon.IconsCount)
            {
                if (animatedIcon.Cyclic)
                {
                    _step = 0;
                }
                else
                {
                    return false;
                }
            }

            OnIconChanged(animatedIcon.Icons[_step]);
            return true;
        }
    }

    /// <summary>
    /// TaskbarIconAnimationController class keeps track of animations.
    /// </summary>
    public class TaskbarIconAnimationController : AnimationController
    {
        /// <summary>
        /// The taskbar icon
        /// </summary>
        private readonly TaskbarIcon _taskbarIcon;

        /// <summary>
        /// Initializes a new instance of the <see cref="TaskbarIconAnimationController"/> class.
        /// </summary>
        /// <param name="taskbarIcon">The taskbar icon.</param>
        public TaskbarIconAnimationController(TaskbarIcon taskbarIcon)
        {
            _taskbarIcon = taskbarIcon;
        }

        /// <summary>
        /// Called when [icon changed].
        /// </summary>
        /// <param name="icon">The icon.</param>
        public override void OnIconChanged(System.Drawing.Icon icon)
        {
            _taskbarIcon.Icon = icon;
        }
    }
}
