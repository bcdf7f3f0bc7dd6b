/*
 * Marks a confirmed-service response of the reportPoolSemaphoreStatus kind; the class adds only
 * that fixed Type.
 */
using Connection.Properties;
using Connection.Protocols.ASN_1;

namespace Connection.Protocols.MMS
{
    public class ReportPoolSemaphoreStatusResponse : ConfirmedServiceResponse
    {
        public override ConfirmedServiceResponseType Type
        {
            get { return ConfirmedServiceResponseType.reportPoolSemaphoreStatus; }
        }
    }
}
