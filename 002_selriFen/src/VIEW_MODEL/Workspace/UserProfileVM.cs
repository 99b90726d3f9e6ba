/*
 * Shows the signed-in user's profile for binding and offers commands that open related web pages.
 * The profile is fetched lazily through the LongBindingSet entry "Data", whose loader calls
 * UserService.GetUserProfile and stores the result in _data; on any exception it logs and returns
 * null. Every display property reads _data rather than Data, so reading them never goes through
 * the cache, and they fall back to null, false, 0 or an empty string until a profile is held.
 * Inject must run before the loader, IsAdmin or any command executes, since each of them uses the
 * injected services. Once all long bindings finish, every property change is raised again so
 * bindings pick up the loaded values.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Input;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.HighLevelLogic.GUI;
using selriFen.WPF_Model.Services;
using selriFen.MODEL.Standard;
using selriFen.WPF_ViewModels.Utils;
using selriFen.WPF_ViewModels.ViewModels;
using System.Windows;
using JalraNia.HighLevelLogic;
using System.Windows.Media.Imaging;
using ServiceClientCommon;
using System.Text.RegularExpressions;
using JalraNia.RemoteCommunication;
using Unity;
using System.Windows.Controls;
using RalvoRix.Paths;
using WpfUtil.LongBindingCache;

namespace selriFen.VIEW_MODEL.Workspace
{
    public class UserProfileVM : BaseViewModel
    {
        private IUserProfile _data;
        private IUserActionsFacade _userActionsFacade;
        private UserService _userService;
        /// <summary>
        /// Lazily matches up to the first "(" and captures the shortest text before the following
        /// ")". For a display name such as "Polish (Poland)", group 1 is "Poland".
        /// </summary>
        private static readonly Regex CountryExtractRegex =
            new Regex(".*?\\((.*?)\\)",
                RegexOptions.IgnoreCase | RegexOptions.CultureInvariant | RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace | RegexOptions.Compiled);

        public UserProfileVM()
        {
            // The loader sets _data as a side effect, so properties see the new profile as soon as
            // it arrives. When GetUserProfile throws, _data is left as it was.
            this.LongBindingSet.RegisterPropertyToLoad("Data", delegate
            {
                try
                {
                    _data = _userService.GetUserProfile();
                    return _data;
                }
                catch (Exception e)
                {
                    Utils.Logger.WriteException(e);
                    return null;
                }
            }, true);
            this.AllDataLoaded += new EventHandler<EventArgs>(UserProfileVM_AllDataLoaded);
        }

        private void UserProfileVM_AllDataLoaded(object sender, EventArgs e)
        {
            // Bindings that read properties while _data was still empty get fresh values here.
            this.RaisePropertyChangeForEach();
        }

        /// <summary>
        /// Called by the Unity container after construction because of InjectionMethod. Only the
        /// user-actions part of the service facade is kept.
        /// </summary>
        [InjectionMethod]
        public void Inject(UserService userService, IServiceFacade serviceFacade)
        {
            _userService = userService;
            _userActionsFacade = serviceFacade.UserActionsFacade;
        }

        /// <summary>
        /// Reading Data goes through the long binding cache, unlike the other properties, which
        /// read _data directly.
        /// </summary>
        [Utils.Reflection.IgnoreDuringRefresh]
        public IUserProfile Data
        {
            get { return (IUserProfile)this.LongBindingSet.Value("Data", true); }
        }
        public string Login
        {
            get
            {
                if (_data == null)
                    return null;
                else
                    return _data.Login;
            }
        }

        public bool HasLogin
        {
            get
            {
                if (_data == null)
                    return false;
                else
                    return !String.IsNullOrEmpty(_data.Login);
            }
        }

        public string Email
        {
            get
            {
                if (_data == null)
                    return null;
                else
                    return _data.Email;
            }
        }

        public object Avatar
        {
            get
            {
                // A non-empty avatar byte array is decoded into a new BitmapImage on every read. A
                // null or empty one falls back to the application resource keyed "Avatar", and
                // FindResource throws if no such resource exists.
                if (_data != null && _data.Avatar != null && _data.Avatar.Length > 0)
                {
                    BitmapImage image = new BitmapImage();
                    // StreamSource must be assigned between BeginInit and EndInit for the image to
                    // take it.
                    image.BeginInit();
                    image.StreamSource = new MemoryStream(_data.Avatar);
                    image.EndInit();
                    return image;
                }
                else
                {
                    return Application.Current.FindResource("Avatar");
                }
            }
        }

        public bool IsCorporate
        {
            get
            {
                if (_data == null)
                    return false;
                else
                    return _data.IsCorporate;
            }
        }

        public string Name
        {
            get
            {
                if (_data == null)
                    return null;
                else
                    return _data.Name;
            }
        }

        public string Surname
        {
            get
            {
                if (_data == null)
                    return null;
                else
                    return _data.Surname;
            }
        }

        public string CompanyName
        {
            get
            {
                if (_data == null)
                    return null;
                else
                    return _data.CompanyName;
            }
        }

        public string NIP
        {
            get
            {
                if (_data == null)
                    return null;
                else
                    return _data.NIP;
            }

        }

        public string Street
        {
            get
            {
                if (_data == null)
                    return null;
                else
                    return _data.Street;
            }

        }

        public string HouseNumber
        {
            get
            {
                if (_data == null)
                    return null;
                else
                    return _data.HouseNumber;
            }
        }

        public string PostCode
        {
            get
            {
                if (_data == null)
                    return null;
                else
                    return _data.PostCode;
            }
        }

        public string City
        {
            get
            {
                if (_data == null)
                    return null;
                else
                    return _data.City;
            }
        }

        public string Country
        {
            get
            {
                // Country is treated as a culture name. For example, in an English UI "pl-PL"
                // gives the display name "Polish (Poland)" and the regex returns "Poland". A
                // display name without parentheses falls through to the raw stored value.
                if (_data != null && !String.IsNullOrEmpty(_data.Country))
                {
                    var c = System.Globalization.CultureInfo.CreateSpecificCulture(_data.Country);
                    var t = c.DisplayName;
                    var m = CountryExtractRegex.Match(t);
                    if (m.Success)
                        return m.Groups[1].Value;
                }
                if (_data == null)
                    return null;
                else
                    return _data.Country;
            }
        }

        public string Phone
        {
            get
            {
                if (_data == null)
                    return null;
                else
                    return _data.Phone;
            }
        }

        public string BirthDate
        {
            get
            {
                // DateTime.MinValue marks an unknown birth date and shows as an empty string.
                // Other dates use the current culture's short date pattern "d".
                if (_data == null || _data.BirthDate==DateTime.MinValue)
                    return "";
                else
                    return _data.BirthDate.ToString("d");
            }
        }

        public string AccountTypeName
        {
            get
            {
                if (_data == null)
                    return null;
                else
                    return _data.AccountTypeName;
            }
        }


        public long AccountSize
        {
            get
            {
                if (_data == null)
                    return 0;
                else
                    return _data.AccountSize;
            }
        }


        public string ExpirationDate
        {
            get
            {
                // With no profile, HasAccountTimeLimit is false, so this returns the localized
                // no-limit text before _data is ever dereferenced.
                if (!HasAccountTimeLimit)
                    return Language.Resource.NoTimeLimitAccount;
                else
                    return _data.ExpirationDate.ToString("d");
            }
        }


        public bool HasAccountTimeLimit
        {
            get
            {
                // Only the year is compared, so any expiration date in year 9999 counts as an
                // unlimited account, not just DateTime.MaxValue itself.
                if (_data == null)
                    return false;
                else
                    return _data.ExpirationDate.Year != DateTime.MaxValue.Year;
            }
        }

        public bool IsAdmin {
            get
            {
                // Asked of the facade on every read, with nothing cached here.
                return _userActionsFacade.GetLogOnReturnInformation().IsAdmin;
            }
        }

        #region SaveCommand

        public ICommand SaveCommand
        {
            get
            {
                return new RelayCommand
                (
                param => {},
                param => { return true; });
            }
        }

        #endregion

        #region ChangeAvatarCommand

        public ICommand ChangeAvatarCommand
        {
            get
            {
                // Like the other link commands below, a fresh RelayCommand is built on each get.
                // Executing it asks the facade to open the web page for one UserProfileLinkTag in
                // the current GUI context, and it can always execute.
                return new RelayCommand
                (
                param => { _userActionsFacade.OpenWWW(WpfGuiProvider.CurrentContext, UserProfileLinkTag.ChangeAvatar); },
                param => { return true; });
            }
        }
        #endregion

        #region SetLoginCommand

        public ICommand SetLoginCommand
        {
            get
            {
                return new RelayCommand
                (
                param => { _userActionsFacade.OpenWWW(WpfGuiProvider.CurrentContext, UserProfileLinkTag.ChooseLogin); },
                param => { return true; });
            }
        }
        #endregion

        #region ChangeEMailCommand

        public ICommand ChangeEMailCommand
        {
            get
            {
                return new RelayCommand
                (
                param => { _userActionsFacade.OpenWWW(WpfGuiProvider.CurrentContext, UserProfileLinkTag.ChangeEmail); },
                param => { return true; });
            }
        }
        #endregion

        #region ChangeAccountType

        public ICommand ChangeAccountTypeCommand
        {
            get
            {
                return new RelayCommand
                (
                param => { _userActionsFacade.OpenWWW(WpfGuiProvider.CurrentContext, UserProfileLinkTag.AccountPreferenceChange); },
                param => { return true; });
            }
        }
        #endregion

        #region RefreshProfile command

        public ICommand RefreshProfileCommand
        {
            get
            {
                return new RelayCommand
                (
                param => {
                    // The server-side profile is refreshed first, then the cached value is
                    // forgotten and loaded again, read, and all bindings are re-raised.
                    _userActionsFacade.RefreshUserProfile();
                    this.LongBindingSet.Reset();
                    this.LongBindingSet.Value("Data");
                    Load_data();
                    this.RaisePropertyChangeForEach();
                },
                param => { return true; });
            }
        }
        #endregion

        #region ExtendCommand

        public ICommand ExtendCommand
        {
            get
            {
                return new RelayCommand
                (
                param => { _userActionsFacade.OpenWWW(WpfGuiProvider.CurrentContext, UserProfileLinkTag.ExtendAccount); },
                param => { return true; });
            }
        }
        #endregion

        #region ChangeUserDataCommand

        public ICommand ChangeUserDataCommand
        {
            get
            {
                return new RelayCommand
                (
                param => { _userActionsFacade.OpenWWW(WpfGuiProvider.CurrentContext, UserProfileLinkTag.PersonalDataChange); },
                param => { return true; });
            }
        }
        #endregion
      
        #region ManageSubaccountsCommand

        public ICommand ManageSubaccountsCommand
        {
            get
            {
                return new RelayCommand
                (
                param => { _userActionsFacade.OpenWWW(WpfGuiProvider.CurrentContext, UserProfileLinkTag.ChangeUsers); },
                param => { return true; });
            }
        }

        #endregion

        protected override void OnOpen()
        {

            // Reading Data here copies whatever the cache currently holds into _data.
            Load_data();
        }

        private void Load_data()
        {
            // When Data yields null, _data keeps what it holds. A load that throws never assigns
            // _data, so in that case the last good profile stays visible.
            _data = Data ?? _data;
        }
    }

}
