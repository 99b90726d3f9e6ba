using System;
using System.Collections.Generic;
using IBardCore.OnlineBackup;
using JalraNia.Logging;

namespace IBardCore.Communication.WebServices.Wrappers
{
  /// <summary>
  /// Wrapper around owner's service LoginResponse container.
  /// </summary>
  internal class LogOnResponseWrapper : AbstractResponseWrapper
  {
    private readonly LoginResult _loginResult;

    /// <summary>
    /// Login and ForceLogin responses share the error field and the result type, so one wrapper
    /// serves both.
    /// </summary>
    private LogOnResponseWrapper(LoginResponse response)
      :base(response.err)
    {
      _loginResult = response.loginResult;
    }

    private LogOnResponseWrapper(ForceLoginResponse response)
      : base(response.err) {
      _loginResult = response.loginResult;
    }

    /// <summary>
    /// Creates wrapper from web-service's login response container.
    /// </summary>
    /// <param name="response">Service container to wrap.</param>
    /// <returns>Wrapper around service's response.</returns>
    public static implicit operator LogOnResponseWrapper(LoginResponse response)
    {
      return new LogOnResponseWrapper(response);
    }

    ///<summary>
    /// Creates wrapper from web-service's force login response container.
    /// </summary>
    /// <param name="response">Service container to wrap.</param>
    /// <returns>Wrapper around service's response.</returns>
    public static implicit operator LogOnResponseWrapper(ForceLoginResponse response)
    {
      return new LogOnResponseWrapper(response);
    }

    /// <summary>
    /// User id assigned by the OB service.
    /// </summary>
    public long UserId
    {
      // Every property reads the stored login result directly. Use them only when the response
      // actually holds a result.
      get { return _loginResult.uid; }
    }

    /// <summary>
    /// User hash to use when communicating with the OB service.
    /// </summary>
    public string UserHash
    {
      get { return _loginResult.uhash; }
    }

    /// <summary>
    /// Assigned client license valid until this date.
    /// </summary>
    public DateTime ClientExpirationDate
    {
      get { return _loginResult.exp; }
    }

    /// <summary>
    /// Up-to-date version informations.
    /// </summary>
    public string VersionInfo
    {
      get { return _loginResult.info; }
    }

    /// <summary>
    /// Newest version string.
    /// </summary>
    public string NewestVersion
    {
      get { return _loginResult.ver; }
    }

    /// <summary>
    /// Indicates if versioning is available for current user.
    /// </summary>
    public bool VersioningAvailable
    {
      get { return _loginResult.verav; }
    }

    /// <summary>
    /// Indicates if SQL backup is available for current user.
    /// </summary>
    public bool SQLBackupAvailable
    {
      get { return _loginResult.sqlav; }
    }

    /// <summary>
    /// Indicates if compression is available for current user.
    /// </summary>
    public bool CompressionAvaliable
    {
      get { return _loginResult.compressav; }
    }
    
    /// <summary>
    /// Login of the algorithm user.
    /// </summary>
    public string Login
    {
      get { return this._loginResult.login; }
    }

    /// <summary>
    /// Email of the algorithm user.
    /// </summary>
    public string Email
    {
      get { return this._loginResult.emil; }
    }

    /// <summary>
    /// Indicates if given user has administrational privileges.
    /// </summary>
    public bool IsAdmin
    {
      get { return this._loginResult.adm; }
    }

    /// <summary>
    /// Indicates if given user has commercial privileges.
    /// </summary>
    public bool IsCorporate
    {
      get { return this._loginResult.ca; }
    }

    /// <summary>
    /// Indicates if given user has partner privileges.
    /// </summary>
    public bool IsPartner
    {
      get { return this._loginResult.pa; }
    }

    /// <summary>
    /// A new dictionary is built on every read, so changes to it are not kept.
    /// </summary>
    public IDictionary<string, string> ComputersAvailableToLogout
    {
      get
      {
        var retVal = new Dictionary<string, string>();
        if (_loginResult.ses != null)
        {
          foreach (var computer in _loginResult.ses)
          {
            // Keys are the s values and values the n values, with a null n stored as an empty
            // string. A repeated or null s makes Add throw.
            retVal.Add(computer.s, computer.n == null ? string.Empty : computer.n);
          }
        }
        return retVal;
      }
    }
  }
}
