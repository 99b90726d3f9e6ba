/*
 * Wraps a stored crash-recovery record id with a one-shot remove that calls back into a supplied
 * delete delegate.
 */
using JalraNia.CrashRecovery;

namespace CrashRecovery
{
    class ICrashRecoveryInfoHandleImpl : ICrashRecoveryInfoHandle
    {
        internal delegate bool DeleteById(long id);

        DeleteById _deleter;
        bool _isRemoved;
        long _id;

        internal ICrashRecoveryInfoHandleImpl(DeleteById deleter, long id)
        {
            _deleter = deleter;
            _id = id;
        }
        public int Id
        {
            get { return (int)_id; }
        }
        public void Remove()
        {
            // Later Remove calls do nothing, and the flag is set even when the delegate returns
            // false.
            if (!_isRemoved)
            {
                _deleter.Invoke(_id);
                _isRemoved = true;
            }
        }
    }
}
