namespace IBardCore.Communication.WebServices.Wrappers
{
  /// <summary>
  /// Current user's information package to carry by invocations of the service's methods.
  /// </summary>
  internal class UserContextWrapper
  {
    private readonly OnlineBackup.Context _context;

    /// <summary>
    /// Lets a Context be passed where a wrapper is expected. A null context yields a wrapper
    /// holding null.
    /// </summary>
    public static implicit operator UserContextWrapper(OnlineBackup.Context context)
    {
      return new UserContextWrapper(context);
    }

    public UserContextWrapper(OnlineBackup.Context context)
    {
      _context = context;
    }

    internal OnlineBackup.Context WrappedUserContext
    {
      get { return _context; }
    }
  }
}
