using System;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;
using LorvaRex.TransferTasksManagement.TransferGrouping;
using Utils;

/// <summary>
/// Class <code>TransferGroupPreparingHandle</code> implements interface <code>ITransferGroupPreparingHandle</code>,
/// which means handle finishing transfers group preparing for future transfer tasks.
/// </summary>
[SmartTraceCustoms(ShowContextParameters = true, CreateActivity = false)]
internal sealed class TransferGroupPreparingHandle : ITransferGroupPreparingHandle
{
    /// <summary>
    /// A new id is made for each handle and used only to tag trace contexts for this handle.
    /// </summary>
    private readonly Guid _handleGuid = Guid.NewGuid();
    private readonly TransferGroup _localTransferStorage;
    private readonly SmartTraceSource _traceSource;

    /// <summary>
    /// Accepts reference to <paramref name="transferGroup"/> which should be release with this handle.
    /// </summary>
    /// <param name="transferGroup">Transfers storage to release.</param>
    public TransferGroupPreparingHandle(TransferGroup transferGroup, ILoggedUserContext userContext)
    {
        // The trace source must be set before the trace context below is created, since that
        // context is opened from it.
        _traceSource = Logger.GetTraceSource("GuiTransferReceiver", userContext);

        using (SmartTraceHandle traceHandle = _traceSource.CreateTraceContext(this, _handleGuid,
            "structor",
            "For transfers group \"{0}\"",
            _handleGuid))
        {
            _localTransferStorage = transferGroup;
        }
    }

    #region ITransferGroupPreparingHandle Members

    /// <summary>
    /// Hands this handle back to its group so the group can finish preparing; the call is traced
    /// under the same id as the constructor.
    /// </summary>
    public void ReleaseHandle()
    {
        using (SmartTraceHandle traceHandle = _traceSource.CreateTraceContext(this, _handleGuid,
            "releasing",
            "For transfers group \"{0}\"",
            _handleGuid))
        {
            _localTransferStorage.ReleasePreparingHandle(this);
        }
    }

    #endregion
}
