/*
 * Drives an invitation tab where the user enters an e-mail address and picks an invitation type.
 * The user can then send the invitation directly, edit it on the web, open ShowInvitationWindowVM
 * or invite through Facebook. Inject builds the list of types from the logged user's type, and
 * EMail, IsSending and SelectedInvitationType feed IsSendEnabled and the commands. The constructor
 * registers two LongBindingSet loaders: one fetches InfoURL from LinksService, and one waits until
 * IsWebLoaded turns true, which OnOpen resets before requesting it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;

using WpfUtil.Interactiviti;

using selriFen.WPF_ViewModels.Utils;
using Unity;
using ServiceClientCommon;
using Language;
using selriFen.WPF_Model.Services;
using selriFen.WPF_ViewModels.ViewModels.Windows;
using JalraNia.RemoteCommunication;
using JalraNia.HighLevelLogic;
using selriFen.VIEW_MODEL.Windows;

using selriFen.Infrastructure;
using WpfUtil.LongBindingCache;

using Utils.Text;

namespace selriFen.WPF_ViewModels.ViewModels.Workspace
{
    public class RecommendVM : BaseViewModel
    {
        private bool _isSending = false;
        IUserActionsFacade _userActionsFacade;
        IUserQueriesFacade _userQueriesFacade;

        public RecommendVM()
        {

            // Reads the invitation info link from LinksService and returns null when LinkUrls is
            // null.
            LongBindingSet.RegisterPropertyToLoad("InfoURL", () =>
                {
                    var linkUrls = ModelContainer.Resolve<LinksService>().LinkUrls;
                    return linkUrls == null ? null : linkUrls.InvitationInfoURL;
                }, true);


            //
            // waiting for properties to be loaded
            //
            LongBindingSet.RegisterPropertyToLoad("WebLoaded", () =>
                {
                    // Polls every 10 ms and returns only once IsWebLoaded becomes true through its
                    // setter; nothing in this class sets it to true.
                    while (!IsWebLoaded)
                    {
                        System.Threading.Thread.Sleep(10);
                    }

                    return null;
                }, false);


        }

        private string _email = "";
        public string EMail
        {
            get
            {
                return _email;
            }

            set
            {

                // IsSendEnabled depends on the address, so its notification is raised alongside
                // the one for EMail.
                _email = value;
                OnPropertyChanged("IsSendEnabled");
                OnPropertyChanged("EMail");

            }
        }


        //
        // load property synchronously to prevent split effect
        //
        public string InfoURL
        {
            get
            {
                return (string)this.LongBindingSet.Value("InfoURL");
            }
        }

        protected override void OnOpen()
        {
            // Reset before base.OnOpen, so the WebLoaded loader requested below waits for a fresh
            // load rather than seeing the flag from an earlier open.
            _isWebLoaded = false;
            base.OnOpen();
            this.LongBindingSet.Value("WebLoaded", true);
        }





        public bool IsSendEnabled
        {
            get
            {
                // Sending stays disabled while a send is in progress and until the address matches
                // EmailRegex.
                return (!_isSending) && global::Utils.Text.RegularExpressions.EmailRegex.IsMatch(EMail);
            }
        }

        public bool IsSending
        {
            get
            {
                return _isSending;
            }

            set
            {
                _isSending = value;
                OnPropertyChanged("IsSending");
                OnPropertyChanged("IsSendEnabled");
            }
        }

        private bool _isWebLoaded = false;



        public bool IsWebLoaded
        {
            get
            {
                return _isWebLoaded;
            }

            set
            {

                _isWebLoaded = value;
                // Raises IsLoaded, which simply returns IsWebLoaded.
                OnPropertyChanged("IsLoaded");
            }
        }


        public bool IsLoaded
        {
            get
            {
                return IsWebLoaded;
            }

            set
            {

            }
        }


        public ICommand RecommendCommand
        {
            get
            {
                // A new RelayCommand is created each time this property is read.
                return new RelayCommand((param) =>
                    {
                       
                        // SendInvitation runs synchronously. IsSending is set first so
                        // IsSendEnabled turns false, and it is cleared on both success and failure
                        // before any message box appears. On success the address is cleared; on
                        // failure it is kept so the user can try again.
                        IsSending = true;
                        try
                        {
                            _userActionsFacade.SendInvitation(EMail, _selectedType.Key);
                            this.IsSending = false;
                            MessageBoxHelper.ShowInfo(Resource.EmailSended);
                            EMail = "";
                        }
                        catch (Exception ex)
                        {
                            this.IsSending = false;

                            MessageBoxHelper.ShowError(ex);

                        }
                    });
            }
        }



        public ICommand EditInvitationCommand
        {
            get
            {
                return new RelayCommand((param) =>
                {
                    // Parameters for the Invitation web page, carrying the current address and the
                    // selected type's numeric key.
                    global::Utils.UrlParameters parameters = new global::Utils.UrlParameters("mail");
                    parameters.AddParameter("email", this.EMail);
                    parameters.AddParameter("type", this.SelectedInvitationType.Key.ToString());

                    _userActionsFacade.OpenWWW(WpfGuiProvider.CurrentContext, UserProfileLinkTag.Invitation, parameters );

                });
            }
        }



        public ICommand ShowInvitationCommand
        {
            get
            {
                return new RelayCommand((param) =>
                {
                    var vm = VMContainer.Resolve<ShowInvitationWindowVM>();
                    // The window's InvitationSent event clears EMail here; the handler is added on
                    // each invocation to whichever instance the container resolves.
                    vm.InvitationSent += this.vm_InvitationSent;                    
                    vm.SelectedInvitationType = this.SelectedInvitationType.Key;
                    vm.EMail = this.EMail;
                    vm.Open();

                });
            }
        }

        void vm_InvitationSent(object sender, EventArgs e)
        {
            this.EMail = string.Empty;
        }



        public ICommand InviteViaFaceBookCommand
        {
            get
            {
                return new RelayCommand((param) =>
                {
                    _userActionsFacade.OpenWWW(WpfGuiProvider.CurrentContext, UserProfileLinkTag.InviteFacebook);

                });
            }
        }


        protected override void InitValidation()
        {
            AddValidationRule("EMail", () =>
                {
                    // A blank address is not reported as an error, though IsSendEnabled still
                    // keeps sending disabled unless the regex matches.
                    if (!string.IsNullOrEmpty(EMail) && !global::Utils.Text.RegularExpressions.EmailRegex.IsMatch(EMail))
                    {
                        return Resource.WrongEmail;
                    }

                    return null;

                });

           
        }




        [InjectionMethod]
        public void Inject(IServiceFacade serviceFacade)
        {
            this._userActionsFacade = serviceFacade.UserActionsFacade;
            this._userQueriesFacade = serviceFacade.UserQueriesFacade;
            // The private type is offered first and selected by default. Corporate users also get
            // the corporate type, with private still selected. Partner users get the partner type,
            // which becomes the selection. Any other user type gets only the private option.
            this._types.Add(new KeyValuePair<int, string>((int)InvitationType.PrivateInvitation, Resource.PrivateInvitationType));
            _selectedType = _types[0];

            switch ((UserType)_userQueriesFacade.LoggedUserType)
            {
                case UserType.Corporate:
                    {
                        _types.Add(new KeyValuePair<int, string>((int)InvitationType.CorporateInvitation, Resource.CorporateInvitationType));
                        break;
                    }
                case UserType.Partner:
                    {
                        var item = new KeyValuePair<int, string>((int)InvitationType.PartnerInvitation, Resource.PartnerInvitationType);
                        _types.Add(item);
                        _selectedType = item;
                        break;
                    }
                
                default:
                    { 
                        break;
                    }
            }
        }

        /// <summary>
        /// Filled by Inject; InvitationTypes returns this same list and raises no notification of
        /// its own.
        /// </summary>
        private List<KeyValuePair<int, string>> _types = new List<KeyValuePair<int, string>>();

        public List<KeyValuePair<int, string>> InvitationTypes
        {
            get
            {
                return _types;
            }
        }

        /// <summary>
        /// Its key is the one used by RecommendCommand, EditInvitationCommand and
        /// ShowInvitationCommand.
        /// </summary>
        private KeyValuePair<int, string> _selectedType;

        public KeyValuePair<int, string> SelectedInvitationType
        {
            get
            {
                return _selectedType;
            }

            set
            {
                _selectedType = value;
                OnPropertyChanged("SelectedInvitationType");
            }
        }
        
    }
}
