namespace Connection.Protocols.MMS
{
    /// <summary>
    /// Encodes to nothing and parses by skipping one element.
    /// </summary>
    public class IdentifyRequest : ConfirmedServiceRequest
    {
        public override ConfirmedServiceRequestType Type => ConfirmedServiceRequestType.identify;
    }
}
