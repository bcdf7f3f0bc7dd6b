/*
 * Marks a confirmed-service response of the storeDomainContent kind; the class adds only that
 * fixed Type.
 */
using Connection.Properties;
using Connection.Protocols.ASN_1;

namespace Connection.Protocols.MMS
{
    public class StoreDomainContentResponse : ConfirmedServiceResponse
    {
        public override ConfirmedServiceResponseType Type
        {
            get { return ConfirmedServiceResponseType.storeDomainContent; }
        }
    }
}
