using System.ServiceProcess;

namespace galraRix.Bootstrapper.Service
{
    /// <summary>
    /// The Windows service: start and stop run the same Conductor as the console mode.
    /// </summary>
    public class galraRixService : ServiceBase
    {
        private Conductor _conductor;

        public galraRixService()
        {
            ServiceName = BrandingConstants.AppServiceName;
        }

        protected override void OnStart(string[] args)
        {
            _conductor = new Conductor();
            _conductor.Compose();
            _conductor.Play();
            // A major upgrade stops the application; the service then stops as the console does.
            _conductor.Stopped += delegate { Stop(); };
        }

        protected override void OnStop()
        {
            if (_conductor != null)
            {
                _conductor.Stop();
                _conductor.Dispose();
                _conductor = null;
            }
        }
    }
}
