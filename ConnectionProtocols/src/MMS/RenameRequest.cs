/*
 * Fixes the request type to rename and inherits the base's empty encoding and skip-only parsing.
 */
namespace Connection.Protocols.MMS
{
    public class RenameRequest : ConfirmedServiceRequest
    {
        public override ConfirmedServiceRequestType Type => ConfirmedServiceRequestType.rename;
    }
}
