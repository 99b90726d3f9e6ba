namespace JalraNia.FunctionalSubsystems
{
    /// <summary>
    /// Although its name begins with Abstract, this is an interface. Its EnsureAvaliability call
    /// sets the enabled state and returns the value that was required, which callers can compare
    /// with IsEnabled.
    /// </summary>
    public interface AbstractPackageCompressionFeature
    {
        /// <summary>
        /// Determines whether this <see cref="AbstractPackageCompressionFeature"/> is enabled.
        /// </summary>
        /// <value> <c>true</c> if enabled; otherwise, <c>false</c>.</value>
        bool IsEnabled { get; }

        /// <summary>
        /// Enables or disables the feature.
        /// </summary>
        /// <param name="valueToEnsure">The value to ensure. <c>True</c> to enable the feature, <code>false</code> to disable the feature.</param>
        /// <returns>required value</returns>
        bool EnsureAvaliability(bool valueToEnsure);
    }
}
