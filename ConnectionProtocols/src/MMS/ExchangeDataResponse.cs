/*
 * Marks a confirmed service response as the exchangeData kind, fieldless.
 */
namespace Connection.Protocols.MMS
{
    public class ExchangeDataResponse : ConfirmedServiceResponse
    {
        public override ConfirmedServiceResponseType Type => ConfirmedServiceResponseType.exchangeData;
    }
}
