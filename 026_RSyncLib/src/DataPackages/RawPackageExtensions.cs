/*
 * Adds Guid arrays to RawPackage as an Int32 count followed by each Guid as a length-prefixed byte
 * array.
 */
using RSyncLib.Exceptions;
using System.Collections.Generic;
using System.Diagnostics;

namespace RSyncLib.DataPackages
{
    internal static class RawPackageExtensions
    {
        public static void WriteGuidArray(this RawPackage package, System.Guid[] arr)
        {
            package.WriteInt32(arr.Length);
            foreach (var item in arr)
            {
                package.WriteBytesArray(item.ToByteArray());
            }
        }

        public static System.Guid[] ReadGuidArray(this RawPackage package)
        {
            // A count of 0 gives an empty array, and a negative count throws
            // MalformedDataRecievedException even in release builds where Debug.Assert is absent.
            var n = package.ReadInt32();
            Debug.Assert(n >= 0);
            if (n<0)
            {
                throw new MalformedDataRecievedException("Negative array length received");
            }
            var list = new List<System.Guid>(n);
            for (int i = 0; i < n; i++)
            {
                // Each element goes through ReadBytesArray's bounds check, and the Guid
                // constructor throws ArgumentException unless exactly 16 bytes arrive.
                list.Add(new System.Guid(package.ReadBytesArray()));
            }
            return list.ToArray();
        }
    }
}
