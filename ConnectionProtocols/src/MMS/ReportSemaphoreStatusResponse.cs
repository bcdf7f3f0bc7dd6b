/*
 * Marks a confirmed-service response of the reportSemaphoreStatus kind; the class adds nothing but
 * that fixed Type.
 */
using Connection.Properties;
using Connection.Protocols.ASN_1;

namespace Connection.Protocols.MMS
{
    public class ReportSemaphoreStatusResponse : ConfirmedServiceResponse
    {
        public override ConfirmedServiceResponseType Type
        {
            get { return ConfirmedServiceResponseType.reportSemaphoreStatus; }
        }
    }
}
