using JalraNia.RemoteCommunication;

namespace IBardCore.Communication.WebServices.Wrappers {
  /// <summary>
  /// Wrapper around owner's service FindUsers container.
  /// </summary>
  internal class FindUsersWrapper {
    private readonly OnlineBackup.FindUsers _fu;

    /// <summary>
    /// Every criterion is assigned as given, nulls included. No defaults or trimming are applied
    /// here.
    /// </summary>
    public FindUsersWrapper(string login, string name, string surname, string city) {
      _fu = new OnlineBackup.FindUsers();
      _fu.login = login;
      _fu.name = name;
      _fu.surname = surname;
      _fu.city = city;
    }

    /// <summary>
    /// Returns wrapped web-service's request container.
    /// </summary>
    /// <param name="wrapper">Wrapper to get service container from.</param>
    /// <returns>Wrapped service container.</returns>
    public static implicit operator OnlineBackup.FindUsers(FindUsersWrapper wrapper) {
      // Returns the same container every time, so changes made by the caller show up in later
      // conversions.
      return wrapper._fu;
    }
  }
}
