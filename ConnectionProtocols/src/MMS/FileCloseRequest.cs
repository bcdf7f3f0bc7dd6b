/*
 * Identifies a confirmed service request as fileClose through Type, without parameters.
 */
using Connection.Protocols.ASN_1;

namespace Connection.Protocols.MMS
{
    public class FileCloseRequest : ConfirmedServiceRequest
    {
        public override ConfirmedServiceRequestType Type => ConfirmedServiceRequestType.fileClose;
    }
}
