using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using Language;
using Utils;

namespace selriFen.WPF_Model.Visitors
{
    /// <summary>
    /// The name and the status icon of a transfer task's extended state, for the status tab: the
    /// state is visited, then LastName and StateIcon are read.
    /// </summary>
    public class ExtendedTTStateNameVisitor : ExtendedTTStateVisitor
    {
        public string LastName { get; private set; }

        public StatusTypes StateIcon { get; private set; }

        public void Visit(Waiting state)
        {
            Set(Resource.ExtTTState_Waiting, StatusTypes.Waiting);
        }

        public void Visit(Connecting state)
        {
            Set(Resource.ExtTTState_Connecting, StatusTypes.Connection);
        }

        public void Visit(WaitingForStream state)
        {
            Set(Resource.ExtTTState_WaitingForStream, StatusTypes.Waiting);
        }

        public void Visit(EvaluatingStreamSize state)
        {
            Set(Resource.ExtTTState_EvaluatingStreamSize, StatusTypes.Counting);
        }

        public void Visit(Transfering state)
        {
            Set(Resource.ExtTTState_Transferring, StatusTypes.Transfering);
        }

        public void Visit(Stopped state)
        {
            Set(Resource.ExtTTState_Stopped, StatusTypes.Stop);
        }

        public void Visit(Completed state)
        {
            Set(Resource.ExtTTState_Completed, StatusTypes.NONE);
        }

        private void Set(string name, StatusTypes icon)
        {
            LastName = name;
            StateIcon = icon;
        }
    }
}
