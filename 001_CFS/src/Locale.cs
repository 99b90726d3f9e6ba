/// <summary>
/// The cache's own texts. Their resources are lost and are not rewritten: each property gives
/// its own name as a stable token.
/// </summary>
internal static class Locale
{
    public static string FSModel_Core_FSElement_Update_ArgumentNullException { get { return nameof(FSModel_Core_FSElement_Update_ArgumentNullException); } }

    public static string FSModel_Core_FSElement_GetDescriptorNotSupportedEx { get { return nameof(FSModel_Core_FSElement_GetDescriptorNotSupportedEx); } }

    public static string FSModel_TaskHandler_ArgumentNullExceptionHandlerMap { get { return nameof(FSModel_TaskHandler_ArgumentNullExceptionHandlerMap); } }

    public static string FSModel_TaskHandler_ThreadNameFormat { get { return nameof(FSModel_TaskHandler_ThreadNameFormat); } }

    public static string FSModel_TaskHandler_PushTaskException { get { return nameof(FSModel_TaskHandler_PushTaskException); } }
}
