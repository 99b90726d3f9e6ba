namespace JalraNia.FunctionalSubsystems
{
    /// <summary>
    /// Its EnsureAvaliability call returns the value that was required when the feature is
    /// enabled, which callers can compare with IsEnabled. (The service's implementation derives
    /// from it and overrides IsEnabled, so it is an abstract class.)
    /// </summary>
    [System.Serializable]
    public abstract class AbstractPackageCompressionFeature
    {
        /// <summary>
        /// Determines whether this <see cref="AbstractPackageCompressionFeature"/> is enabled.
        /// </summary>
        /// <value> <c>true</c> if enabled; otherwise, <c>false</c>.</value>
        public abstract bool IsEnabled { get; }

        /// <summary>
        /// Enables or disables the feature.
        /// </summary>
        /// <param name="valueToEnsure">The value to ensure. <c>True</c> to enable the feature, <code>false</code> to disable the feature.</param>
        /// <returns>required value</returns>
        public virtual bool EnsureAvaliability(bool valueToEnsure)
        {
            // Packages are compressed only when the caller wants it and the feature is on.
            return valueToEnsure && IsEnabled;
        }
    }
}
