/*
 * Shows message dialogs and supplies view models for small windows about updates and log
 * reporting. MessageBoxHelper resolves a MessageBoxVM from VMContainer for each call. It picks the
 * title and type either from the caller or from a MessageTypedAttribute on the exception's type.
 * MessageBoxVM stores the content, title, exception and type, then opens itself as a dialog.
 * NewVersionPanelVM and NewVersionWindowVM read state from AutoUpdaterService and offer commands
 * to download, restart or open the major upgrade location. OpenLogsLocalizationsWindowVM prepares
 * a log pack when it opens. Services arrive through the [InjectionMethod] methods, which must run
 * before the members that use those services.
 */
#region

using System;
using JalraNia.HighLevelLogic.Exceptions;
using Unity;
using selriFen.Infrastructure;
using selriFen.VIEW_MODEL;
using selriFen.VIEW_MODEL.Windows;
using selriFen.WPF_Model.Services;
using Utils;
using ApplicationException = System.ApplicationException;

#endregion

namespace selriFen.WPF_ViewModels.ViewModels
{
    #region MessageBoxHelper

    public static class MessageBoxHelper
    {
        public static void ShowError(string message)
        {
            Show(message, Properties.Resources.UW_Error, null, MessageType.Error);
        }

        /// <summary>
        /// Replaces the $APP_NAME$ and $FULL_APP_NAME$ placeholders with names from the theme
        /// settings. For example, "Restart $APP_NAME$" becomes "Restart " followed by the
        /// application name. A null msg throws on the first Replace.
        /// </summary>
        private static string TranslateMsgAppName(string msg)
        {
            string message = msg.Replace("$APP_NAME$", Language.ThemeAppSettings.Default.ApplicationName);

            message = message.Replace("$FULL_APP_NAME$", Language.ThemeAppSettings.Default.FullApplicationName);

            return message;
        }

        /// <summary>
        /// If the exception's type carries a MessageTypedAttribute of Warning or Info, the
        /// translated message is shown in that kind of box and the method returns. An Error
        /// attribute, or no attribute, falls through to the error box, which uses the untranslated
        /// ex.Message, a title from AppService.GetWindowTitle, and the exception itself.
        /// </summary>
        public static void ShowError(Exception ex)
        {
            MessageTypedAttribute messageAttr = MessageTypedAttribute.GetAttributeValue(ex.GetType());

            if (messageAttr != null)
            {
                string msg = TranslateMsgAppName(ex.Message);
                switch (messageAttr.MessageType)
                {
                    // Error breaks out of the switch instead of returning, so it reaches the
                    // shared error path below.
                    case MessageType.Error:
                        break;
                    case MessageType.Warning:
                        ShowWarning(msg);
                        return;
                    case MessageType.Info:
                        ShowInfo(msg);
                        return;
                }
            }

            Show(ex.Message, AppService.GetWindowTitle(Properties.Resources.UW_Error), ex, MessageType.Error);
        }

        public static void ShowAndLogError(Exception ex)
        {
            // Logging comes first, so the exception is recorded even if showing the dialog throws.
            Logger.WriteException(ex);
            ShowError(ex);
        }

        public static void ShowInfo(string message)
        {
            Show(message, Properties.Resources.UW_Information, null, MessageType.Info);
        }

        public static void ShowWarning(string message)
        {
            Show(message, Properties.Resources.UW_Warning, null, MessageType.Warning);
        }

        public static void Show(string messageContent, string messageTitle)
        {
            // Shown as Info when the caller gives no type.
            Show(messageContent, messageTitle, null, MessageType.Info);
        }

        public static void Show(string messageContent, string messageTitle, Exception exception)
        {
            // A new MessageBoxVM is resolved on each call instead of being kept in a field, so
            // this helper holds no state between messages.
            var messageVM = VMContainer.Resolve<MessageBoxVM>();
            messageVM.Show(messageContent, messageTitle, exception);
        }

        public static void Show(string messageContent, string messageTitle, Exception exception, MessageType messageType)
        {
            var messageVM = VMContainer.Resolve<MessageBoxVM>();
            messageVM.Show(messageContent, messageTitle, exception, messageType);
        }
    }

    #endregion

    #region MessageBoxVM 

    [MultipleVM]
    public class MessageBoxVM : WindowViewModel
    {
        private MessageType _messageType;

        public string Title { get; set; }
        public string Content { get; set; }

        public MessageType MessageType
        {
            get { return _messageType; }
            set { _messageType = value; }
        }

        public Exception Exception { get; set; }

        public bool HasException
        {
            get { return false; }
        }

