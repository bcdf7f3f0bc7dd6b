/*
 * Holds an address in one of three forms (numeric, symbolic or unconstrained), with Type telling
 * which member is in use. It turns the address into or out of a single primitive context-specific
 * BER element whose tag number is the numeric value of Type. Encoding goes from GetBytes to
 * GetBytesParameters, which picks the member matching Type. Parse reads the element from the front
 * of data, takes Type from its tag number, hands the contents to the matching Parse method and
 * only then drops the whole element from data. Every Parse step appends a segment to message, so a
 * failure reports a path such as "->MmsAddress->NumericAddress: ...".
 */
using Connection.Protocols.ASN_1;
using Connection.Properties;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.MMS
{
    /// <summary>Адрес</summary>
    public class MmsAddress
    {
        /// <summary>Тип адреса</summary>
        public virtual MmsAddressType Type { get; set; }

        /// <summary>Структура: Числовой адрес</summary>
        public MmsUnsigned32 numericAddress { get; set; }
        /// <summary>Структура: Символьный адрес</summary>
        public MmsString symbolicAddress { get; set; }
        /// <summary>Структура: Неограниченный адрес</summary>
        public MmsOctetString unconstrainedAddress { get; set; }

        /// <summary>
        /// Leaves Type at its default and all three members null; Parse fills in Type and the one
        /// member it names.
        /// </summary>
        public MmsAddress() { }
        public MmsAddress(MmsUnsigned32 _numericAddress)
        {
            Type = MmsAddressType.numericAddress;
            numericAddress = _numericAddress;
        }
        public MmsAddress(MmsString _symbolicAddress)
        {
            Type = MmsAddressType.symbolicAddress;
            symbolicAddress = _symbolicAddress;
        }
        public MmsAddress(MmsOctetString _unconstrainedAddress)
        {
            Type = MmsAddressType.unconstrainedAddress;
            unconstrainedAddress = _unconstrainedAddress;
        }


        /// <summary>
        /// Each of these three reads only its own member, so that member must be set; the typed
        /// constructors and Parse set just the one matching Type. The symbolic form is written with
        /// its universal encoding, the other two with their plain GetBytes.
        /// </summary>
        public List<byte> GetBytesNumericAddress()
        {
            return numericAddress.GetBytes();
        }
        public List<byte> GetBytesSymbolicAddress()
        {
            return symbolicAddress.UniversalGetBytes();
        }
        public List<byte> GetBytesUnconstrainedAddress()
        {
            return unconstrainedAddress.GetBytes();
        }
        public List<byte> GetBytesParameters()
        {
            switch (Type)
            {
                case MmsAddressType.numericAddress:
                    return GetBytesNumericAddress();
                case MmsAddressType.symbolicAddress:
                    return GetBytesSymbolicAddress();
                case MmsAddressType.unconstrainedAddress:
                    return GetBytesUnconstrainedAddress();
                default:
                    // A Type outside the three forms encodes as an element with empty contents
                    // rather than failing.
                    return new List<byte>();
            }
        }
        public List<byte> GetBytes()
        {
            // The tag number is (int)Type, so the enum values double as tag numbers; Parse reads
            // them back the same way.
            BER address = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, (int)Type, GetBytesParameters());
            return address.GetBytes();            
        }


        /// <summary>
        /// Each of these appends its segment to message even on success, creates a fresh member and
        /// lets it parse the contents; the member's own parse method reports any failure.
        /// </summary>
        public bool ParseNumericAddress(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->NumericAddress", message);
            numericAddress = new MmsUnsigned32();
            if (!numericAddress.Parse(ref message, ref data))
                return false;
            return true;
        }
        public bool ParseSymbolicAddress(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->SymbolicAddress", message);
            symbolicAddress = new MmsString();
            if (!symbolicAddress.UniversalParse(ref message, ref data))
                return false;
            return true;
        }
        public bool ParseUnconstrainedAddress(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->UnconstrainedAddress", message);
            unconstrainedAddress = new MmsOctetString();
            if (!unconstrainedAddress.Parse(ref message, ref data))
                return false;
            return true;
        }
        public bool Parse(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->MmsAddress", message);

            // Decodes one BER element from the start of data; any bytes after it are left for the
            // caller.
            BER address = new BER(data);
            if (address.InvalidStructure)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }
            else
            {
                // This overload compares only class and primitive form, not the tag number,
                // because the tag number is what selects the form below; an empty string means
                // they matched.
                string error = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, address.Identifier.Class, address.Identifier.Type);
                if (error == string.Empty)
                {
                    Type = (MmsAddressType)address.Identifier.TagNumber;
                    // Sub-parsers work on this separate list of contents; what they leave in it is
                    // not used, since data advances by the whole element below.
                    List<byte> address_data = address.Data;
                    switch (Type)
                    {
                        case MmsAddressType.numericAddress:
                            if (!ParseNumericAddress(ref message, ref address_data))
                                return false;
                            break;
                        case MmsAddressType.symbolicAddress:
                            if (!ParseSymbolicAddress(ref message, ref address_data))
                                return false;
                            break;
                        case MmsAddressType.unconstrainedAddress:
                            if (!ParseUnconstrainedAddress(ref message, ref address_data))
                                return false;
                            break;
                        default:
                            // Type already holds the unrecognised tag number at this point.
                            message = string.Format("{0}: неопознанный тип параметра", message);
                            return false;
                    }

                }
                else
                {
                    message = string.Format("{0}: {1}", message, error);
                    return false;
                }
            }
            // Length is taken as the size of the whole element, so the next element starts at
            // data[0]; every failure returns before here, leaving data as it was.
            data = data.Skip(address.Length).ToList();
            return true;
        }
    }
}
