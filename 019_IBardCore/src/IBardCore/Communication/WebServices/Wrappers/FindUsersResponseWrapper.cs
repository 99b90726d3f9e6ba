using System.Collections.Generic;
using JalraNia.RemoteCommunication;

namespace IBardCore.Communication.WebServices.Wrappers
{
  /// <summary>
  /// Wrapper around owner's service FindUsersResponse container.
  /// </summary>
  internal class FoundUsersResult : BackupResponseBase
  {
    private readonly ICollection<IUser> _users;

    private FoundUsersResult(OnlineBackup.FindUsersResponse response) : base(response.err)
    {
      _users = new List<IUser>();

      // A null user array gives an empty Users collection, so callers never receive null.
      if (response.user != null) {
        foreach (OnlineBackup.User user in response.user) {
          // Each service user is converted through an explicit cast to IBardUserWrapper, which
          // must be defined for User.
          _users.Add((IBardUserWrapper)user);
        }
      }
    }

    /// <summary>
    /// Create wrapper from web-service's response container.
    /// </summary>
    /// <param name="response">Service's response container.</param>
    /// <returns>Wrapper around service's response.</returns>
    public static implicit operator FoundUsersResult(OnlineBackup.FindUsersResponse response)
    {
      return new FoundUsersResult(response);
    }

    /// <summary>
    /// Users collections with parameters that have been passed in call to the web-service.
    /// </summary>
    public ICollection<IUser> Users
    {
      get { return _users; }
    }
  }
}
