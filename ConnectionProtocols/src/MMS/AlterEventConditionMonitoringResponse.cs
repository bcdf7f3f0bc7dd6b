/*
 * Marks a confirmed service response as the alterEventConditionMonitoring kind, with no fields.
 */
namespace Connection.Protocols.MMS
{
    public class AlterEventConditionMonitoringResponse : ConfirmedServiceResponse
    {
        public override ConfirmedServiceResponseType Type => ConfirmedServiceResponseType.alterEventConditionMonitoring;
    }
}
