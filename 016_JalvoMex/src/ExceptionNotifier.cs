/// <summary>
/// Defines a handler that receives an operation, and a notifier that keeps one handler per
/// operation type, a fallback handler and a minimum level, and publishes operations to those
/// handlers.
/// </summary>
internal delegate void SyncExceptionHandler<in TOperation>(TOperation operation) where TOperation : OperationBase;

internal interface ExceptionNotifier
{
    SyncExceptionHandler<OperationBase> FallbackHandler { get; set; }
    SyncExceptionHandler<T> GetHandler<T>() where T : OperationBase;
    RootNode MinimumLevel { get; set; }
    void AddHandler<T>(SyncExceptionHandler<T> handler) where T : OperationBase;
    void RemoveHandler<T>(SyncExceptionHandler<T> handler) where T : OperationBase;
    void SetHandler<T>(SyncExceptionHandler<T> handler) where T : OperationBase;
    void Publish<T>(T operation) where T : OperationBase;
}
