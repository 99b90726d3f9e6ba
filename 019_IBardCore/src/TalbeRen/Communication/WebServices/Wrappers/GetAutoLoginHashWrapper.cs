/*
 * Builds a GetWebLoginHash request. A present tag number sets both tag and tagSpecified, while an
 * absent one leaves tagSpecified false. The parameters string goes into p, and the implicit
 * conversion returns the built request object itself.
 */
using System;
using TalbeRen.OnlineBackup;

namespace TalbeRen.Communication.WebServices.Wrappers
{
    class GetAutoLoginHashWrapper
    {
        GetWebLoginHash _gwlh;

        public GetAutoLoginHashWrapper(Int32? takNumber, String parameters)
        {
            _gwlh = new GetWebLoginHash();
            if (takNumber.HasValue)
            {
                _gwlh.tag = takNumber.Value;
                _gwlh.tagSpecified = true;
            }
            else 
            {
                _gwlh.tagSpecified = false;
            }
            _gwlh.p = parameters;
        }

        public static implicit operator GetWebLoginHash(GetAutoLoginHashWrapper wrapper)
        {
            return wrapper._gwlh;
        }
    }
}
