/*
 * Holds a presentation provider reason and serializes it as a single raw byte, the enum value cast
 * to byte, with no tag or length header around it.
 */
using Connection.Protocols.ASN_1;
using Connection.Properties;
using System.Collections.Generic;

namespace Connection.Protocols.OSI.Presentation
{
    public class ProviderReason
    {
        public  ProviderReasonType Reason { get; set; }

        public ProviderReason() { }

        public ProviderReason(ProviderReasonType _reason)
        {
            this.Reason = _reason;
        }

        public List<byte> GetBytes()
        {
            return new List<byte> { (byte)Reason };
        }
    }
}
