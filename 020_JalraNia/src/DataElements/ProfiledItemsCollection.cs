using System;
using System.Collections.Generic;

namespace JalraNia.DataElements
{
    /// <summary>
    /// A list of profiled items (filters, schedules) as the profile stores return them.
    /// </summary>
    [Serializable]
    public class ProfiledItemsCollection<T> : List<T> where T : IProfiledItem
    {
        public ProfiledItemsCollection()
        {
        }

        public ProfiledItemsCollection(IEnumerable<T> items)
            : base(items)
        {
        }

        /// <summary>
        /// The item with the given profile id, or the default value when there is none.
        /// </summary>
        public T GetById(long profileId)
        {
            return Find(item => item.ProfileId == profileId);
        }
    }
}
