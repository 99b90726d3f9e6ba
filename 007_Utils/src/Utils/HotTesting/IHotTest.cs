/*
 * Defines a named test reporting severity and dependency, run for an outcome.
 */
namespace Utils.HotTesting
{
    public interface IHotTest
    {
        string Name { get; }
        TestSeverity Severity { get; }
        TestDependency Dependency { get; }

        TestOutcome Run(HotTestManager ctx);
    }
}
