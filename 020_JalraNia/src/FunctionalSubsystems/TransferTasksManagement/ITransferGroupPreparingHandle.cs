namespace JalraNia.FunctionalSubsystems.TransferTasksManagement
{
    /// <summary>
    /// Release this handle when preparation ends so the group can stop waiting for tasks.
    /// </summary>
    public interface ITransferGroupPreparingHandle
    {
        void ReleaseHandle();
    }
}
