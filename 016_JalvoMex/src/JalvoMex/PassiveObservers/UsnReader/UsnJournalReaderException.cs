/*
 * Defines the exception hierarchy for USN journal reader failures. Every constructor routes its
 * message through BuildMessage, which appends the error code and phase. Each subclass fixes the
 * text for one failure kind: journal read error, denied volume access, missing volume, inactive
 * journal, unsupported journaling, journal deletion in progress, unresolved file path, or an
 * unexpected error. Callers can catch a specific kind or the base type. Five of the eight
 * subclasses also accept an inner exception.
 */
using System;

namespace JalvoMex.PassiveObservers.UsnReader
{
    internal class UsnJournalReaderException : Exception
    {
        /// <summary>
        /// For example, message "Read failed.", errorCode 42 and phase "open" produce "Read failed.
        /// Details [errorCode = 42, phase = open].".
        /// </summary>
        private static string BuildMessage(int errorCode, string phase, string message)
        {
            return
                string.Format("{0} Details [errorCode = {1}, phase = {2}].",
                              message, errorCode, phase);
        }

        #region Constructors

        /// <summary>
        /// The base Exception receives the already formatted text, and innerException is kept as
        /// InnerException.
        /// </summary>
        public UsnJournalReaderException(int errorCode, string phase, string message, Exception innerException)
            : base(BuildMessage(errorCode, phase, message), innerException)
        {

        }
        public UsnJournalReaderException(int errorCode, string phase, string message)
            : base(BuildMessage(errorCode, phase, message))
        {
        }
        #endregion

    }

    /// <summary>
    /// Uses a fixed message about a failure while reading the NTFS journal; only the code and phase
    /// vary.
    /// </summary>
    internal class UnableToReadJournal : UsnJournalReaderException
    {
        public UnableToReadJournal(int errorCode, string phase, Exception innerException)
            : base(errorCode, phase, "Wystąpił błąd podczas czytania kroniki NTFS.", innerException)
        {

        }

        public UnableToReadJournal(int errorCode, string phase)
            : base(errorCode, phase, "Wystąpił błąd podczas czytania kroniki NTFS.")
        {

        }
    }

    internal class DeviceAccessDeniedException : UsnJournalReaderException
    {
        public DeviceAccessDeniedException(int errorCode, string phase, Exception innerException)
            : base(errorCode, phase, "Próba dostępu do wolumenu nie powiodła się, gdyż proces nie posiada do niego wystarczających uprawnień.", innerException)
        {

        }

        public DeviceAccessDeniedException(int errorCode, string phase)
            : base(errorCode, phase, "Próba dostępu do wolumenu nie powiodła się, gdyż proces nie posiada do niego wystarczających uprawnień.")
        {

        }
    }

    internal class NotSuchDeviceException : UsnJournalReaderException
    {
        public NotSuchDeviceException(int errorCode, string phase, Exception innerException)
            : base(errorCode, phase, "Próba dostępu do wolumenu nie powiodła się, gdyż wolumen nie istnieje.", innerException)
        {

        }

        public NotSuchDeviceException(int errorCode, string phase)
            : base(errorCode, phase, "Próba dostępu do wolumenu nie powiodła się, gdyż wolumen nie istnieje.")
        {

        }
    }

    /// <summary>
    /// Only subclass whose caller may supply the message text; the two-argument overload falls back
    /// to a fixed generic message.
    /// </summary>
    internal class UnexpectedErrorException : UsnJournalReaderException
    {
        public UnexpectedErrorException(int errorCode, string phase, string message, Exception innerException)
            : base(errorCode, phase, message, innerException)
        {

        }

        public UnexpectedErrorException(int errorCode, string phase, string message)
            : base(errorCode, phase, message)
        {

        }

        public UnexpectedErrorException(int errorCode, string phase)
            : base(errorCode, phase, "Wystąpił nieokreślony błąd.")
        {

        }
    }

    /// <summary>
    /// Kept as a distinct type so the observer's catch block can try to create the journal only for
    /// this failure, before other reader exceptions are handled.
    /// </summary>
    internal class JournalNotActiveException : UsnJournalReaderException
    {
        public JournalNotActiveException(int errorCode, string phase, Exception innerException)
            : base(errorCode, phase, "Kronikowanie wolumenu NTFS jest nieaktywne.", innerException)
        {

        }

        public JournalNotActiveException(int errorCode, string phase)
            : base(errorCode, phase, "Kronikowanie wolumenu NTFS jest nieaktywne.")
        {

        }
    }

    /// <summary>
    /// Offers no inner-exception overload, unlike the earlier subclasses; the same holds for the
    /// two classes below.
    /// </summary>
    internal class JournalNotSupportedException : UsnJournalReaderException
    {
        public JournalNotSupportedException(int errorCode, string phase)
            : base(errorCode, phase, "Wolumen lub system operacyjny nie wspiera kronikowania.")
        {
        }
    }

    internal class JournalDeleteInProgressException : UsnJournalReaderException
    {
        public JournalDeleteInProgressException(int errorCode, string phase)
            : base(errorCode, phase, "Operacja na kronice systemu NTFS nie powiodła się, ponieważ jest ona obecnie usuwana.")
        {
        }
    }

    /// <summary>
    /// The fixed message states that a file path could not be determined from its reference number.
    /// </summary>
    internal class UnableToDetermineFilePathException : UsnJournalReaderException
    {
        public UnableToDetermineFilePathException(int errorCode, string phase)
            : base(errorCode, phase, "Nie powiodło się ustalanie ścieżki pliku na podstawie jego numeru referencyjnego.")
        {
        }
    }
}
