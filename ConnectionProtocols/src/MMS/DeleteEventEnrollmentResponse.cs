/*
 * Marks a confirmed service response as the deleteEventEnrollment kind, with no fields.
 */
namespace Connection.Protocols.MMS
{
    public class DeleteEventEnrollmentResponse : ConfirmedServiceResponse
    {
        public override ConfirmedServiceResponseType Type => ConfirmedServiceResponseType.deleteEventEnrollment;
    }
}
