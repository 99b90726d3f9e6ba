using System;
using JalraNia.HighLevelLogic;
using ServiceClientCommon;
using ServiceClientCommon.API;

namespace IBardCLI
{
    /// <summary>
    /// Posted by the command line ("--triggerId=ID --user=PROFILE") when the system's scheduled
    /// task of a schedule's trigger is due: inside the service, the logged facade of the profile
    /// runs the trigger (its schedule's file tasks are synchronized, its databases backed up). The
    /// task waits while the profile is not logged on.
    /// </summary>
    [Serializable]
    class RaiseSynchronizationNeedTask : APITask
    {
        private readonly long _triggerId;
        private readonly string _profileHash;

        public RaiseSynchronizationNeedTask(long triggerId, string profileHash)
            : base(DateTime.MaxValue)
        {
            _triggerId = triggerId;
            _profileHash = profileHash;
        }

        public override string Name
        {
            get { return "RaiseSynchronizationNeedTask"; }
        }

        public override void Run(IServiceAdministrator serviceAdministrator)
        {
            IServiceFacade sf = serviceAdministrator.FindServiceFacadeByProfileHash(_profileHash);
            sf.ScheduleFacade.RunTrigger(_triggerId, sf.BackgroundSynchronization, sf.SQLServerBackup);
            TaskResult = true;
        }

        public override CheckTaskResult CheckTask(IServiceAdministrator serviceAdministrator)
        {
            CheckTaskResult ret = base.CheckTask(serviceAdministrator);
            if (ret != CheckTaskResult.Ok)
            {
                return ret;
            }
            return serviceAdministrator.FindServiceFacadeByProfileHash(_profileHash) != null
                       ? CheckTaskResult.Ok
                       : CheckTaskResult.InsufficientRights;
        }
    }
}
