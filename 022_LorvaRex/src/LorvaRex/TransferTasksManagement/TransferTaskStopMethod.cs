/*
 * Enumerates two stop methods for transfer tasks: Stop as 0 and Hibernate as 1.
 */
namespace LorvaRex.TransferTasksManagement
{
    internal enum TransferTaskStopMethod
    {
        Stop = 0,
        Hibernate = 1
    }
}
