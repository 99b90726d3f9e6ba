using System;

namespace JalraNia.DataElements
{
    /// <summary>
    /// Common state of the items stored as profiles (filters, schedules): the id, the name and
    /// whether it is named, default or own. Id -1 marks an item that is not stored yet.
    /// </summary>
    [Serializable]
    public abstract class ProfiledItem : IProfiledItem, ICloneable
    {
        protected long _profileId;
        private string _name;
        private bool _isNamedProfile;
        private bool _isDefaultProfile;

        protected ProfiledItem(long profileId, bool isDefaultProfile)
        {
            _profileId = profileId;
            _isDefaultProfile = isDefaultProfile;
            _name = string.Empty;
        }

        protected ProfiledItem(long profileId, string name)
            : this(profileId, false)
        {
            _name = name ?? string.Empty;
            _isNamedProfile = !string.IsNullOrEmpty(name);
        }

        public long ProfileId
        {
            get { return _profileId; }
            set { _profileId = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public bool IsNamedProfile
        {
            get { return _isNamedProfile; }
            set { _isNamedProfile = value; }
        }

        public virtual bool IsDefaultProfile
        {
            get { return _isDefaultProfile; }
        }

        /// <summary>
        /// The name of a named profile; empty for the default one.
        /// </summary>
        public string UserFriendlyName
        {
            get { return IsNamedProfile && !IsDefaultProfile ? (_name ?? string.Empty) : string.Empty; }
        }

        /// <summary>
        /// An item that is neither named nor default belongs to a single task.
        /// </summary>
        public bool IsOwn
        {
            get { return !IsNamedProfile && !IsDefaultProfile; }
        }

        /// <summary>
        /// True until the item has been stored and got its id.
        /// </summary>
        public bool IsNew
        {
            get { return _profileId <= 0; }
        }

        public abstract object Clone();

        /// <summary>
        /// Copies the profile state; derived classes add their own fields.
        /// </summary>
        public virtual void CopyTo(ProfiledItem target)
        {
            target._profileId = _profileId;
            target._name = _name;
            target._isNamedProfile = _isNamedProfile;
            target._isDefaultProfile = _isDefaultProfile;
        }
    }
}
