/*
 * Confirmed-service response class declaring only Type, which reports the
 * getDataExchangeAttributes kind.
 */
using System;

namespace Connection.Protocols.MMS
{
    public class GetDataExchangeAttributesResponse : ConfirmedServiceResponse
    {
        public override ConfirmedServiceResponseType Type { get { return ConfirmedServiceResponseType.getDataExchangeAttributes; } }
    }
}
