/*
 * Event arguments carrying the old and new value of a changed T. Both properties are settable, so
 * after the empty constructor callers fill them in themselves.
 */
namespace JalraNia.HighLevelLogic
{
    using System;

    public class ValueChangedEventArgs<T> : EventArgs
    {
        public ValueChangedEventArgs()
        {
        }

        public ValueChangedEventArgs(T oldValue, T newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public T OldValue { get; set; }
        public T NewValue { get; set; }
    }
}
