using Microsoft.ApplicationBlocks.Updater;

/// <summary>
/// Event delegation holder for activation update events
/// </summary>
sealed class ActivationEventHolder
{
    /// <summary>
    /// These fields are private and never assigned here, so every handler stays null unless other
    /// code in this class sets them.
    /// </summary>
    ActivationTaskInitializingEventHandler activationTaskInitialize;
    ActivationTaskInitializationAbortedEventHandler activationTaskAborted;
    ActivationTaskStartedEventHandler activationStart;
    ActivationTaskErrorEventHandler activateionError;
    ActivationTaskCompletedEventHandler activationComplete;
}
