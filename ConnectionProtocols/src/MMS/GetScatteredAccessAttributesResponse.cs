/*
 * Confirmed-service response class declaring only Type, which reports the
 * getScatteredAccessAttributes kind.
 */
using System;

namespace Connection.Protocols.MMS
{
    public class GetScatteredAccessAttributesResponse : ConfirmedServiceResponse
    {
        public override ConfirmedServiceResponseType Type { get { return ConfirmedServiceResponseType.getScatteredAccessAttributes; } }
    }
}
