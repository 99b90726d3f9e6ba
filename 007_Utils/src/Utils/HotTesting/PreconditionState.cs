/*
 * Three states a precondition can report: unmet, errored, or met.
 */
namespace Utils.HotTesting
{
    public enum PreconditionState
    {
        Unmet, Error, Met
    }
}
