/*
 * Hands out, as a MarshalByRefObject, the administrator stored in a static property that this
 * assembly assigns.
 */
using System;
using ServiceClientCommon;

namespace ElriDor
{
    public class ElriDorAdministratorProvider : MarshalByRefObject, IServiceAdministratorProvider
    {
        public static IServiceAdministrator DefaultServiceAdministrator{ get; internal set; }

        public IServiceAdministrator ServiceAdministrator
        {
            get { return DefaultServiceAdministrator; }
        }
    }
}
