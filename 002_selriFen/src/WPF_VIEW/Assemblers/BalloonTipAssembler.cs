using System.Windows;
using System.Windows.Controls.Primitives;
using selriFen.Infrastructure;
using selriFen.WPF_View.Icons.Resources;
using selriFen.WPF_ViewModels.ViewModels.Icons;
using Unity;
using WpfUtil.Helpers;

namespace selriFen.WPF_View.Assemblers
{
    /// <summary>
    /// Balloon tip controler
    /// </summary>
    public class BalloonTipAssembler : BaseAssembler
    {
        /// <summary>
        /// The balloon tip vm
        /// </summary>
        private BalloonTipVM _balloonTipVM;

        /// <summary>
        /// The taskbar icon balloon
        /// </summary>
        private TaskbarIconBalloon _taskbarIconBalloon;

        /// <summary>
        /// Do the instructions to assembly
        /// </summary>
        public override void Assembly()
        {
            // Each ShowRequest builds a fresh balloon. The taskbar icon is resolved when the event
            // fires, not here, because TaskbarIconAssembler registers it only after running this
            // assembler.
            _balloonTipVM.ShowRequest +=
                delegate (BalloonTipVM sender, ShowRequestEventArgs args)
                {
                    GUICommons.Invoke(
                        () =>
                        {
                            _taskbarIconBalloon = new TaskbarIconBalloon();
                            int milisec = args.Milisec;
                            var container = ViewContainer.Resolve<Hardcodet.Wpf.TaskbarNotification.TaskbarIcon>();
                            // Only Warning shows a balloon. Any other icon value returns with
                            // nothing shown, although a balloon object was already created.
                            switch (_balloonTipVM.Icon)
                            {
                                case BalloonTipIcons.Warning:
                                    // The balloon closes after the requested number of
                                    // milliseconds and fades when it appears.
                                    container.ShowCustomBalloon(_taskbarIconBalloon, PopupAnimation.Fade, milisec);
                                    break;
                                default:
                                    return;
                            }
                        });
                };
        }

        /// <summary>
        /// Injects the balloon tip vm to this controler.
        /// </summary>
        /// <param name="balloonTipVM">The balloon tip vm.</param>
        [InjectionMethod]
        public void Inject(BalloonTipVM balloonTipVM)
        {
            // Unity calls this during resolve or build-up. Assembly relies on it having set the
            // view-model.
            _balloonTipVM = balloonTipVM;
        }
    }
}
