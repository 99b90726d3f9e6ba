/*
 * Observer contract that acts on a sender and EventArgs-derived arguments.
 */
using System;

namespace Utils
{
    public interface IObserver<TArgs>
        where TArgs : EventArgs
    {
        void PerformAction(object sender, TArgs args);
    }
}
