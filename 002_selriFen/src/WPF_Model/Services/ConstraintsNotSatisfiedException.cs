/*
 * An ArgumentException subtype that only passes the given message to its base constructor.
 */
using System;

namespace selriFen.WPF_Model.Services
{
    public class ConstraintsNotSatisfiedException : ArgumentException
    {
        public ConstraintsNotSatisfiedException(string message)
            : base(message)
        {
            
        }
    }
}
