/*
 * Encodes and decodes a read request as one context-specific constructed element whose tag number
 * is the read service type. GetBytes joins the optional [0] boolean and the [1] access
 * specification, then wraps them. Parse unwraps the outer element, reads the first inner tag to
 * decide whether the boolean is present, then parses the access specification from what is left.
 * Each Parse method appends its name to message and, on success, removes one element from the
 * front of data.
 */
using Connection.Protocols.ASN_1;
using Connection.Properties;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.MMS
{
    /// <summary>
    /// Read request: optional [0] specificationWithResult, then [1] variable access specification.
    /// </summary>
    public class ReadRequest : ConfirmedServiceRequest
    {
        /// <summary>
        /// Used as the tag number of the outer wrapper in GetBytes.
        /// </summary>
        public override ConfirmedServiceRequestType Type => ConfirmedServiceRequestType.read;

        public MmsBoolean specificationWithResult
        { get; set; }

        public MmsVariableAccessSpecification variableAccessSpecification
        { get; set; }

        public ReadRequest()
        {
            // Only the parameterless constructor sets this field, so parsing it after the other
            // constructor hits a null.
            specificationWithResult = new MmsBoolean(false);
        }

        /// <summary>
        /// specificationWithResult stays null here, so GetBytes writes no [0] element.
        /// </summary>
        public ReadRequest(MmsVariableAccessSpecification _variableAccessSpecification)
        {
            variableAccessSpecification = _variableAccessSpecification;
        }

        private List<byte> GetBytesSpecificationWithResult()
        {
            // A null field is left out of the encoding altogether.
            if (specificationWithResult == null)
            {
                return new List<byte>();
            }

            BER ber = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, 0, specificationWithResult != null ? specificationWithResult.GetBytes() : new List<byte>());
            return ber.GetBytes();
        }

        /// <summary>
        /// variableAccessSpecification is dereferenced without a check, so it must be set before
        /// encoding.
        /// </summary>
        private List<byte> GetBytesVariableAccessSpecification()
        {
            BER ber = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, 1, variableAccessSpecification.GetBytes());
            return ber.GetBytes();
        }

        public override List<byte> GetBytes()
        {
            List<byte> bytes = new List<byte>();
            bytes.AddRange(GetBytesSpecificationWithResult());
            bytes.AddRange(GetBytesVariableAccessSpecification());

            // The inner encodings are wrapped in one constructed element, e.g. content starting
            // 0x80 (tag 0, primitive) or 0xA1 (tag 1, constructed).
            BER ber = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, (int)Type, bytes);
            return ber.GetBytes();
        }

        public bool ParseSpecificationWithResult(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->SpecificationWithResult", message);

            BER ber = new BER(data);
            if (ber.InvalidStructure)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }

            // This overload also compares the tag number, so only a context-specific primitive
            // element with tag 0 passes.
            string error = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, 0, ber.Identifier.Class, ber.Identifier.Type, ber.Identifier.TagNumber);
            if (error == string.Empty)
            {
                // This receives the element content only.
                List<byte> content = ber.Data;
                // Parses into the existing instance rather than a new one.
                if (!specificationWithResult.Parse(ref message, ref content)) return false;
            }
            else
            {
                message = string.Format("{0}: {1}", message, error);
                return false;
            }

            // On any earlier failure data is returned unchanged.
            data = data.Skip(ber.Length).ToList();
            return true;
        }

        public bool ParseVariableAccessSpecification(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->VariableAccessSpecification", message);

            BER ber = new BER(data);
            if (ber.InvalidStructure)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }

            // Checks tag 1, as encoding writes tag 1.
            string error = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, 1, ber.Identifier.Class, ber.Identifier.Type, ber.Identifier.TagNumber);
            if (error == string.Empty)
            {
                List<byte> content = ber.Data;
                variableAccessSpecification = new MmsVariableAccessSpecification();
                // A fresh instance is created, so a failed parse leaves a partly filled object in
                // the property.
                if (!variableAccessSpecification.Parse(ref message, ref content)) return false;
            }
            else
            {
                message = string.Format("{0}: {1}", message, error);
                return false;
            }

            data = data.Skip(ber.Length).ToList();
            return true;
        }

        public override bool Parse(ref string message, ref List<byte> data)
        {
            string tmpMessage = string.Format("{0}->ReadRequest", message);
            message = tmpMessage;

            // Only the outer structure is checked here, not its class or tag.
            BER ber = new BER(data);
            if (ber.InvalidStructure)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }

            // The inner parse methods advance apdu, so the access specification is read from
            // whatever the optional element left.
            List<byte> apdu = ber.Data;

            // The selector is the first inner element's tag number.
            BER first = new BER(apdu);
            // An invalid first element or a tag other than 0 skips the optional part and leaves
            // apdu unchanged; a tag-0 element that fails to parse aborts the whole request.
            if (!first.InvalidStructure && (first.Identifier.TagNumber == 0) && (!ParseSpecificationWithResult(ref message, ref apdu))) return false;
            // Drops the "->SpecificationWithResult" suffix so the next error path starts at
            // ReadRequest.
            message = tmpMessage;
            if (!ParseVariableAccessSpecification(ref message, ref apdu)) return false;

            // The outer data moves past the whole request, and any bytes left in apdu after the
            // access specification are ignored.
            data = data.Skip(ber.Length).ToList();

            return true;
        }
    }
}
