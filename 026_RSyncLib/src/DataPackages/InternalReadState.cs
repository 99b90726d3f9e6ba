/*
 * Carries the state of one RawPackage.BeginRead through its two callbacks and is itself the
 * IAsyncResult returned to the caller. Buffer first holds the 6-byte header, then the payload, and
 * RawPackage fills in as each part arrives.
 */
using System;

namespace RSyncLib.DataPackages
{
    internal class InternalReadState : LazyAsyncResult
    {
        private byte[] buffer;

        private LazyAsyncResult userAsyncResult;

        private FixedSizeReader reader;

        private RawPackage rawPackage;

        public InternalReadState(AsyncCallback callback, object state):base(callback, state)
        {
        }

        public byte[] Buffer { get => buffer; set => buffer = value; }
        public LazyAsyncResult UserAsyncResult { get => userAsyncResult; set => userAsyncResult = value; }
        public FixedSizeReader Reader { get => reader; set => reader = value; }
        public RawPackage RawPackage { get => rawPackage; set => rawPackage = value; }
    }
}
