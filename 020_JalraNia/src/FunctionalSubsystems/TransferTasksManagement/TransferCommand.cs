/*
 * Commands matching ITransferTask's Pause, Resume, Stop and Hibernate methods.
 */
namespace JalraNia.FunctionalSubsystems.TransferTasksManagement
{
    public enum TransferCommand { Pause, Resume, Stop, Hibernate }
}
