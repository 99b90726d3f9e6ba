/*
 * Copies property values from one object to another by reflection. The two-list overload pairs
 * source and target properties by exact, case-sensitive name. The one-list overload writes each
 * source PropertyInfo straight onto the target, so the target must be of a type that declares
 * those properties. The two-object overload picks the readable and writable public properties of
 * the source's runtime type and passes them to the one-list overload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Utils
{
    public static class ReflectionHelper
    {
        public static void CopyProperties(IEnumerable<PropertyInfo> fromFields, 
            IEnumerable<PropertyInfo> toFields, 
            object fromRecord, object toRecord)
        {
            PropertyInfo fromField = null;
            PropertyInfo toField = null;


            // A null list copies nothing and raises no error.
            if (fromFields == null) return;
            if (toFields == null) return;

            try
            {
                foreach (PropertyInfo field in fromFields)
                {
                    fromField = field;

                    // Every target property is scanned for each source property; the first name
                    // match wins and the scan stops there.
                    foreach (PropertyInfo prop in toFields)
                    {
                        toField = prop;

                        if (fromField.Name == toField.Name)
                        {
                            // The value is assigned as read, so a type mismatch makes SetValue
                            // throw.
                            toField.SetValue(toRecord, fromField.GetValue(fromRecord, null), null);
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }


        }

        public static void CopyProperties(IEnumerable<PropertyInfo> fromFields,
                                          object fromRecord, object toRecord)
        {
            PropertyInfo fromField = null;
            PropertyInfo toField = null;

            if (fromFields == null) return;

            foreach (PropertyInfo field in fromFields)
            {
                fromField = field;

                toField = fromField;
                // If toRecord is not an instance of the declaring type, SetValue throws.
                toField.SetValue(toRecord, fromField.GetValue(fromRecord, null), null);
                
            }


        }

        public static void CopyProperties(object fromRecord, object toRecord)
        {
            var allFields = fromRecord.GetType().GetProperties();
            // Where is lazy, so the filter runs only as the copy loop enumerates it.
            var readWriteFields = allFields.Where( p => p.CanRead && p.CanWrite);

            CopyProperties(readWriteFields, fromRecord, toRecord);
        }
        /// <summary>
        /// Check if property is defined in the type
        /// </summary>
        /// <param name="t"></param>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public static bool IsPropertyExists(System.Type t, string propertyName)
        {
            // Matches public properties by case-sensitive name and throws AmbiguousMatchException
            // if more than one matches.
            return t.GetProperty(propertyName) != null;
        }
    }
}
