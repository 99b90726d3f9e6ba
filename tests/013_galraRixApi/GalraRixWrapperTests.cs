using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using galraRix.Api;
using Xunit;

namespace Tests.GalraRixApi
{
    public class GalraRixWrapperTests
    {
        /// <summary>
        /// Stands for the service's remoting proxy: every call fails with the given exception.
        /// </summary>
        sealed class FailingApi : RealProxy
        {
            readonly Exception error;
            public FailingApi(Exception error) : base(typeof(IGalraRix)) { this.error = error; }
            public override IMessage Invoke(IMessage msg) => new ReturnMessage(error, (IMethodCallMessage)msg);
        }

        static IGalraRix Wrap(Exception error)
        {
            return new IGalraRixWrapper((IGalraRix)new FailingApi(error).GetTransparentProxy(), null);
        }

        [Fact]
        public void RemotingFailureBecomesHostApplicationNotRunning()
        {
            var api = Wrap(new RemotingException("Failed to connect to an IPC Port"));

            var onLogOn = Assert.Throws<InvalidOperationException>(() => api.LogOn("user"));
            Assert.Null(onLogOn.InnerException);
            Assert.NotNull(Resources.HostApplicationNotRunning);
            Assert.Equal(Resources.HostApplicationNotRunning, onLogOn.Message);
            Assert.Throws<InvalidOperationException>(() => api.LogOff());
        }

        [Fact]
        public void OtherFailuresPassThroughUnchanged()
        {
            var error = new ArgumentException("bad path");
            var api = Wrap(error);

            Assert.Same(error, Assert.Throws<ArgumentException>(() => api.Delete("/x")));
            Assert.Same(error, Assert.Throws<ArgumentException>(() => api.GetNetFolder("/x")));
        }
    }
}
