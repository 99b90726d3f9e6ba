/*
 * Lets callers obtain the HotTestManager that tests are run against.
 */
namespace Utils.HotTesting
{
    public interface IHotTestManagerProvider
    {
        HotTestManager GetManager();
    }
}
