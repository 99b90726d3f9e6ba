/*
 * Base for wrappers whose payload is a list of strings plus a last-part flag. The strings are
 * stored only when ErrorCode is zero, and a null array is replaced by an empty list. On an error
 * reply the collection stays null and IsLastPart stays false.
 */
using System;
using System.Collections.Generic;
using TalbeRen.OnlineBackup;

namespace TalbeRen.Communication.WebServices.Wrappers
{
    class AbstractStringsWrapper : AbstractResponseWrapper
    {
        protected ICollection<string> _strings;
        private bool _lastPart;

        protected AbstractStringsWrapper(CymeVelWSError error, string[] subusers, bool lastPart)
                    : base(error)
        {
            if (this.ErrorCode == 0)
            {
                if (subusers != null)
                {
                    // The array reference itself is stored as the collection.
                    _strings = subusers;
                }
                else
                {
                    _strings = new List<String>();
                }
                _lastPart = lastPart;
            }
        }

        public bool IsLastPart
        {
            get { return _lastPart; }
        }
    }
}
