/*
 * Keeps a bounded, newest-first history of errors for display and decides whether each posted
 * error should be shown to the user. Every PostErrorMessage overload builds a CollectedError and
 * passes it to one method. That method consults the GUI provider's notify policy, normalizes the
 * times and repeat count, and merges an identical message arriving within two minutes into the
 * newest entry instead of adding a new one. lastSkippedDate carries the state for that merging
 * between calls, and Clear resets it together with the list.
 */
using System;
using IBardClient.WPF_Model;
using JalraNia.HighLevelLogic.GUI;
using WpfUtil.Collections;
using Utils;

namespace selriFen.WPF_Model.Services
{
    public class ErrorCollectingService : ServiceBase
    {
        // the number specifies the number of stored structures
        private const int listMax = 256;

        /// <summary>
        /// New errors are inserted at the front, so First is the newest entry; the list is bounded
        /// to 256 entries.
        /// </summary>
        private readonly BoundedLinkedList<CollectedError> _errors = new BoundedLinkedList<CollectedError>(listMax, OnMaxExcededAction.RemoveFirst);

        /// <summary>
        /// End time of the last occurrence that was merged into the newest entry; null when the
        /// previous post was not merged.
        /// </summary>
        private DateTime? lastSkippedDate;

        public ErrorCollectingService() {}

        //returns the list 
        public BoundedLinkedList<CollectedError> Errors
        {
           get { return _errors; }
        }

        public bool PostErrorMessage(Exception exception, IGuiProvider guiProvider)
        {
            return PostErrorMessage(exception, true, guiProvider);
        }

        public bool PostErrorMessage(Exception exception, CollectedError.Subsystem subsystem, IGuiProvider guiProvider)
        {
            return PostErrorMessage(exception,subsystem, true, guiProvider);
        }

        public bool PostErrorMessage(Exception exception, bool notifyUser, IGuiProvider guiProvider)
        {
            return PostErrorMessage(new CollectedError(exception){NotifyUser = notifyUser},guiProvider);
        }

        public bool PostErrorMessage(Exception exception, CollectedError.Subsystem subsystem, bool notifyUser, IGuiProvider guiProvider)
        {
            return PostErrorMessage(new CollectedError(exception, subsystem) { NotifyUser = notifyUser }, guiProvider);
        }

        public bool PostErrorMessage(CollectedError collectedError, IGuiProvider guiProvider)
        {
            // The returned flag is true only if NotifyUser is set, the message type is not Custom
            // and the policy accepts the exception. PostExceptionRaised runs only when the first
            // two of these hold.
            bool show = collectedError.NotifyUser;

            // take a look at the message
            if (show)
            {
                show = collectedError.MessageType_ != MessageType.Custom;
                if (show)
                {
                    ExceptionUserNotifyPolicy exceptionUserNotifyPolicy = guiProvider.ExceptionUserNotifyPolicy;
                    show = exceptionUserNotifyPolicy.ShouldNotifyUser(collectedError.Exception);

                    // report to any subscribers listening for errors
                    exceptionUserNotifyPolicy.PostExceptionRaised(collectedError.Exception);
                }
            }

            // A missing start time, or one later than the end time, is set to the end time. A
            // repeat count of zero or less becomes 1, so every stored entry has a valid range and
            // count.
            if (collectedError.StartErrorTime > collectedError.EndErrorTime || collectedError.StartErrorTime == default(DateTime))
                collectedError.StartErrorTime = collectedError.EndErrorTime;
            if (collectedError.RepeatCount <= 0)
                collectedError.RepeatCount = 1;

            CollectedError last = _errors.Last != null ? _errors.First.Value : null;
            bool repeatException = false;
            if (last != null && collectedError.Message == last.Message)
            {
                // 120000 ms is a two-minute window, measured from the last merged occurrence or,
                // if there is none, from the newest entry's end time. Messages are compared
                // ordinally. Example: the newest entry ends at 10:00:00, and the same message at
                // 10:01:30 is merged and sets lastSkippedDate. Another at 10:03:00 is checked
                // against 10:03:30 and is also merged. One arriving at 10:04:00 instead would be
                // past 10:03:30 and would start a new entry.
                const int interval = 120000;
                DateTime startCompareWith = (lastSkippedDate.HasValue)? 
                    lastSkippedDate.Value : last.EndErrorTime;
                DateTime endCompareWith = startCompareWith.AddMilliseconds(interval);
                if (collectedError.EndErrorTime.CompareTo(endCompareWith) <= 0)
                {
                    lastSkippedDate = collectedError.EndErrorTime;
                    repeatException = true;
                }
                else
                {
                    lastSkippedDate = null;
                }
            }
            else
            {
                lastSkippedDate = null;
            }
            //either update the timestamp on an existing record
            //or add a new one
            AddItem(collectedError, repeatException);

            return show;
        }

        public void Clear()
        {
            lastSkippedDate = null;
            _errors.Clear();
        }

        private void AddItem(CollectedError collectedError, bool repeatedError)
        {
            if (repeatedError)
            {
                // A merged repeat only raises the newest entry's count and end time; the incoming
                // object's own start time and count are dropped.
                CollectedError last = _errors.First.Value;
                last.RepeatCount++;
                last.EndErrorTime = collectedError.EndErrorTime;
            }
            else
            {
                _errors.AddFirst(collectedError);
            }
        }
    }
}
