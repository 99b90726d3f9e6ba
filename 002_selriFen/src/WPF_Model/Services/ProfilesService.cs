/*
 * Supplies name validation shared by profile-style services. ConstraintsCheck rejects an item
 * whose name is empty, equals the default profile's display name, or is already used by another
 * item in the collection. NameEqualityComparer compares items by Name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalraNia.DataElements;

namespace selriFen.WPF_Model.Services
{
    public class ProfilesService : IBardClient.WPF_Model.ServiceBase
    {
        public void ConstraintsCheck<T>(
            T profiledItem, 
            ICollection<T> collection,
            string emptyNameExceptionMsg,
            string alreadyExistsExceptionText)
            where T: IProfiledItem
        {
            if (string.IsNullOrEmpty(profiledItem.Name))
            {
                throw new ConstraintsNotSatisfiedException(emptyNameExceptionMsg);
            }
            // The collection must contain a default profile; otherwise First throws
            // InvalidOperationException.
            var defaultItem = collection.Where(profile => profile.IsDefaultProfile).First();
            if (profiledItem.ProfileId != defaultItem.ProfileId)
            {
                if (profiledItem.Name == defaultItem.UserFriendlyName)
                {
                    throw new ConstraintsNotSatisfiedException(alreadyExistsExceptionText);
                }
            }

            // Distinct by name keeps the first item of each name, so ToDictionary cannot fail on
            // duplicate keys. Example: with "Nightly" held by id 5, checking id 7 named "Nightly"
            // throws, while id 5 named "Nightly" passes as an edit of itself.
            var distinctCollection = collection.Distinct(new NameEqualityComparer<T>());
            var nameDict = distinctCollection.ToDictionary(item => item.Name, item => item.ProfileId);
            if (nameDict.ContainsKey(profiledItem.Name))
            {
                long id = nameDict[profiledItem.Name];
                if (id != profiledItem.ProfileId)
                {
                    throw new ConstraintsNotSatisfiedException(alreadyExistsExceptionText);   
                }
            }
        }

        public class NameEqualityComparer<T> : IEqualityComparer<T> where T : IProfiledItem
        {
            public bool Equals(T x, T y)
            {
                // String.Equals here is ordinal and case-sensitive, so "Nightly" and "nightly"
                // count as different names.
                return x.Name.Equals(y.Name);
            }

            public int GetHashCode(T obj)
            {
                return obj.Name.GetHashCode();
            }
        }
    }
}