        /// <summary>
        /// These instance helpers set MessageType and pass the same type on to Show,
        /// so the dialog opens with that type.
        /// </summary>
        public void ShowError(string message)
        {
            MessageType = MessageType.Error;
            Show(message, Properties.Resources.UW_Error, null, MessageType.Error);
        }

        /// <summary>
        /// Unlike MessageBoxHelper.ShowError(Exception), this ignores MessageTypedAttribute and
        /// passes a null exception, so the dialog opens as an error with Exception null.
        /// </summary>
        public void ShowError(Exception ex)
        {
            MessageType = MessageType.Error;
            Show(ex.Message, AppService.GetWindowTitle(Properties.Resources.UW_Error), null, MessageType.Error);
        }

        public void ShowInfo(string message)
        {
            MessageType = MessageType.Info;
            Show(message, Properties.Resources.UW_Information);
        }

        public void ShowWarning(string message)
        {
            MessageType = MessageType.Warning;
            Show(message, Properties.Resources.UW_Warning, null, MessageType.Warning);
        }

        public void Show(string messageContent, string messageTitle)
        {
            Show(messageContent, messageTitle, null);
        }

        public void Show(string messageContent, string messageTitle, Exception exception)
        {
            // The two-argument and three-argument overloads both end here, and they open the
            // dialog as Info.
            Show(messageContent, messageTitle, exception, MessageType.Info);
        }

        public void Show(string messageContent, string messageTitle, Exception exception, MessageType messageType)
        {
            // All four values are set before OpenDialog so the dialog shows them; none of these
            // setters raise change notification, so changes made after opening are not announced.
            Content = messageContent;
            Title = messageTitle;
            Exception = exception;
            MessageType = messageType;

            OpenDialog();
        }

        [InjectionMethod]
        public void Inject()
        {
        }
    }

    #endregion

    #region MessagesWindowVM

    class MessagesWindowVM : WebBrowserWindowWM
    {
        JalraNia.RemoteCommunication.IUserMessage _userMessage;

        public JalraNia.RemoteCommunication.IUserMessage UserMessage
        {
            get
            {
                return _userMessage;
            }
            set
            {
                _userMessage = value;
                OnPropertyChanged("UserMessage");
            }
        }


        protected override void OnOpen()
        {
            // Opening is cancelled, and base.OnOpen skipped, when there is no user message or it
            // reports having none.
            if (UserMessage == null || !UserMessage.HasMessage)
            {
                CancelOpen = true;
                return;
            }

            base.OnOpen();
        }
    }

    #endregion

    #region NewVersionPanelVM

    class NewVersionPanelVM : BaseViewModel
    {
        /// <summary>
        /// Counts Register calls not yet matched by UnRegister, so the StateChanged handler is
        /// attached once and removed only when the count returns to zero; for example, two Register
        /// calls and one UnRegister leave it attached.
        /// </summary>
        int _registerCounter = 0;

        private System.Windows.Input.ICommand _downloadNewVersionCommand;

        private System.Windows.Input.ICommand _restartCommand;
        private System.Windows.Input.ICommand _upgradeNowCommand;
        private LinksService _linksService;
        private MODEL.Standard.AutoUpdaterService _autoupdaterService;

        protected override void OnOpen()
        {
            base.OnOpen();

            Register();
        }

        protected override void OnClose()
        {
            base.OnClose();

            UnRegister();
        }

        public void Register()
        {
            // The post-increment compares the old value, so only the call that moves the count
            // from 0 to 1 subscribes.
            if (_registerCounter++ == 0)
            {
                _autoupdaterService.StateChanged += new EventHandler<EventArgs>(_autoupdaterService_StateChanged);
            }
        }

        public void UnRegister()
        {
            if (--_registerCounter == 0)
            {
                // A new delegate for the same method and target removes the handler added in
                // Register, because delegate equality compares the target and the method.
                _autoupdaterService.StateChanged -= new EventHandler<EventArgs>(_autoupdaterService_StateChanged);
            }
        }

        /// <summary>
        /// Any updater state change re-enables all three commands and refreshes the bound
        /// properties that come from the updater.
        /// </summary>
        void _autoupdaterService_StateChanged(object sender, EventArgs e)
        {
            IsRestartEnabled = true;
            IsDownloadNewVersionEnabled = true;
            IsUpgradeNowEnabled = true;

            OnPropertyChanged("AvailableVersion");
            OnPropertyChanged("DownloadProgress");
            OnPropertyChanged("DownloaderState");
        }

        public ServiceClientCommon.DownloaderState DownloaderState
        {
            get
            {
                return _autoupdaterService.DownloaderState;
            }
        }

        public bool IsNewerVersionAvailable
        {
            get
            {
                return _autoupdaterService.DownloaderState == ServiceClientCommon.DownloaderState.RestartRequired;
            }
        }

