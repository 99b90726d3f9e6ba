/*
 * A serializable exception that adds no state of its own.
 */
using System;
using System.Runtime.Serialization;

namespace LorvaRex.RSync
{
  [Serializable]
  internal class UploadCancelledException : Exception
  {
    public UploadCancelledException()
    {
    }

    /// <summary>
    /// The base constructor restores the serialized Exception state.
    /// </summary>
    protected UploadCancelledException(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
  }
}
