/*
 * Models an MMS object name as a choice of three forms, told apart by the context-specific tag
 * number: a vmdSpecific identifier, a domainSpecific pair of identifiers, or an aaSpecific
 * identifier. Type serves as the tag number in both directions. GetBytes writes (int)Type as the
 * tag, and Parse sets Type from the tag it reads and then passes the element's content to the
 * matching field's parser. Only the field for the current Type is used; the others are ignored
 * when encoding and left unchanged when decoding.
 */
using Connection.Protocols.ASN_1;
using Connection.Properties;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.MMS
{
    public class MmsObjectName
    {
        public virtual MmsObjectNameType Type { get; set; }

        /// <summary>
        /// Not read by Parse, which expects the form from the tag number: constructed for
        /// domain-specific, primitive for the other two.
        /// </summary>
        protected virtual Asn1BerType asn1BerType { get; set; }

        public MmsIdentifier vmdSpecific
        { get; set; }

        public MmsObjectNameDomainSpecific domainSpecific
        { get; set; }

        public MmsIdentifier aaSpecific
        { get; set; }

        public MmsObjectName() { }

        /// <summary>
        /// Only the domainSpecific form has a constructor; the other forms are set through Type and
        /// the matching property.
        /// </summary>
        public MmsObjectName(MmsObjectNameDomainSpecific _domainSpecific)
        {
            Type = MmsObjectNameType.domainSpecific;
            domainSpecific = _domainSpecific;
        }

        private List<byte> GetBytesVmdSpecific()
        {
            // The identifier's bare UTF-8 bytes become the primitive content, with no universal
            // wrapper.
            BER ber = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, (int)Type, vmdSpecific.GetBytes());
            return ber.GetBytes();
        }

        private List<byte> GetBytesDomainSpecific()
        {
            // Constructed, because the content is two nested universal-26 identifier elements.
            BER ber = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, (int)Type, domainSpecific.GetBytes());
            return ber.GetBytes();
        }

        private List<byte> GetBytesAaSpecific()
        {
            BER ber = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, (int)Type, aaSpecific.GetBytes());
            return ber.GetBytes();
        }

        public List<byte> GetBytes()
        {
            switch (Type)
            {
                case MmsObjectNameType.vmdSpecific:
                    return GetBytesVmdSpecific();
                case MmsObjectNameType.domainSpecific:
                    return GetBytesDomainSpecific();
                case MmsObjectNameType.aaSpecific:
                    return GetBytesAaSpecific();
                // A Type outside the three forms encodes to nothing rather than failing.
                default:
                    return new List<byte>();
            }
        }

        /// <summary>
        /// Each leaf parser receives only the content bytes, which MmsIdentifier.Parse consumes
        /// whole.
        /// </summary>
        private bool ParseVmdSpecific(ref string message, ref List<byte> data)
        {
            vmdSpecific = new MmsIdentifier();
            return vmdSpecific.Parse(ref message, ref data);
        }

        private bool ParseDomainSpecific(ref string message, ref List<byte> data)
        {
            domainSpecific = new MmsObjectNameDomainSpecific();
            return domainSpecific.Parse(ref message, ref data);
        }

        private bool ParseAaSpecific(ref string message, ref List<byte> data)
        {
            aaSpecific = new MmsIdentifier();
            return aaSpecific.Parse(ref message, ref data);
        }

        public bool Parse(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->ObjectName", message);

            BER ber = new BER(data);
            if (ber.InvalidStructure)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }

            // The expected form depends on the tag read: constructed for domainSpecific and
            // primitive otherwise, and the class must be context-specific. The switch below checks
            // the tag number itself.
            string error = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific, (MmsObjectNameType)ber.Identifier.TagNumber == MmsObjectNameType.domainSpecific ? Asn1BerType.Constructed : Asn1BerType.Primitive, ber.Identifier.Class, ber.Identifier.Type);
            if (error == string.Empty)
            {
                Type = (MmsObjectNameType)ber.Identifier.TagNumber;
                List<byte> apdu = ber.Data;
                switch (Type)
                {
                    case MmsObjectNameType.vmdSpecific:
                        if (!ParseVmdSpecific(ref message, ref apdu)) return false;
                        break;
                    case MmsObjectNameType.domainSpecific:
                        if (!ParseDomainSpecific(ref message, ref apdu)) return false;
                        break;
                    case MmsObjectNameType.aaSpecific:
                        if (!ParseAaSpecific(ref message, ref apdu)) return false;
                        break;
                    // A tag number that maps to no form is rejected here with a message.
                    default:
                        message = string.Format("{0}: неопознанный тип параметра", message);
                        return false;
                }
            }
            else
            {
                message = string.Format("{0}: {1}", message, error);
                return false;
            }

            // Data is advanced past the whole element only on success.
            data = data.Skip(ber.Length).ToList();
            return true;
        }
    }
}
