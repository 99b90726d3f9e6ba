/*
 * Fixes the compression feature's enabled flag at construction; IsEnabled returns it unchanged,
 * and [Serializable] allows serialization.
 */
using System;

using JalraNia.FunctionalSubsystems;

namespace ElriDor
{
    [Serializable]
    public class PackageCompressionFeature : AbstractPackageCompressionFeature
    {
        readonly bool _isEnabled;

        public PackageCompressionFeature(bool isEnabled)
        {
            _isEnabled = isEnabled;
        }

        public override bool IsEnabled
        {
            get { return _isEnabled; }
        }
    }
}
