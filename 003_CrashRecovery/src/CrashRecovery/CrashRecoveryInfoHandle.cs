using JalraNia.CrashRecovery;

namespace CrashRecovery
{
    class CrashRecoveryInfoHandle : ICrashRecoveryInfoHandle
    {
        internal delegate bool DeleteById(long id);

        DeleteById _deleter;
        bool _isRemoved;
        long _id;

        internal CrashRecoveryInfoHandle(DeleteById deleter, long id)
        {
            _deleter = deleter;
            _id = id;
        }
        public void Remove()
        {
            if (!_isRemoved)
            {
                _deleter.Invoke(_id);
                _isRemoved = true;
            }
        }
    }
}
