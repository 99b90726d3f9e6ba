/*
 * Result of running a test: success, warning or error.
 */
namespace Utils.HotTesting
{
    public enum TestOutcome
    {
        Success,
        Warning,
        Error
    }
}