        public Version AvailableVersion
        {
            get
            {
                // The value comes from LongBindingSet, where Inject registers a loader for
                // AvailableVersion that returns the updater's NewestVersion.
                return (Version)LongBindingSet.Value("AvailableVersion", true);
            }
        }

        public Version CurrentVersion
        {
            get
            {
                return AppService.Version;
            }
        }

        public int DownloadProgress
        {
            get
            {
                return _autoupdaterService.DownloadProgress;
            }
        }

        public System.Windows.Input.ICommand DownloadNewVersionCommand
        {
            get
            {
                // The command is created on first access and then reused. Its button is disabled
                // before the check starts and stays disabled until a StateChanged event sets it
                // back to true.
                return LazyInit(ref _downloadNewVersionCommand, delegate
                {
                    System.Windows.Input.ICommand command = new WPF_ViewModels.Utils.RelayCommand(delegate(Object param)
                    {
                        IsDownloadNewVersionEnabled = false;
                        // CheckAndDownloadNow runs on a BackgroundWorker, so the UI thread is not
                        // blocked during the check and download.
                        System.ComponentModel.BackgroundWorker worker = new System.ComponentModel.BackgroundWorker();
                        worker.DoWork += delegate
                        {
                            _autoupdaterService.CheckAndDownloadNow();
                        };
                        worker.RunWorkerAsync();
                    }, delegate(Object a)
                    {
                        return IsDownloadNewVersionEnabled;
                    });

                    return command;
                }
                );
            }
        }

        private bool _isDownloadNewVersionEnabled = true;
        public bool IsDownloadNewVersionEnabled
        {
            get { return _isDownloadNewVersionEnabled; }

            set
            {
                _isDownloadNewVersionEnabled = value;
                OnPropertyChanged("IsDownloadNewVersionEnabled");
            }
        }

        public System.Windows.Input.ICommand RestartCommand
        {
            get
            {
                return LazyInit(ref _restartCommand, delegate
                {
                    System.Windows.Input.ICommand command = new WPF_ViewModels.Utils.RelayCommand(delegate(Object param)
                    {
                        IsRestartEnabled = false;
                        _autoupdaterService.SignalRestart();
                    }, delegate(Object a)
                    {
                        return IsRestartEnabled;
                    });

                    return command;
                }
                );
            }
        }

        private bool _isRestartEnabled = true;
        public bool IsRestartEnabled
        {
            get { return _isRestartEnabled; }

            set
            {
                _isRestartEnabled = value;
                OnPropertyChanged("IsRestartEnabled");
            }
        }

        public System.Windows.Input.ICommand UpgradeNowCommand
        {
            get
            {
                return LazyInit(ref _upgradeNowCommand, delegate
                {
                    System.Windows.Input.ICommand command = new WPF_ViewModels.Utils.RelayCommand(delegate(Object param)
                    {
                        IsUpgradeNowEnabled = false;

                        // MajorVersionPath is resolved against the installation folder and
                        // normalized by GetFullPath; if MajorVersionPath is rooted, Path.Combine
                        // returns it and the installation folder is dropped.
                        string fullUpgradePath = System.IO.Path.GetFullPath(
                            System.IO.Path.Combine(
                                Helpers.AssemblyHelper.GetInstallationPath(),
                                _autoupdaterService.MajorVersionPath));

                        Logger.WriteText(fullUpgradePath);

                        // The path is logged first, then opened with the browser helper, and a
                        // restart is signalled afterwards.
                        Helpers.ProcessHelper.OpenBrowser(fullUpgradePath);

                        _autoupdaterService.SignalRestart();
                    }, delegate(Object a)
                    {
                        return IsUpgradeNowEnabled;
                    });

                    return command;
                }
                );
            }
        }

        private bool _isUpgradeNowEnabled = true;
        public bool IsUpgradeNowEnabled
        {
            get { return _isUpgradeNowEnabled; }

            set
            {
                _isUpgradeNowEnabled = value;
                OnPropertyChanged("IsUpgradeNowEnabled");
            }
        }

        [InjectionMethod]
        public void Inject(
            LinksService linksService, 
            MODEL.Standard.AutoUpdaterService autoupdaterService)
        {
            _linksService = linksService;
            _autoupdaterService = autoupdaterService;

            // The loader reads _autoupdaterService, so it is registered only after that field is
            // set; the second delegate raises IsNewerVersionAvailable once the value has loaded.
            LongBindingSet.RegisterPropertyToLoad("AvailableVersion",
                delegate
                {
                    return _autoupdaterService.NewestVersion;
                },
                delegate
                {
                    OnPropertyChanged("IsNewerVersionAvailable");
                }, true);
        }
    }


