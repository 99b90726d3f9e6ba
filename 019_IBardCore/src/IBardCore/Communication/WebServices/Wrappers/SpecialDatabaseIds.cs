namespace IBardCore.Communication.WebServices.Wrappers
{
  /// <summary>
  /// Special database items values.
  /// We have no control over the database - those values are given by IBard specification.
  /// </summary>
  internal enum SpecialDatabaseIds : long
  {
    /// <summary>
    /// Null means "no id" - root of the client's backup has null parent.
    /// </summary>
    Null = 0,
  }
}
