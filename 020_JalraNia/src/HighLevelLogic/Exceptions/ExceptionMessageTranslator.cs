namespace JalraNia.HighLevelLogic.Exceptions
{
    using System;

    /// <summary>
    /// Gives the text that the user is shown for an exception: its own message.
    /// </summary>
    public static class ExceptionMessageTranslator
    {
        public static string TranslateExceptionMessage(Exception exception)
        {
            return exception == null ? string.Empty : exception.Message;
        }
    }
}