    #endregion

    #region NewVersionWindowVM

    class NewVersionWindowVM : WindowViewModel
    {
        private string _message;
        private System.Windows.Input.ICommand _upgradeNowCommand;
        private MODEL.Standard.AutoUpdaterService _updaterService;

        public string Message
        {
            get { return _message; }

            set
            {
                _message = value;
                OnPropertyChanged("Message");
            }
        }

        public System.Windows.Input.ICommand UpgradeNowCommand
        {
            get
            {
                return LazyInit(ref _upgradeNowCommand, delegate
                {
                    System.Windows.Input.ICommand command = new WPF_ViewModels.Utils.RelayCommand(delegate(Object param)
                    {
                        // Builds the same upgrade location as the panel's command; after opening
                        // it and signalling a restart, the window closes with DialogResult true.
                        string fullUpgradePath = System.IO.Path.GetFullPath(
                            System.IO.Path.Combine(
                                Helpers.AssemblyHelper.GetInstallationPath(),
                                _updaterService.MajorVersionPath));

                        Helpers.ProcessHelper.OpenBrowser(fullUpgradePath);

                        _updaterService.SignalRestart();

                        DialogResult = true;

                        Close();
                    }
                        );

                    return command;
                }
                );
            }
        }

        protected override void OnOpen()
        {
            // Opening is cancelled unless a major version is available; base.OnOpen still runs
            // with CancelOpen already set.
            if (_updaterService.DownloaderState != ServiceClientCommon.DownloaderState.MajorVersionAvailable)
            {
                CancelOpen = true;
            }

            base.OnOpen();
        }

        [InjectionMethod]
        public void Inject(MODEL.Standard.AutoUpdaterService updaterService)
        {
            _updaterService = updaterService;
        }
    }
    #endregion


    #region OpenLogsLocalizationsWindowVM

    class OpenLogsLocalizationsWindowVM : WindowViewModel
    {
        public ReportingService _reportingService;
        public LinksService _linksService;

        string _pathLogPack;
        string _nameLogPack;

        private System.Windows.Input.ICommand _openLocalizationsCommand;
        private System.Windows.Input.ICommand _copyEmailCommand;

        [InjectionMethod]
        public void Inject(ReportingService reportingService, LinksService linksService)
        {
            _reportingService = reportingService;
            _linksService = linksService;
        }

        protected override void OnOpen()
        {
            base.OnOpen();

            // A new log pack is prepared on every open, after base.OnOpen; LogPackName is the file
            // name of the returned path and stays null until the window has opened.
            _pathLogPack = _reportingService.PrepareLogPack();
            _nameLogPack = System.IO.Path.GetFileName(_pathLogPack);
        }

        public string EMailAdress
        {
            get
            {
                // Gives the same HelpURL that CopyEmailCommand puts on the clipboard.
                return _linksService.LinkUrls.HelpURL;
            }
        }

        public string LogPackName
        {
            get
            {
                return _nameLogPack;
            }
        }

        public System.Windows.Input.ICommand OpenLocalizationsCommand
        {
            get
            {
                return LazyInit(ref _openLocalizationsCommand, delegate
                {
                    System.Windows.Input.ICommand command = new WPF_ViewModels.Utils.RelayCommand(delegate(Object param)
                    {
                        _reportingService.OpenLogFilesLocalizations(_pathLogPack);
                    });

                    return command;
                });
            }
        }

        public System.Windows.Input.ICommand CopyEmailCommand
        {
            get
            {
                return LazyInit(ref _copyEmailCommand, delegate
                {
                    System.Windows.Input.ICommand command = new WPF_ViewModels.Utils.RelayCommand(delegate(Object param)
                    {
                        var linkUrls = _linksService.LinkUrls;
                        // Nothing is copied when the links service has no LinkUrls.
                        if (linkUrls != null)
                            System.Windows.Clipboard.SetText(linkUrls.HelpURL);
                    });

                    return command;
                });
            }
        }      
    }
    #endregion

    #region OverwriteBlockingElementsInfoWindowVM

    [MultipleVM]
    public class OverwriteBlockingElementsInfoWindowVM : WindowViewModel
    {
        #region Constructors

        public OverwriteBlockingElementsInfoWindowVM()
        {
            // The collection is created once and its setter is private, so callers fill this
            // instance instead of replacing it; ObservableCollection announces each added item to
            // bindings.
            BlockingElements = new System.Collections.ObjectModel.ObservableCollection<string>();
        }
        #endregion

        #region Properties

        public System.Collections.ObjectModel.ObservableCollection<string> BlockingElements { get; private set; }
        #endregion
    }
    #endregion
}
