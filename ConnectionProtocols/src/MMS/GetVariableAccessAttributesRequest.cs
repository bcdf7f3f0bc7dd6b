/*
 * Writes and reads the BER form of a getVariableAccessAttributes request, whose single parameter
 * is either an object name under context tag [0] or an address under tag [1]. ParameterType, set
 * by the typed constructors or by Parse, picks which field GetBytes encodes, nesting that element
 * inside a context-specific constructed element numbered by Type. Parse accepts bytes with or
 * without that outer element and, on success, removes one element from the front of the caller's
 * list.
 */
using System.Collections.Generic;
using System.Linq;
using Connection.Protocols.ASN_1;

namespace Connection.Protocols.MMS
{
    public class GetVariableAccessAttributesRequest : ConfirmedServiceRequest
    {
        public override ConfirmedServiceRequestType Type => ConfirmedServiceRequestType.getVariableAccessAttributes;

        /// <summary>
        /// Selects one of name or address; GetBytes encodes only the selected field, so assigning
        /// the other has no effect on the output.
        /// </summary>
        public virtual GetVariableAccessAttributesRequestParameters ParameterType { get; set; }

        #region Основные поля

        /// <summary>
        /// Тэг [0]
        /// </summary>
        public MmsObjectName name { get; set; }

        /// <summary>
        /// Тэг [1]
        /// </summary>
        public MmsAddress address { get; set; }

        #endregion

        /// <summary>
        /// ParameterType keeps its default here, so GetBytes writes whichever parameter that
        /// default matches, or an empty outer element if none.
        /// </summary>
        public GetVariableAccessAttributesRequest() { }
        public GetVariableAccessAttributesRequest(MmsObjectName _name)
        {
            ParameterType = GetVariableAccessAttributesRequestParameters.name;
            name = _name;
        }

        public GetVariableAccessAttributesRequest(MmsAddress _address)
        {
            ParameterType = GetVariableAccessAttributesRequestParameters.address;
            address = _address;
        }

        private List<byte> GetBytesName()
        {
            // A null name still yields a [0] element, just with zero-length contents.
            var ber = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, 0, name?.GetBytes() ?? new List<byte>());
            return ber.GetBytes();
        }

        private List<byte> GetBytesAddress()
        {
            var ber = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, 1, address?.GetBytes() ?? new List<byte>());
            return ber.GetBytes();
        }

        private List<byte> GetBytesParameters()
        {
            switch (ParameterType)
            {
                case GetVariableAccessAttributesRequestParameters.name: return GetBytesName();
                case GetVariableAccessAttributesRequestParameters.address: return GetBytesAddress();
                default: return new List<byte>();
            }
        }

        public override List<byte> GetBytes()
        {
            // The outer tag number is the service kind cast to int, placing the parameter element
            // one level inside it.
            var ber = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, (int)Type, GetBytesParameters());

            return ber.GetBytes();
        }

        public bool ParseName(ref string message, ref List<byte> data)
        {
            name = new MmsObjectName();
            // The field is replaced by a new object before parsing, whatever the parse result.
            return name.Parse(ref message, ref data);
        }

        public bool ParseAddress(ref string message, ref List<byte> data)
        {
            address = new MmsAddress();
            return address.Parse(ref message, ref data);
        }

        public override bool Parse(ref string message, ref List<byte> data)
        {
            message = $"{message}->GetVariableAccessAttributesRequest";

            var ber = new BER(data);

            if (ber.InvalidStructure)
            {
                message = string.Format("{0}: {1}", message, global::Connection.Properties.Localization.Asn1ParseError);
                return false;
            }

            // The parameter element may arrive inside the outer service element that GetBytes writes.
            var pBer = ber.Identifier.TagNumber == (int)Type ? new BER(ber.Data) : ber;

            if (pBer.InvalidStructure)
            {
                message = string.Format("{0}: {1}", message, global::Connection.Properties.Localization.Asn1ParseError);
                return false;
            }

            var comp = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, pBer.Identifier.Class, pBer.Identifier.Type);

            // CompareIdentifier returns an empty string on a match; any other text describes the
            // mismatch and is appended to message.
            if (comp == string.Empty)
            {
                // The tag number is cast straight to the enum; a number with no matching case
                // reaches the default branch and fails.
                ParameterType = (GetVariableAccessAttributesRequestParameters)pBer.Identifier.TagNumber;
                var nData = pBer.Data;

                switch (ParameterType)
                {
                    case GetVariableAccessAttributesRequestParameters.name: if (!ParseName(ref message, ref nData)) return false; break;
                    case GetVariableAccessAttributesRequestParameters.address: if (!ParseAddress(ref message, ref nData)) return false; break;
                    default: message = string.Format("{0}: неопознанный тип параметра", message); return false;
                }
            }
            else
            {
                message = string.Format("{0}: {1}", message, comp);
                return false;
            }

            // Drops the whole first element, outer wrapper included, so the next element can be
            // parsed from the same list; every failure path returns before this, leaving data
            // untouched.
            data = data.Skip(ber.Length).ToList();
            return true;
        }
    }
}
