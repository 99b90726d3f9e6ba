/*
 * Serializable event data carrying a LogonStatus that can be set after construction.
 */
using System;

namespace ElriDor
{
  [Serializable]
  internal class LogonStatusEventArgs : EventArgs
  {
    public LogonStatus Status { get; set; }
  }
}
