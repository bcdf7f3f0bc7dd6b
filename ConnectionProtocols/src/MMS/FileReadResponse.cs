/*
 * Confirmed-service response class whose only declared member, Type, returns fileRead.
 */
using System;

namespace Connection.Protocols.MMS
{
    public class FileReadResponse : ConfirmedServiceResponse
    {
        public override ConfirmedServiceResponseType Type { get { return ConfirmedServiceResponseType.fileRead; } }
    }
}
