/*
 * Base for web-service response wrappers; it copies the common error block (code, description,
 * optional GUID) out of a CymeVelWSError. Several subclasses read their payload only when
 * ErrorCode is zero.
 */
using System;
using TalbeRen.OnlineBackup;

namespace TalbeRen.Communication.WebServices.Wrappers
{
    abstract class AbstractResponseWrapper : IResponseWrapper
    {
        private int _errorCode;
        private string _errorDescription;
        private Guid? _errorGuid;

        protected AbstractResponseWrapper(CymeVelWSError error)
        {
            _errorCode = error.code;
            _errorDescription = error.desc;
            if (error.uuid != null)
            {
                // new Guid(string) throws FormatException for text that is not a GUID, so a
                // malformed uuid makes the whole wrapper construction fail.
                _errorGuid = new Guid(error.uuid);
            }
            else
            {
                _errorGuid = null;
            }
        }

        public int ErrorCode
        {
            get { return _errorCode; }
        }

        public string ErrorDescription
        {
            get { return _errorDescription; }
        }

        public Guid? ErrorGuid
        {
            get { return _errorGuid; }
        }
    }
}
