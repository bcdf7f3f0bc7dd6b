using Connection.Protocols.ASN_1;
using System.Collections.Generic;

namespace Connection.Protocols.MMS
{
    /// <summary>
    /// GetBytes encodes the concludeErrorPDU tag; the field below holds the concludeRequestPDU
    /// tag.
    /// </summary>
    public class ConcludeErrorPdu:MmsPdu
    {
        public override MmsPduType Type
        {
            get
            {
                return MmsPduType.concludeErrorPDU;
            }
        }

        /// <summary>
        /// Produces a context-specific constructed record with an empty body, that is, only a tag
        /// and a zero length.
        /// </summary>
        public List<byte> GetBytes()
        {
            BER ber = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, (int)MmsPduType.concludeErrorPDU, new List<byte>());
            return ber.GetBytes();
        }

        /// <summary>
        /// Built once per instance; GetBytes builds its own record and does not read this field.
        /// </summary>
        private BER BerConcludeRequestPdu = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, (int)MmsPduType.concludeRequestPDU, new List<byte>());
    }
}
