using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace JalraNia.FunctionalSubsystems.CachedFileSystem
{
    /// <summary>
    /// Path of an element in the cached file system given by the internal ids of the folders from
    /// the root down to the element. The empty path is the root. Two paths with the same ids are
    /// equal.
    /// </summary>
    [Serializable]
    public sealed class InternalPath : IEquatable<InternalPath>
    {
        private readonly ulong[] _ids;

        public InternalPath()
        {
            _ids = new ulong[0];
        }

        public InternalPath(IEnumerable<ulong> ids)
        {
            if (ids == null)
            {
                throw new ArgumentNullException("ids");
            }
            _ids = ids.ToArray();
        }

        public InternalPath(InternalPath parent, ulong id)
        {
            if (parent == null)
            {
                throw new ArgumentNullException("parent");
            }
            _ids = new ulong[parent._ids.Length + 1];
            Array.Copy(parent._ids, _ids, parent._ids.Length);
            _ids[parent._ids.Length] = id;
        }

        public IList<ulong> IdPath
        {
            get { return new ReadOnlyCollection<ulong>(_ids); }
        }

        /// <summary>
        /// The id of the element itself; the root has none.
        /// </summary>
        public ulong Last
        {
            get
            {
                if (_ids.Length == 0)
                {
                    throw new InvalidOperationException("The root path has no last id.");
                }
                return _ids[_ids.Length - 1];
            }
        }

        public bool IsRoot()
        {
            return _ids.Length == 0;
        }

        public InternalPath GetParent()
        {
            if (_ids.Length == 0)
            {
                throw new InvalidOperationException("The root path has no parent.");
            }
            return new InternalPath(_ids.Take(_ids.Length - 1));
        }

        public bool Equals(InternalPath other)
        {
            return !ReferenceEquals(other, null) && _ids.SequenceEqual(other._ids);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as InternalPath);
        }

        public override int GetHashCode()
        {
            int hash = 17;
            foreach (ulong id in _ids)
            {
                hash = hash * 31 + id.GetHashCode();
            }
            return hash;
        }

        public static bool operator ==(InternalPath a, InternalPath b)
        {
            return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
        }

        public static bool operator !=(InternalPath a, InternalPath b)
        {
            return !(a == b);
        }

        /// <summary>
        /// The ids separated by '/', with a leading '/'; the root is "/".
        /// </summary>
        public override string ToString()
        {
            return "/" + string.Join("/", _ids.Select(id => id.ToString()).ToArray());
        }
    }
}
