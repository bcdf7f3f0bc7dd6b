/*
 * Encodes and decodes the contents of an ASN.1 EXTERNAL value. It has three parts: a direct
 * reference (universal OBJECT IDENTIFIER), an indirect reference (one-byte universal INTEGER) and
 * an Encoding ([0] context-specific). GetBytes concatenates the three in that order with no outer
 * wrapper, because UserInformation adds the EXTERNAL tag. Parse walks a list of elements and sends
 * each to ParseDirectReference, ParseIndirectReference or ParseEncoding, each of which consumes
 * the element it reads and extends message.
 */
using Connection.Protocols.ASN_1;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace Connection.Protocols.OSI.ACSE
{
    public class External
    {
        public List<byte> directReference { get; set; }
        public Byte indirectReference { get; set; }
        public Encoding encoding { get; set; }

        public External()
        {

        }

        public External(List<byte> _directReference, Byte _indirectReference, Encoding _encoding)
        {
            directReference = _directReference;
            indirectReference = _indirectReference;
            encoding = _encoding;
        }

        public List<byte> GetBytesDirectReference()
        {
            var berRDN = new BER(Asn1BerClassOfTag.Universal,
                    Asn1BerType.Primitive,
                    (int)Asn1BerUniversalTag.ObjectIdentifier,
                    directReference);
            return berRDN.GetBytes();
        }

        /// <summary>
        /// The INTEGER contents are always exactly one byte, the stored value, so 3 gives contents
        /// [0x03].
        /// </summary>
        public List<byte> GetBytesIndirectReference()
        {
            var berIRNData = new List<byte>();
            berIRNData.Add(this.indirectReference);

            var berIRN = new BER(Asn1BerClassOfTag.Universal,
                        Asn1BerType.Primitive,
                        (int)Asn1BerUniversalTag.Integer,
                        berIRNData);
            return berIRN.GetBytes();
        }

        public List<byte> GetBytesEncoding()
        {
            // Requires encoding to be set, since GetBytes calls this unconditionally.
            return encoding.GetBytes();
        }

        public List<byte> GetBytes()
        {
            var data = new List<byte>();
            
            // The encoder fixes the order direct reference, indirect reference, encoding, but
            // Parse accepts these elements in any order.
            data.AddRange(GetBytesDirectReference());
            data.AddRange(GetBytesIndirectReference());
            data.AddRange(GetBytesEncoding());

            return data;
        }

        /// <summary>
        /// Both reference parsers follow one pattern: append the path step, parse the first
        /// element, and check class, type and tag. They then store the value and drop the element's
        /// Length bytes; on failure data is not advanced.
        /// </summary>
        public bool ParseDirectReference(ref string message, ref List<byte> data)
        {
            message = $"{message}->Direct-reference";
            var berRDN = new BER(data);

            if (berRDN.InvalidStructure)
            {
                message = $"{message}: {Properties.Localization.Asn1ParseError}";
                return false;
            }

            var e = BER.CompareIdentifier(Asn1BerClassOfTag.Universal,
                Asn1BerType.Primitive,
                (int)Asn1BerUniversalTag.ObjectIdentifier,
                berRDN.Identifier.Class,
                berRDN.Identifier.Type,
                berRDN.Identifier.TagNumber);

            if (e == String.Empty)
            {
                this.directReference = berRDN.Data;
            }
            else
            {
                message = $"{message}: {e}";
                return false;
            }

            data = data.Skip(berRDN.Length).ToList();
            return true;
        }

        public bool ParseIndirectReference(ref string message, ref List<byte> data)
        {
            message = $"{message}->Indirect-reference";
            var berIRN = new BER(data);

            if (berIRN.InvalidStructure)
            {
                message = $"{message}: {Properties.Localization.Asn1ParseError}";
                return false;
            }

            var e = BER.CompareIdentifier(Asn1BerClassOfTag.Universal,
                Asn1BerType.Primitive,
                (int)Asn1BerUniversalTag.Integer,
                berIRN.Identifier.Class,
                berIRN.Identifier.Type,
                berIRN.Identifier.TagNumber);

            if (e == String.Empty)
            {
                // GetValueInt's result is narrowed to Byte to fit indirectReference.
                this.indirectReference = (Byte)berIRN.GetValueInt();
            }
            else
            {
                message = $"{message}: {e}";
                return false;
            }

            data = data.Skip(berIRN.Length).ToList();
            return true;
        }

        public bool ParseEncoding(ref string message, ref List<byte> data)
        {
            // A fresh Encoding is created on each call, so a second [0] element replaces the
            // first.
            encoding = new Encoding();

            if (!encoding.Parse(ref message, ref data))
            {
                return false;
            }
            
            return true;
        }

        public bool Parse(ref string message, ref List<byte> data)
        {
            // The path is fixed once and message is reset to it on every pass, so an error reports
            // only the element that failed, not steps from earlier elements.
            var go_up = $"{message}->External";

            // Every branch either shrinks data or returns false, which is what ends the loop; a
            // repeated reference element overwrites the earlier value.
            while (data.Count > 0)
            {
                message = go_up;
                var beruInformation = new BER(data);

                if (beruInformation.InvalidStructure)
                {
                    message = $"{message}: {Properties.Localization.Asn1ParseError}";
                    return false;
                }
                if (beruInformation.Identifier.Class == Asn1BerClassOfTag.Universal &&
                    beruInformation.Identifier.Type == Asn1BerType.Primitive)
                {
                    switch ((Asn1BerUniversalTag)beruInformation.Identifier.TagNumber)
                    {
                        case Asn1BerUniversalTag.Integer: // Indirect-reference [2] INTEGER,
                            if (!ParseIndirectReference(ref message, ref data))
                            {
                                return false;
                            }
                            break;
                        case Asn1BerUniversalTag.ObjectIdentifier: // Direct-reference [6] OBJECT IDENTIFIER,
                            if (!ParseDirectReference(ref message, ref data))
                            {
                                return false;
                            }
                            break;
                        // Other universal primitive tags are skipped whole rather than rejected.
                        default:
                            data = data.Skip(beruInformation.Length).ToList();
                            break;
                    }
                }
                else if (beruInformation.Identifier.Class == Asn1BerClassOfTag.ContextSpecific)
                {
                    // Any context-specific element goes to ParseEncoding, which accepts only
                    // constructed tag 0, so a [1] element, for example, makes the whole parse fail
                    // instead of being skipped.
                    if(!ParseEncoding(ref message, ref data))
                    {
                        return false;
                    }
                }
                else
                {
                    // Application, private and universal constructed elements are skipped without
                    // inspection.
                    data = data.Skip(beruInformation.Length).ToList();
                }
            }
            return true;
        }
    }
}
