/*
 * Fixes the request type to defineAccessControlList and inherits the base's empty encoding and
 * skip-only parsing.
 */
namespace Connection.Protocols.MMS
{
    public class DefineAccessControlListRequest : ConfirmedServiceRequest
    {
        public override ConfirmedServiceRequestType Type { get { return ConfirmedServiceRequestType.defineAccessControlList; } }
    }
}
