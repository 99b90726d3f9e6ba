/*
 * A base window model exposes two optional custom commands, each with a name, an enabled flag, a
 * tooltip and a visibility; by default they are null, empty or off. The invitation window fills
 * them with a send action and an edit-in-browser action. After the first open, the invitation page
 * URL is loaded through the long binding set from the selected invitation type. Each open resets
 * the URL so it is loaded again, and closing hides it. Inject must run before any command or URL
 * load, because both use the user actions facade.
 */
using System;
using WpfUtil.LongBindingCache;
using JalraNia.HighLevelLogic;
using JalraNia.HighLevelLogic.GUI;
using System.Windows.Input;
using selriFen.WPF_ViewModels.Utils;
using JalraNia.RemoteCommunication;
using Unity;
using WpfUtil.Translation;
using ServiceClientCommon;

namespace selriFen.VIEW_MODEL.Windows
{
	class WebBrowserWindowWM : WPF_ViewModels.ViewModels.WindowViewModel
	{
		public bool HasCommands
		{
			// This is false unless a subclass overrides at least one command getter to return
			// non-null.
			get { return CustomCommand1 != null || CustomCommand2 != null; }
		}
		
		public virtual ICommand CustomCommand1
		{
			get { return null; }
		}

		public virtual ICommand CustomCommand2
		{
			get { return null; }
		}

		public virtual string CustomCommandName1
		{
			get { return string.Empty; }
		}

		public virtual string CustomCommandName2
		{
			get { return string.Empty; }
		}

		public virtual bool CustomCommandEnabled1
		{
			get { return false; }
		}

		public virtual bool CustomCommandEnabled2
		{
			get { return false; }
		}

		public virtual string CustomCommandTooltip1
		{
			get { return null; }
		}

		public virtual string CustomCommandTooltip2
		{
			get { return null; }
		}
		
		public virtual System.Windows.Visibility CustomCommandVisibility1
		{
			get
			{
				// A button with no name is Hidden rather than Collapsed, so it still takes up its
				// space in the layout.
				return CustomCommandName1 != string.Empty ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
			}
		}

		public virtual System.Windows.Visibility CustomCommandVisibility2
		{
			get
			{
				return CustomCommandName2 != string.Empty ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
			}
		}
	}

	/// <summary>
	/// Logic for a window for sending invitation.
	/// </summary>
	class ShowInvitationWindowVM : WebBrowserWindowWM
	{
		IUserActionsFacade _userActionsFacade;

		#region Bindings

		// --------------------------------------------------
	
		public override ICommand CustomCommand1
		{
			get
			{
				return new RelayCommand(param =>
				{
					// Sends the invitation, shows a confirmation, raises InvitationSent for
					// listeners, and then closes.
					_userActionsFacade.SendInvitation(EMail, SelectedInvitationType);
					WPF_ViewModels.ViewModels.MessageBoxHelper.ShowInfo(Language.Resource.EmailSended);
					OnInvitationSent();

                    Close();
				}, true);
			}
		}
		public override ICommand CustomCommand2
		{
			get
			{
				return new RelayCommand(param =>
				{
					// Passes the address and the numeric invitation type as URL parameters and
					// opens the web page instead of sending directly.
					Utils.UrlParameters urlParam = new Utils.UrlParameters("mail");
					urlParam.AddParameter("email", EMail);
					urlParam.AddParameter("type", SelectedInvitationType.ToString());

					_userActionsFacade.OpenWWW(GuiProviderContext.InteractiveGui, UserProfileLinkTag.SendInvitation, urlParam);

                    Close();
				}, true);
			}
		}

		public override bool CustomCommandEnabled1
		{
			get
			{
				// Enabled only for a non-empty address that matches the email pattern; the tooltip
				// below explains the disabled case.
				return !string.IsNullOrEmpty(EMail) && Utils.Text.RegularExpressions.EmailRegex.IsMatch(EMail);
			}
		}


		public override string CustomCommandTooltip1
		{
			get
			{
				// The tooltip is null while sending is possible, so a hint appears only when the
				// address is missing or invalid.
				return CustomCommandEnabled1 ? null : Language.Resource.InvitationRecipientNotSetOrIncorrectInfo;
			}
		}

		public override bool CustomCommandEnabled2
		{
			get
			{
				return true;
			}
		}

		public override string CustomCommandName1
		{
			get
			{
				return TranslationManager.Instance.TranslateStr("Send");
			}
		}
		public override string CustomCommandName2
		{
			get
			{
				return TranslationManager.Instance.TranslateStr("EditInvitation");
			}
		}

		public string InvitationURL
		{
			get
			{
				// While the window is closed this returns null, so the bound browser gets no
				// address.
				return IsOpening ? null : (string)LongBindingSet.Value("InvitationURL", true);
			}
		}

		string url;

		public event EventHandler<EventArgs> InvitationSent;

		void OnInvitationSent()
		{
			if (InvitationSent != null)
				InvitationSent(this, EventArgs.Empty);
		}

		/// <summary>
		/// This is set on close and cleared on open; while it is true, InvitationURL yields null.
		/// </summary>
		bool IsOpening { get; set; }
		public string EMail { get; set; }
		public int SelectedInvitationType { get; set; }

		// ---------------------------------------------------
		
		#endregion

		#region Injection

		[InjectionMethod]
		public void Inject(IServiceFacade serviceFacade)
		{
			_userActionsFacade = serviceFacade.UserActionsFacade;
		}

		#endregion

		#region Initialization

		protected override void OnFirstOpen()
		{
			base.OnFirstOpen();

			// The loader reads SelectedInvitationType only when it runs, so the type should be set
			// before the window opens. The URL it produces is kept in url.
			LongBindingSet.RegisterPropertyToLoad("InvitationURL", delegate
			{
				Utils.UrlParameters p = new Utils.UrlParameters();
				p.AddParameter("type", String.Format("{0}", this.SelectedInvitationType));
				url = _userActionsFacade.GetAutoLoginUrl(UserProfileLinkTag.Invitation, p, WpfGuiProvider.CurrentContext);
				return url;
			}, true);

			// When loading finishes, readiness is re-evaluated for the view.
			AllDataLoaded += new EventHandler<EventArgs>(ShowInvitationWindowVM_AllDataLoaded);
		}

		void ShowInvitationWindowVM_AllDataLoaded(object sender, EventArgs e)
		{
			OnPropertyChanged("IsReadyToShow");
		}

		public bool IsWebLoaded
		{
			get
			{
				return _isWebLoaded;
			}

			set
			{
				_isWebLoaded = value;
				OnPropertyChanged("IsReadyToShow");
			}
		}

		bool _isWebLoaded;

		public bool IsReadyToShow
		{
			get
			{
				// This is true while the URL is still loading or the page has not reported being
				// loaded, and false once both are done.
				return !LongBindingSet.IsAllLoaded || !IsWebLoaded;
			}
		}

		protected override void OnOpen()
		{
			base.OnOpen();
		
			// Clearing the web flag and resetting the binding set makes each open fetch the URL
			// again, for example after the invitation type changes.
			IsWebLoaded = false;
			IsOpening = false;
			LongBindingSet.Reset();
			OnPropertyChanged("InvitationURL");
		}

		protected override void OnClose()
		{
			// Closing clears the cached URL and tells the view that InvitationURL is now null.
			IsOpening = true;
			url = null;
			OnPropertyChanged("InvitationURL");
		}
		#endregion
	}
}
