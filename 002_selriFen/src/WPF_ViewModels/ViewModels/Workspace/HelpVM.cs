/*
 * Gives the help view its contact addresses and user-guide link, taken from LinksService and
 * AppStarter. It also hosts a NewVersionPanelVM whose open and close follow this view model's own.
 * Inject supplies both and must run before opening or reading the properties.
 */
using Unity;
using Ookii.Dialogs.Wpf;

namespace selriFen.WPF_ViewModels.ViewModels.Workspace
{
    class HelpVM : BaseViewModel
    {
        NewVersionPanelVM _versionPanelVM;
        private WPF_Model.Services.LinksService _linksService;

        /// <summary>
        /// The panel is opened and then registered. On close it is closed and then unregistered,
        /// after the base close.
        /// </summary>
        protected override void OnOpen()
        {
            base.OnOpen();
            _versionPanelVM.Open();
            _versionPanelVM.Register();
        }
        protected override void OnClose()
        {
            base.OnClose();
            _versionPanelVM.Close();
            _versionPanelVM.UnRegister();
        }

        public string HelpEmailLink
        {
            get
            {
                // The mailto scheme is added so a link opens a mail client, while HelpEmail
                // returns the bare address for display.
                return "mailto:" + _linksService.LinkUrls.HelpURL;
            }
        }
        public string  HelpEmail
        {
            get
            {
                return _linksService.LinkUrls.HelpURL;
            }
        }
        public string FaqEmail
        {
            get
            {
                return _linksService.LinkUrls.FAQURL;
            }
        }
        public string UserGuideUrl
        {
            get
            {
                return MODEL.Helpers.AppStarter.InstructionUrl;
            }
        }

        [InjectionMethod]
        public void Inject(WPF_Model.Services.LinksService linksService, NewVersionPanelVM versionVM)
        {
            this._linksService = linksService;
            _versionPanelVM = versionVM;
        }

        public NewVersionPanelVM NewVersionPanelVM
        {
            get { return _versionPanelVM; }
            // The notification lets the view rebind to a replaced panel. OnOpen and OnClose act on
            // whichever instance is current.
            set { _versionPanelVM = value; OnPropertyChanged("NewVersionPanelVM"); }
        }
    }
}
