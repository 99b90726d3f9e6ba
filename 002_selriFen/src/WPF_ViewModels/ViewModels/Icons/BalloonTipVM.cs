/*
 * View model for a balloon tip: Text, Title and Icon notify bindings whenever they are set. Show
 * asks listeners to display the tip by raising ShowRequest with the duration in milliseconds. The
 * view model displays nothing itself, so without a ShowRequest subscriber, Show has no visible
 * effect.
 */
using selriFen.Infrastructure;
using selriFen.WPF_Model;

namespace selriFen.WPF_ViewModels.ViewModels.Icons
{
    public class BalloonTipVM : BaseViewModel
    {
        public delegate void ShowRequestHandler(BalloonTipVM sender, ShowRequestEventArgs e);

        /// <summary>
        /// The duration is passed through unchanged, e.g. Show(3000) hands listeners an args object
        /// with Milisec = 3000.
        /// </summary>
        public void Show(int milisec)
        {
            var balloonTipE = new ShowRequestEventArgs(milisec);
            InvokeShowRequest(balloonTipE);
        }

        public event ShowRequestHandler ShowRequest;
        /// <summary>
        /// Checks for subscribers first, because invoking a null event delegate would throw.
        /// </summary>
        public void InvokeShowRequest(ShowRequestEventArgs e) {
            if (ShowRequest != null)
                ShowRequest(this, e);
        }

        #region Fields

        private string _text;
        private string _title;
        private BalloonTipIcons _icon;

        #endregion

        #region Properties

        public string Text
        {
            get { return _text; }
            set
            {
                _text = value;
                OnPropertyChanged("Text");
            }
        }

        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                OnPropertyChanged("Title");
            }
        }

        public BalloonTipIcons Icon
        {
            get { return _icon; }
            set
            {
                _icon = value;
                OnPropertyChanged("Icon");
            }
        }

        #endregion
    }

    /// <summary>
    /// Carries the requested display time. Milisec has a setter, so any handler can change the
    /// value that later handlers on the same args instance see.
    /// </summary>
    public class ShowRequestEventArgs
    {
        public ShowRequestEventArgs(int milisec)
        {
            _milisec = milisec;
        }

        #region Fields

        private int _milisec;

        #endregion

        #region Properties

        public int Milisec
        {
            get { return _milisec; }
            set { _milisec = value; }
        }

        #endregion
    }
}
