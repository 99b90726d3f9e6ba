/*
 * Supplies the ExceptionUserNotifyPolicy through one parameterless call.
 */
using Utils;

namespace JalraNia.HighLevelLogic
{
    public interface IExceptionUserNotifyPolicyProvider
    {
        ExceptionUserNotifyPolicy GetExceptionUserNotifyPolicy();
    }
}
