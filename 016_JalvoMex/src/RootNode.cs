/// <summary>
/// Level of an operation published through the ExceptionNotifier; operations below the
/// notifier's MinimumLevel are only traced.
/// </summary>
internal enum RootNode
{
    Default = 0,
}
