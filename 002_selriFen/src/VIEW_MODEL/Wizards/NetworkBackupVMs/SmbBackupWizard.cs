/*
 * Implements the first step of the network backup wizard: the user picks FTP or SMB, types a
 * source location, optionally gives credentials, and can test the connection. Property setters
 * write straight into the shared SmbBackupWizardObject, so the wizard must have created that type.
 * The location is validated through the indexer, which also flips CanNext; the owning wizard
 * listens for that change to refresh its Next and OK buttons. The connection test reuses the same
 * check with prefix correction before it opens a connection.
 */
using System;
using System.Collections.Generic;
using selriFen.WPF_ViewModels.Utils;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using Language;
using RalvoRix.Paths.LocalPaths;
using JalraNia.FunctionalSubsystems.CredentialsStore;
using selriFen.WPF_ViewModels.ViewModels;
using selriFen.Infrastructure;
using ServiceClientCommon;
using selriFen.WPF_ViewModels.ViewModels.WizardVMs.General;
using RalvoRix.Paths;
using selriFen.WPF_ViewModels.ViewModels.WizardVMs.FilesBackupVMs;
using selriFen.Properties;
using System.ServiceModel;

namespace selriFen.VIEW_MODEL.Wizards.NetworkBackupVMs
{
  /// <summary>
  /// Pairs a display name with a tag. The step compares tags, not names, to choose path prefixes
  /// and checks.
  /// </summary>
  public class RemoteProtocol
  {
    public const string FtpTag = "ftp";
    public const string SmbTag = "smb";

    public string FriendlyName { get; private set; }
    public string Tag { get; private set; }


    public RemoteProtocol(string firendlyName, string tag)
    {
      FriendlyName = firendlyName;
      Tag = tag;
    }
  }

  public class SmbBackupLocationStepVM : WizardStepVM<FilesBackupWizardObject>
  {
    private IServiceFacade _serviceFacade;
    private IList<RemoteProtocol> _protocols;
    private RemoteProtocol _currentProtocol;
    private string _shareName, _login, _userPassword;
    private bool _useCredentials, _localCredentialsNotSet;
    private BackgroundCommandVM _testConnectionCommand;
    /// <summary>
    /// Cleared while the location is invalid. It starts true, so Next is enabled before any
    /// validation.
    /// </summary>
    private bool _canNext = true;

    public SmbBackupLocationStepVM()
    {
      _serviceFacade = ModelContainer.Resolve<IServiceFacade>();

      _protocols = new List<RemoteProtocol>();
      _protocols.Add(new RemoteProtocol("FTP", RemoteProtocol.FtpTag));
      _protocols.Add(new RemoteProtocol("SMB", RemoteProtocol.SmbTag));

      // FTP is the initial protocol because it comes first in the list.
      _currentProtocol = _protocols[0];
    }

    protected override void OnOpen()
    {
      base.OnOpen();
      ((SmbBackupWizardObject)CommonObject).UseCredentials = UseCredentials;
      // An index of -1 means the profile holds no SMB credentials. A stored entry with a null or
      // empty user also counts as unset.
      if (_serviceFacade.ProfileConfiguration.SmbCredentialsIdx == -1)
      {
        _localCredentialsNotSet = true;
        return;
      }
      var credentials = (OrdinaryCredentials)_serviceFacade.CredentialsStore.TryFindCredentials(_serviceFacade.ProfileConfiguration.SmbCredentialsIdx);
      if (credentials == null || credentials.User == null || credentials.User == string.Empty)
        _localCredentialsNotSet = true;
      else _localCredentialsNotSet = false;
    }

    protected override void OnFirstOpen()
    {
      base.OnFirstOpen();
      // Created on first open, so TestConnectionCommandVM returns null before that.
      _testConnectionCommand = new BackgroundCommandVM(new WpfUtil.Interactiviti.DelegateCommand<object>(param => TestConnectionInternal()));
    }

    public BackgroundCommandVM TestConnectionCommandVM
    {
      get
      {
        return _testConnectionCommand;
      }
    }

    public RemoteProtocol CurrentProtocol
    {
      get
      {
        return _currentProtocol;
      }
      set
      {
        if (value != null)
        {
          _currentProtocol = value;

          if (_currentProtocol.Tag == RemoteProtocol.FtpTag)
          {
            if (_shareName == null || !_shareName.StartsWith("ftp://"))
            {
              _shareName = "ftp://";
              OnPropertyChanged("SourceLocation");
            }
          }

          if (_currentProtocol.Tag == RemoteProtocol.SmbTag)
          {
            if (_shareName == null || !_shareName.StartsWith(@"\\"))
            {
              _shareName = @"\\";
              OnPropertyChanged("SourceLocation");
            }
          }
          OnPropertyChanged("CurrentProtocol");
          OnPropertyChanged("LocalCredentialsNotSet");
        }
      }
    }

    public IList<RemoteProtocol> Protocols
    {
      get
      {
        return _protocols;
      }
    }

