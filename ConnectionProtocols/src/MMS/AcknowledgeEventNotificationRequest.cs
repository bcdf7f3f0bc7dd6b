/*
 * Fixes the request type to acknowledgeEventNotification and keeps the base class's empty encoding
 * and skip-only parsing.
 */
namespace Connection.Protocols.MMS
{
    public class AcknowledgeEventNotificationRequest : ConfirmedServiceRequest
    {
        public override ConfirmedServiceRequestType Type { get { return ConfirmedServiceRequestType.acknowledgeEventNotification; } }
    }
}
