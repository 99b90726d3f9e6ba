using System;

namespace Utils.HotTesting
{
    /// <summary>
    /// Base of the self-tests: RunInternal makes assertions, and Run turns the first failed one
    /// (or any exception) into an Error outcome.
    /// </summary>
    public abstract class HotTest : IHotTest
    {
        /// <summary>
        /// Thrown by a failed assertion; Run reports it as an error.
        /// </summary>
        public class AssertionException : Exception
        {
            public AssertionException(string message) : base(message) { }
        }

        public virtual string Name
        {
            get { return GetType().Name; }
        }

        public virtual TestSeverity Severity
        {
            get { return TestSeverity.Basic; }
        }

        public virtual TestDependency Dependency
        {
            get { return TestDependency.NotLogged; }
        }

        public TestOutcome Run(HotTestManager ctx)
        {
            try
            {
                RunInternal(ctx);
                return TestOutcome.Success;
            }
            catch (Exception e)
            {
                Logger.WriteText("Hot test {0} failed: {1}", Name, e.Message);
                return TestOutcome.Error;
            }
        }

        protected abstract void RunInternal(HotTestManager ctx);

        protected void AssertEquals(object actual, object expected)
        {
            if (!Equals(actual, expected))
                throw new AssertionException(string.Format("Expected <{0}>, got <{1}>", expected ?? "null", actual ?? "null"));
        }

        /// <summary>
        /// Fails unless the action throws an exception of type <typeparamref name="T"/>.
        /// </summary>
        protected void AssertException<T>(Action action) where T : Exception
        {
            try
            {
                action();
            }
            catch (T)
            {
                return;
            }
            catch (Exception e)
            {
                throw new AssertionException(string.Format("Expected {0}, got {1}", typeof(T).Name, e.GetType().Name));
            }
            throw new AssertionException(string.Format("Expected {0}, nothing thrown", typeof(T).Name));
        }
    }
}
