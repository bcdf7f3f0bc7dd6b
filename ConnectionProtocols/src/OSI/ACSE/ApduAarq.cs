/*
 * Builds the BER encoding of an ACSE AARQ from six parts. Each part is encoded by its own GetBytes
 * and wrapped in a context-specific constructed tag. The wrapped parts are concatenated in a fixed
 * order and wrapped once more in APPLICATION 0 constructed.
 */
using Connection.Protocols.ASN_1;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace Connection.Protocols.OSI.ACSE
{
    public class ApduAarq: ApduAcse
    {
        public List<byte> applicationContextName { get; set; }
        public ApTitle calledApTitle { get; set; }
        public AeQualifier calledAeQualifier { get; set; }
        public ApTitle callingApTitle { get; set; }
        public AeQualifier callingAeQualifier { get; set; }
        public UserInformation userInformation { get; set; }

        /// <summary>
        /// Stores the references as given; GetBytes later dereferences every one of them, so all
        /// six must be non-null before encoding.
        /// </summary>
        public ApduAarq(List<byte> _applicationContextName, ApTitle _calledApTitle, AeQualifier _calledAeQualifier, ApTitle _callingApTitle, AeQualifier _callingAeQualifier, UserInformation _userInformation)
        {
            applicationContextName = _applicationContextName;
            calledApTitle = _calledApTitle;
            calledAeQualifier = _calledAeQualifier;
            callingApTitle = _callingApTitle;
            callingAeQualifier = _callingAeQualifier;
            userInformation = _userInformation;
        }

        public List<byte> GetBytes()
        {
            // The application context name is first wrapped as a universal OBJECT IDENTIFIER and
            // then again in context tag 1. The other parts differ, because their own GetBytes
            // already produce the inner element.
            var aln = new BER(Asn1BerClassOfTag.Universal, Asn1BerType.Primitive, (int)Asn1BerUniversalTag.ObjectIdentifier, applicationContextName);
            var berAln = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, 1, aln.GetBytes());
            var berCalledApTitle = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, 2, calledApTitle.GetBytes());
            var berCalledAeQualifier = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, 3, calledAeQualifier.GetBytes());
            var berCallingApTitle = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, 6, callingApTitle.GetBytes());
            var berCallingAeQualifier = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, 7, callingAeQualifier.GetBytes());
            var berUserInformation = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, 30, userInformation.GetBytes());
            // Parts are appended in ascending tag order 1, 2, 3, 6, 7, 30, which is the order of
            // the AARQ sequence; tags 4, 5 and 8 to 29 are not emitted.
            var bs = new List<byte>();
            bs.AddRange(berAln.GetBytes());
            bs.AddRange(berCalledApTitle.GetBytes());
            bs.AddRange(berCalledAeQualifier.GetBytes());
            bs.AddRange(berCallingApTitle.GetBytes());
            bs.AddRange(berCallingAeQualifier.GetBytes());
            bs.AddRange(berUserInformation.GetBytes());
            var berAarq = new BER(Asn1BerClassOfTag.Application, Asn1BerType.Constructed, 0, bs);
            return berAarq.GetBytes();
        }
    }
}
