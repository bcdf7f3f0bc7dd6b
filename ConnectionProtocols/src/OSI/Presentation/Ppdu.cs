using Connection.Protocols.ASN_1;

namespace Connection.Protocols.OSI.Presentation
{
    /// <summary>
    /// ASN.1-нотация для PPDU.
    /// </summary>
    public class Ppdu
    {
    }
}
