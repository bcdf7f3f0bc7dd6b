/*
 * Confirmed-service response class declaring only Type, which reports the
 * getProgramInvocationAttributes kind.
 */
using System;

namespace Connection.Protocols.MMS
{
    public class GetProgramInvocationAttributesResponse : ConfirmedServiceResponse
    {
        public override ConfirmedServiceResponseType Type { get { return ConfirmedServiceResponseType.getProgramInvocationAttributes; } }
    }
}
