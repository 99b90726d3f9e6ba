/*
 * Gives each caller a new MainApiService built from two static collaborators and the caller's
 * callback. MarshalByRefObject lets the provider be called across application-domain boundaries.
 */
using System;
using ElriDor.Properties;
using galraRix.Api;
using ElriDor.API;
namespace ElriDor
{
    public class ApiProvider : MarshalByRefObject, IApiProvider
    {
        /// <summary>
        /// CreateApi reads these at each call, so each service receives the values assigned at that
        /// moment.
        /// </summary>
        internal static ElriDorAdministrator ServiceAdministrator { get; set; }
        internal static TrustedApplicationsManager TrustedApplications { get; set; }
        
        public IGalraRixSecured CreateApi(IApiCallback callback)
        {
            return new API.MainApiService(ServiceAdministrator, TrustedApplications, callback);
        }
    }
}
