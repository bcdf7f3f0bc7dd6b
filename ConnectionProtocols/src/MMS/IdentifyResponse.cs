/*
 * Confirmed-service response class whose only declared member, Type, returns identify.
 */
using System;

namespace Connection.Protocols.MMS
{
    public class IdentifyResponse : ConfirmedServiceResponse
    {
        public override ConfirmedServiceResponseType Type { get { return ConfirmedServiceResponseType.identify; } }

    }
}
