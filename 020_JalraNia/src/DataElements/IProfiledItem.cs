namespace JalraNia.DataElements
{
    /// <summary>
    /// This interface describes an object which can be restricted with profile. Profile is usefull if there
    /// is only one client for used storages.
    /// </summary>
    public interface IProfiledItem
    {
        /// <summary>
        /// Gets the state of the profile. If there is a profile with Default value, the object is available for every
        /// client connected to the same storage.
        /// </summary>
        /// <value>true if this object have a profile set as Default; otherwise false.</value>
        bool IsDefaultProfile { get; }

        /// <summary>
        /// Gets the state of the profile. If there is a profile with non-empty name, the object is available for the only
        /// client connected to the same storage with the same system username.
        /// </summary>
        /// <value>true if this object have a profile set with non-empty name; otherwise false.</value>
        bool IsNamedProfile { get; }

        /// <summary>
        /// The name of the profile.
        /// </summary>
        /// <value>The string with a name of the profile or empty string.</value>
        string Name { get; set; }

        /// <summary>
        /// Gets the profile name for user's friendly use. Empty string when default profile is being used.
        /// </summary>
        /// <value>Name of the profile presentable to the user or empty string. Not null.</value>
        string UserFriendlyName { get; }

        /// <summary>
        /// Profile ID property.
        /// </summary>
        /// <value>ID (greater or equal to 0) of assigned profile. -1 if the object is not bound with a profile.</value>
        long ProfileId { get; set; }

        /// <summary>
        /// Defines the ownership of this stored element. True means that is belongs to an account.
        /// It's not possible to modify a shared element.
        /// </summary>
        bool IsOwn { get; }
    }
}
