/*
 * Encodes and decodes the get-variable-access-attributes confirmed response as BER. GetBytes
 * concatenates each field's context-tagged encoding in a fixed order and wraps the result in a
 * constructed tag numbered by Type. Parse checks that outer tag, then calls ParseParameters
 * repeatedly over its content. Each call dispatches on one inner tag number to a field helper, and
 * that helper replaces the matching property. Parsing accepts the fields in any order, a repeated
 * tag overwrites the earlier value, and a field absent from the input keeps whatever value the
 * object already held. On error, message accumulates a "->" path naming the failing field; data is
 * advanced only on success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Connection.Protocols.MMS
{
    /// <summary>
    /// Variable access attributes response: each attribute is a context-specific tag whose number
    /// comes from GetVariableAccessAttributesResponseParameters.
    /// </summary>
    public class GetVariableAccessAttributesResponse : ConfirmedServiceResponse
    {
        /// <summary>
        /// The numeric value of Type is the outer context-specific tag number, both when GetBytes
        /// wraps the fields and when Parse checks the incoming tag.
        /// </summary>
        public override ConfirmedServiceResponseType Type { get { return ConfirmedServiceResponseType.getVariableAccessAttributes; } }

        /// <summary>
        /// mmsDeletable and typeDescription are always encoded, so both must be set before
        /// GetBytes; the other three are skipped when null.
        /// </summary>
        public MmsBoolean mmsDeletable { get; set; }
        public MmsAddress address { get; set; }
        public MmsTypeDescription typeDescription { get; set; }
        public MmsIdentifier accessControlList { get; set; }
        public MmsVisibleString meaning { get; set; }

        #region BER parameters

        /// <summary>
        /// Writes a primitive tag around the MmsBoolean's own bytes, matching the primitive check
        /// ParseParameters applies to this tag number; a null mmsDeletable is not guarded here.
        /// </summary>
        private List<byte> GetBytesMmsDeletable()
        {
            var tag = new ASN_1.BER(
                ASN_1.Asn1BerClassOfTag.ContextSpecific,
                ASN_1.Asn1BerType.Primitive,
                (int)GetVariableAccessAttributesResponseParameters.mmsDeletable,
                mmsDeletable.GetBytes());

            return tag.GetBytes();
        }

        /// <summary>
        /// A null address contributes no bytes, which leaves the field out of the encoding.
        /// </summary>
        private List<byte> GetBytesAddress()
        {
            if (address == null)
                return new List<byte>();

            var tag = new ASN_1.BER(
                ASN_1.Asn1BerClassOfTag.ContextSpecific,
                ASN_1.Asn1BerType.Constructed,
                (int)GetVariableAccessAttributesResponseParameters.address,
                address.GetBytes());

            return tag.GetBytes();
        }

        /// <summary>
        /// Constructed, unlike the neighbouring scalar fields, because ParseParameters requires the
        /// constructed bit for this tag number; changing either side alone breaks round-tripping.
        /// </summary>
        private List<byte> GetBytesTypeDescription()
        {
            var tag = new ASN_1.BER(
                ASN_1.Asn1BerClassOfTag.ContextSpecific,
                ASN_1.Asn1BerType.Constructed,
                (int)GetVariableAccessAttributesResponseParameters.typeDescription,
                typeDescription.GetBytes());

            return tag.GetBytes();
        }

        /// <summary>
        /// Encoded as a primitive tag, which matches the primitive check made when parsing this
        /// parameter.
        /// </summary>
        private List<byte> GetBytesAccessControlList()
        {
            if (accessControlList == null)
                return new List<byte>();

            var res = new ASN_1.BER(
                ASN_1.Asn1BerClassOfTag.ContextSpecific,
                ASN_1.Asn1BerType.Primitive,
                (int)GetVariableAccessAttributesResponseParameters.accessControlList,
                accessControlList.GetBytes());

            return res.GetBytes();
        }

        /// <summary>
        /// A null meaning writes nothing, so the field is simply absent and Parse leaves the
        /// property untouched for that response.
        /// </summary>
        private List<byte> GetBytesMeaning()
        {
            if (meaning == null)
                return new List<byte>();

            var res = new ASN_1.BER(
                ASN_1.Asn1BerClassOfTag.ContextSpecific,
                ASN_1.Asn1BerType.Primitive,
                (int)GetVariableAccessAttributesResponseParameters.meaning,
                meaning.GetBytes());

            return res.GetBytes();
        }

        #endregion
        #region GetBytes

        /// <summary>
        /// Fields are written in the order of their parameter numbers, as the tag numbers appear in
        /// the enum.
        /// </summary>
        public override List<byte> GetBytes()
        {
            var resBytes = new List<byte>();
            resBytes.AddRange(GetBytesMmsDeletable());
            resBytes.AddRange(GetBytesAddress());
            resBytes.AddRange(GetBytesTypeDescription());
            resBytes.AddRange(GetBytesAccessControlList());
            resBytes.AddRange(GetBytesMeaning());

            // Only the fields that produced bytes end up inside this wrapper, so the outer content
            // length varies with how many optional fields are set.
            var resp = new ASN_1.BER(ASN_1.Asn1BerClassOfTag.ContextSpecific,
                                ASN_1.Asn1BerType.Constructed,
                                (int)Type, resBytes);
            return resp.GetBytes();
        }

        #endregion
        #region Parse

        /// <summary>
        /// The field helpers parse the inner content of a tag already checked by ParseParameters
        /// and report success or failure unchanged.
        /// </summary>
        private bool ParseMmsDeletable(ref string message, ref List<byte> data)
        {
            message = $"{message}->MmsDeletable";
            // The property is replaced before Parse runs, so after a failure it holds the new
            // object rather than the value it had before the call.
            mmsDeletable = new MmsBoolean();
            if (!mmsDeletable.Parse(ref message, ref data)) // + Внутренняя ошибка
                return false;
            return true;
        }

        private bool ParseAddress(ref string message, ref List<byte> data)
        {
            message = $"{message}->Address";
            address = new MmsAddress();
            if (!address.Parse(ref message, ref data)) // + Внутренняя ошибка
                return false;
            return true;
        }

        private bool ParseTypeDescription(ref string message, ref List<byte> data)
        {
            message = $"{message}->TypeDescription";
            typeDescription = new MmsTypeDescription();
            if (!typeDescription.Parse(ref message, ref data)) // + Внутренняя ошибка
                return false;
            return true;
        }

        private bool ParseAccessControlList(ref string message, ref List<byte> data)
        {
            message = $"{message}->AccessControlList";
            accessControlList = new MmsIdentifier();
            if (!accessControlList.Parse(ref message, ref data)) // + Внутренняя ошибка
                return false;
            return true;
        }

        private bool ParseMeaning(ref string message, ref List<byte> data)
        {
            message = $"{message}->Meaning";
            meaning = new MmsVisibleString();
            if (!meaning.Parse(ref message, ref data)) // + Внутренняя ошибка
                return false;
            return true;
        }

        /// <summary>
        /// Reads exactly one context-specific parameter tag and advances data past it; the class
        /// and constructed bit are checked against the case for the tag number.
        /// </summary>
        private bool ParseParameters(ref string message, ref List<byte> data)
        {
            message = $"{message}->Parameters";
            var tag = new ASN_1.BER(data);
            if (tag.InvalidStructure) // + Внутренняя ошибка
            {
                message = $"{message}: {Properties.Localization.Asn1ParseError}"; // + Неопознанный тип ошибки
                return false;
            }
            else if (tag.Identifier.Class == ASN_1.Asn1BerClassOfTag.ContextSpecific)
            {
                // dataCopy holds only this parameter's inner content; the helper consumes it,
                // while the outer data is advanced separately at the end.
                var dataCopy = tag.Data;

                // Any tag number is cast to the enum; numbers with no matching case fall to the
                // default error.
                var parameterNum = (GetVariableAccessAttributesResponseParameters)tag.Identifier.TagNumber;
                switch (parameterNum)
                {
                    case GetVariableAccessAttributesResponseParameters.mmsDeletable:
                        {
                            // This overload compares class and primitive/constructed only, not the
                            // tag number, since the switch has already matched the number.
                            var checkCompareIdentifier = ASN_1.BER.CompareIdentifier(
                                ASN_1.Asn1BerClassOfTag.ContextSpecific,
                                ASN_1.Asn1BerType.Primitive,
                                tag.Identifier.Class,
                                tag.Identifier.Type);
                            if (checkCompareIdentifier != string.Empty)
                            {
                                message = $"{message}: {checkCompareIdentifier}"; // + ошибка, класса/типа/тэга
                                return false;
                            }

                            // Any bytes the helper leaves in dataCopy are ignored, because data
                            // below skips the whole tag whatever remains inside it.
                            if (!(ParseMmsDeletable(ref message, ref dataCopy))) return false;
                            break;
                        }
                    case GetVariableAccessAttributesResponseParameters.address:
                        {
                            var checkCompareIdentifier = ASN_1.BER.CompareIdentifier(
                                                                    ASN_1.Asn1BerClassOfTag.ContextSpecific,
                                                                    ASN_1.Asn1BerType.Constructed,
                                                                    tag.Identifier.Class,
                                                                    tag.Identifier.Type);
                            if (checkCompareIdentifier != String.Empty)
                            {
                                message = $"{message}: {checkCompareIdentifier}"; // + ошибка, класса/типа/тэга
                                return false;
                            }

                            if (!(ParseAddress(ref message, ref dataCopy))) return false;
                            break;
                        }
                    case GetVariableAccessAttributesResponseParameters.typeDescription:
                        {
                            var checkCompareIdentifier = ASN_1.BER.CompareIdentifier(
                                ASN_1.Asn1BerClassOfTag.ContextSpecific,
                                ASN_1.Asn1BerType.Constructed,
                                tag.Identifier.Class,
                                tag.Identifier.Type);
                            if (checkCompareIdentifier != string.Empty)
                            {
                                message = $"{message}: {checkCompareIdentifier}"; // + ошибка, класса/типа/тэга
                                return false;
                            }

                            if (!(ParseTypeDescription(ref message, ref dataCopy))) return false;
                            break;
                        }
                    case GetVariableAccessAttributesResponseParameters.accessControlList:
                        {
                            var checkCompareIdentifier = ASN_1.BER.CompareIdentifier(
                                ASN_1.Asn1BerClassOfTag.ContextSpecific,
                                ASN_1.Asn1BerType.Primitive,
                                tag.Identifier.Class,
                                tag.Identifier.Type);
                            if (checkCompareIdentifier != String.Empty)
                            {
                                message = $"{message}: {checkCompareIdentifier}"; // + ошибка, класса/типа/тэга
                                return false;
                            }

                            if (!(ParseAccessControlList(ref message, ref dataCopy))) return false;
                            break;
                        }
                    case GetVariableAccessAttributesResponseParameters.meaning:
                        {
                            var checkCompareIdentifier = ASN_1.BER.CompareIdentifier(
                                                            ASN_1.Asn1BerClassOfTag.ContextSpecific,
                                                            ASN_1.Asn1BerType.Primitive,
                                                            tag.Identifier.Class,
                                                            tag.Identifier.Type);
                            if (checkCompareIdentifier != string.Empty)
                            {
                                message = $"{message}: {checkCompareIdentifier}"; // + ошибка, класса/типа/тэга
                                return false;
                            }

                            if (!(ParseMeaning(ref message, ref dataCopy))) return false;
                            break;
                        }
                    default:
                        // Reached for any tag number with no case, including values that the cast
                        // turns into undefined enum members.
                        message = $"{message}: неопознанный тип параметра"; // + ошибка, класса/типа/тэга
                        return false;
                }
            }
            else
            {
                // A tag of another class fails without adding to message, so the error path ends
                // at Parameters.
                return false;
            }

            // Skipping tag.Length must place data exactly at the next parameter's first byte;
            // otherwise the loop in Parse would misread the following tag.
            data = data.Skip(tag.Length).ToList(); // Установить начало данных на исходную позицую + смещение в результате десериализации                        
            return true;
        }

        /// <summary>
        /// Parameters are read from the response content until it is used up, and data skips the
        /// whole outer tag.
        /// </summary>
        public override bool Parse(ref string message, ref List<byte> data)
        {
            // Example: a caller passing "Client" gets errors such as
            // "Client->GetVariableAccessAttributesResponse->Parameters->Address: ...", with the
            // last part supplied by the failing check.
            var savedMessage = $"{message}->GetVariableAccessAttributesResponse";
            message = savedMessage;

            var resp = new ASN_1.BER(data);
            if (resp.InvalidStructure) // + Внутренняя ошибка
            {
                message = $"{message}: {Properties.Localization.Asn1ParseError}"; // + Неопознанный тип ошибки
                return false;
            }

            // Checks the class, the constructed bit and the tag number (int)Type together; any
            // mismatch text returned is appended to message.
            var checkCompareIdentifier = ASN_1.BER.CompareIdentifier(
                                                ASN_1.Asn1BerClassOfTag.ContextSpecific,
                                                ASN_1.Asn1BerType.Constructed,
                                                (int)Type,
                                                resp.Identifier.Class,
                                                resp.Identifier.Type,
                                                resp.Identifier.TagNumber);
            if (checkCompareIdentifier == String.Empty)
            {
                var dataCopy = resp.Data;

                // The do-while runs ParseParameters at least once, so empty response content goes
                // to it instead of being accepted as a response with no fields.
                do
                {
                    // Resetting message on each pass means an error path names only the parameter
                    // that failed, not the ones parsed before it.
                    message = savedMessage;
                    if (!(ParseParameters(ref message, ref dataCopy))) return false;
                } while (dataCopy.Count > 0);
            }
            else
            {
                message = $"{message}: {checkCompareIdentifier}"; // + ошибка, класса/типа/тэга
                return false;
            }

            // Only the outer response tag is skipped, so bytes following this response stay in
            // data for the caller.
            data = data.Skip(resp.Length).ToList(); // Установить начало данных на исходную позицую + смещение в результате десериализации                        
            return true;
        }

        #endregion
    }
}
