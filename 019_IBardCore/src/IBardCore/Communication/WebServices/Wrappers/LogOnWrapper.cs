namespace IBardCore.Communication.WebServices.Wrappers
{
  /// <summary>
  /// Wrapper around OB service's Login and ForceLogin calls.
  /// </summary>
  internal class LogOnWrapper
  {
    private readonly OnlineBackup.Login _login;
    private readonly OnlineBackup.ForceLogin _forceLogin;

    /// <summary>
    /// Both request containers are built up front with the same context, version and language. Only
    /// ForceLogin gets the sid to log out.
    /// </summary>
    public LogOnWrapper(OnlineBackup.Context ctx, string version, string lang, string sidToLogout)
    {
      _login = new OnlineBackup.Login();
      _login.ctx = ctx;
      _login.ver = version;
      _login.lang = lang;

      _forceLogin = new OnlineBackup.ForceLogin();
      _forceLogin.ctx = ctx;
      _forceLogin.ver = version;
      _forceLogin.lang = lang;
      _forceLogin.loSid = sidToLogout;
    }

    /// <summary>
    /// Returns wrapped web-service's request container.
    /// </summary>
    /// <param name="wrapper">Wrapper to get service container from.</param>
    /// <returns>Wrapped service container.</returns>
    public static implicit operator OnlineBackup.Login(LogOnWrapper wrapper)
    {
      // The target type of the conversion picks which call is made. Each conversion hands out the
      // same container instance.
      return wrapper._login;
    }

    /// <summary>
    /// Returns wrapped web-service's request container.
    /// </summary>
    /// <param name="wrapper">Wrapper to get service container from.</param>
    /// <returns>Wrapped service container.</returns>
    public static implicit operator OnlineBackup.ForceLogin(LogOnWrapper wrapper)
    {
      return wrapper._forceLogin;
    }
  }
}
