/*
 * Mutable, serializable record of a cache change: which parent path was affected and whether the
 * change covers its whole subtree. Both values are set at construction and can be replaced through
 * the setter methods, so one instance can be adjusted before it is passed on.
 */
using System;
using JalraNia.FunctionalSubsystems.CachedFileSystem;
using JalraNia.HighLevelLogic;

namespace CFS.Facades.Descriptions
{
    [Serializable]
    sealed class CacheChangeDescription : ICacheChangeDescription
    {
        /// <summary>
        /// Neither the constructor nor the setter checks this value for null.
        /// </summary>
        private InternalPath _parentAffected;
        private bool _wholeSubtreeAffected;

        public CacheChangeDescription(InternalPath parentAffected, bool wholeSubtreeAffected)
        {
            _parentAffected = parentAffected;
            _wholeSubtreeAffected = wholeSubtreeAffected;
        }

        #region ICacheChangeDescription Members

        public InternalPath ParentAffected
        {
            get
            {
                return _parentAffected;
            }
        }

        public void SetParentAffected(InternalPath parentAffected)
        {
            _parentAffected = parentAffected;
        }

        public bool WholeSubtreeAffected
        {
            get
            {
                return _wholeSubtreeAffected;
            }
        }

        public void SetWholeSubtreeAffected(bool value)
        {
            _wholeSubtreeAffected = value;
        }
        #endregion
    }
}
