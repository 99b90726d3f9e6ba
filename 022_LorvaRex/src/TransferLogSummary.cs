/// <summary>
/// Holds per-result transfer counts and a compressed summary blob, set once in the constructor
/// through private setters and exposed read-only. Outcome folds the counts into one result: any
/// unspecified, failed or error count gives Error, otherwise any warning gives Warning, otherwise
/// Success.
/// </summary>
internal sealed class TransferLogSummary : JalraNia.FunctionalSubsystems.TransferTasksManagement.ITransferLogSummary {
    /// <summary>
    /// Kept as the array reference passed in; CompressedSummary returns that same array.
    /// </summary>
    private readonly byte[] _compressedSummary;
    private int _enqueued;
    private int _errors;
    private int _succeeded;
    private int _failed;
    private int _warnings;
    private int _unspecified;
    /// <summary>
    /// Parameter order differs from field order, with errors fourth after failed, so callers
    /// passing counts positionally must follow this order.
    /// </summary>
    public TransferLogSummary(int enqueued, int succeeded, int failed, int errors, int warnings, int unspecified, byte[] compressedSummary) {
        SetEnqueued(enqueued);
        SetSucceeded(succeeded);
        SetFailed(failed);
        SetWarnings(warnings);
        SetUnspecified(unspecified);
        SetErrors(errors);
        _compressedSummary = compressedSummary;
    }
    public int Enqueued {
        get {
            return _enqueued;
        }
    }
    private void SetEnqueued(int value) {
        _enqueued = value;
    }
    public int Errors {
        get {
            return _errors;
        }
    }
    private void SetErrors(int value) {
        _errors = value;
    }
    public int Succeeded {
        get {
            return _succeeded;
        }
    }
    private void SetSucceeded(int value) {
        _succeeded = value;
    }
    public int Failed {
        get {
            return _failed;
        }
    }
    private void SetFailed(int value) {
        _failed = value;
    }
    public int Warnings {
        get {
            return _warnings;
        }
    }
    private void SetWarnings(int value) {
        _warnings = value;
    }
    public int Unspecified {
        get {
            return _unspecified;
        }
    }
    private void SetUnspecified(int value) {
        _unspecified = value;
    }
    public byte[] CompressedSummary {
        get {
            return _compressedSummary;
        }
    }
    public RSyncLib.DataPackages.InitTaskPackages.SynchronizationSatisfactionNeed.SSNOutcome Outcome {
        get {
            // Enqueued and Succeeded never affect the result; for example 3 warnings plus 1
            // failure give Error, since the error checks come first.
            if (Unspecified != 0 || Failed != 0 || Errors != 0) {
                return RSyncLib.DataPackages.InitTaskPackages.SynchronizationSatisfactionNeed.SSNOutcome.Error;
            }
            if (Warnings != 0) {
                return RSyncLib.DataPackages.InitTaskPackages.SynchronizationSatisfactionNeed.SSNOutcome.Warning;
            }
            return RSyncLib.DataPackages.InitTaskPackages.SynchronizationSatisfactionNeed.SSNOutcome.Success;
        }
    }
}
