// ReSharper disable once CheckNamespace [deliberate]

namespace JalraNia.HighLevelLogic.ErrorHandling
{
    /// <summary>
    /// Values are spaced by ten and rise in order from Information to Crash.
    /// </summary>
    internal enum ErrorLevelFilter
    {
        Information = 10,
        Failure = 20,
        Crash = 30
    }

    /// <summary>
    /// The in modifier makes the delegate contravariant, so a procedure taking any BackgroundError
    /// can be used where a procedure for a derived error type is expected.
    /// </summary>
    internal delegate void ErrorProcedure<in T>(T error) where T: BackgroundError;

    internal interface IErrorHandler
    {
        ErrorProcedure<BackgroundError> DefaultProcedure { get; set; }
        ErrorProcedure<T> GetErrorHandler<T>() where T: BackgroundError;

        /// <summary>
        /// A level from ErrorLevelFilter.
        /// </summary>
        ErrorLevelFilter ErrorFilter { get; set; }

        void AddErrorHandler<T>(ErrorProcedure<T> newHandler) where T: BackgroundError;
        void RemoveErrorHandler<T>(ErrorProcedure<T> handler) where T: BackgroundError;
        void SetErrorHandler<T>(ErrorProcedure<T> handler) where T: BackgroundError;

        void HandleError<T>(T error) where T : BackgroundError;
    }
}