    public string SourceLocation
    {
      get
      {
        return _shareName;
      }
      set
      {
        // If the text can't be wrapped as a path, the exception is swallowed and the wizard object
        // keeps its previous SourcePath. The text itself is still stored and then validated.
        try
        {
          ((SmbBackupWizardObject)CommonObject).SourcePath = IBardLocalPath.Wrap(value);
        }
        catch (Exception ex)
        {
        }
        _shareName = value;
        OnPropertyChanged("SourceLocation");
      }
    }

    public string Login
    {
      get
      {
        return _login;
      }
      set
      {
        _login = value;
        ((SmbBackupWizardObject)CommonObject).UserName = value;
        OnPropertyChanged("Login");
      }
    }

    public string UserPassword
    {
      get
      {
        return _userPassword;
      }
      set
      {
        _userPassword = value;
        ((SmbBackupWizardObject)CommonObject).Password = value;
        OnPropertyChanged("UserPassword");
      }
    }

    public bool UseCredentials
    {
      get
      {
        return _useCredentials;
      }
      // The notification raised is AuthenticationType, not UseCredentials.
      set
      {
        ((SmbBackupWizardObject)CommonObject).UseCredentials = value;
        _useCredentials = value;
        OnPropertyChanged("AuthenticationType");
      }
    }

    public override string Title
    {
      get
      {
        return selriFen.Properties.Resources.SMB_ChooseSmbPath;
      }
    }

    public string CheckSourceLocation(bool correctQuickly)
    {
      IBardLocalPath remote = null;
      try
      {
        if (SourceLocation != null)
        {
          remote = IBardLocalPath.Wrap(SourceLocation);
        }
      }
      catch (Exception ex)
      {
      }
      if (this._currentProtocol.Tag == RemoteProtocol.FtpTag && !(remote is FtpLocalPath))
      {
        if (correctQuickly)
        {
          var samePath = @"ftp://" + SourceLocation;
          IBardLocalPath remote2 = FtpLocalPath.Wrap(samePath);
          SourceLocation = samePath;
          return null;
        }
        return selriFen.Properties.Resources.FTP_InvalidPath;

      }
      if (this._currentProtocol.Tag == RemoteProtocol.SmbTag)
      {
        if (!(remote is SmbLocalPath) || remote.GetFileName() == null)
        {
          if (correctQuickly)
          {
            var samePath = @"\\" + SourceLocation;
            SmbLocalPath.Wrap(samePath);
            SourceLocation = samePath;
            return null;
          }
          return selriFen.Properties.Resources.SMB_InvalidPath;
        }
      }
      return null;
    }

    public bool ErrorVisibility
    {
      get
      {
        return true;
      }
    }



    public override string this[string columnName]
    {
      get
      {
        // Only SourceLocation is validated. The error is added with an empty message on the switch
        // into the invalid state and removed on the switch out, so repeated lookups don't raise
        // CanNext again. That CanNext event is what makes the wizard refresh Next and OK.
        if (columnName == "SourceLocation")
        {
          var message = CheckSourceLocation(false);
          if (message != null && !ErrorCollection.ContainsError("SourceLocation"))
          {
            ErrorCollection.AddError("SourceLocation", "");
            _canNext = false;
            OnPropertyChanged("CanNext");
          }
          else if (message == null && ErrorCollection.ContainsError("SourceLocation"))
          {
            ErrorCollection.RemoveError("SourceLocation");
            _canNext = true;
            OnPropertyChanged("CanNext");
          }
          return message;
        }
        return null;
      }
    }

    private void TestConnectionInternal()
    {
      // Runs in correcting mode, so a missing prefix is added and the test goes on with the
      // corrected _shareName.
      var pathWarning = CheckSourceLocation(true);
      if (pathWarning != null)
      {
        MessageBoxHelper.ShowError(pathWarning);
        return;
      }
      IBardLocalPath remote = IBardLocalPath.Wrap(_shareName);
      try
      {
        Credentials credentials = null;
        if (UseCredentials)
        {
          credentials = new OrdinaryCredentials(Login, UserPassword);
        }
        else
        {
          // Without credentials, an empty user and password pair is sent rather than null.
          credentials = new OrdinaryCredentials(String.Empty, String.Empty);
        }
        using (ISourceConnection connection = _serviceFacade.UserQueriesFacade.CreateConnection(remote, credentials))
        {
          if (connection.GetStatus(remote) == LocalElementStatus.NotExists)
          {
            MessageBoxHelper.ShowError(String.Format(Resource.SMB_NotFoundPath, remote));
            return;
          }
          // Listing files and reading the write time serve as probes. Any exception from them, or
          // from opening the connection, is shown as a failed test with its message.
          connection.GetFiles(remote);
          connection.GetLastWriteTime(remote);
        }
        MessageBoxHelper.ShowInfo(selriFen.Properties.Resources.SMB_ConnectionOK);
      }
      catch(Exception e)
      {
        MessageBoxHelper.ShowError(String.Format(selriFen.Properties.Resources.SMB_ConnectionTestFailed, e.Message));
      }
    }

    public bool LocalCredentialsNotSet
    {
      get
      {
        // Depends only on the chosen protocol and is true whenever SMB is selected;
        // _localCredentialsNotSet does not feed it.
        return _currentProtocol.Tag == RemoteProtocol.SmbTag;
      }
    }

    public override bool CanNext
    {
      get
      {
        return _canNext;
      }
    }
  }
}
