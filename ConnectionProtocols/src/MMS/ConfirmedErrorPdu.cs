/*
 * Encodes and decodes the confirmed-error PDU as BER. GetBytes writes invokeID as context tag [0]
 * primitive, an optional modifierPosition as [1] primitive and serviceError as [2] constructed,
 * then wraps them in a constructed context tag numbered by Type. Parse checks that outer tag and
 * loops over its contents, passing each element to ParseParameters, which picks a field parser by
 * tag number. Each field parser decodes its element again, checks the full identifier, fills its
 * property and removes the element's bytes from the list it was given. message grows as a path
 * such as "->ConfirmedErrorPdu->InvokeID" and ends with the reason for a failure.
 */
using Connection.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using Connection.Protocols.ASN_1;

namespace Connection.Protocols.MMS
{
    ////Параметры ERROR- PDU
    public class ConfirmedErrorPdu : MmsPdu
    {
        public override MmsPduType Type { get { return MmsPduType.confirmedErrorPDU; } }

        ///invokeID
        public MmsUnsigned32 invokeID { get; set; }

        //modifierPosition
        public MmsUnsigned32 modifierPosition { get; set; }

        //serviceError
        public ServiceError serviceError { get; set; }

        public List<byte> GetBytesInvokeID()
        {
            // invokeID must be non-null; its MmsUnsigned32 bytes become the contents of tag [0].
            BER msg = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, 0, invokeID.GetBytes());

            return msg.GetBytes();
        }

        public List<byte> GetBytesModifierPosition()
        {
            BER msg = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, 1, modifierPosition.GetBytes());

            return msg.GetBytes();
        }

        public List<byte> GetBytesServiceError()
        {
            BER msg = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, 2, serviceError.GetBytes());

            return msg.GetBytes();
        }

        public List<byte> GetBytes()
        {
            List<byte> _data = new List<byte>();
            _data.AddRange(GetBytesInvokeID());
            // modifierPosition is the only field checked for null, and when it is null no [1]
            // element is written; invokeID and serviceError are always encoded.
            if (modifierPosition != null)
            {
                _data.AddRange(GetBytesModifierPosition());
            }
            _data.AddRange(GetBytesServiceError());

            // The fields go inside the outer constructed tag in tag order 0, 1, 2.
            BER msg = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, (int)Type, _data);

            return msg.GetBytes();
        }

        public bool ParseInvokeID(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->InvokeID", message);

            // Decodes only the first BER element in data; the MmsUnsigned32 parser sees just that
            // element's contents. On any failure below, data is left unchanged.
            BER msg = new BER(data);
            if (msg.InvalidStructure == true)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);

                return false;
            }

            // An empty result means class, form and tag number all match; any other text is
            // appended to message as the failure reason.
            string strCompare = BER.CompareIdentifier(
                Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, 0,
                msg.Identifier.Class, msg.Identifier.Type, msg.Identifier.TagNumber);

            if (strCompare == string.Empty)
            {
                List<byte> innerData = msg.Data;
                invokeID = new MmsUnsigned32();
                if (invokeID.Parse(ref message, ref innerData) == false)
                {
                    return false;
                }
            }
            else
            {
                message = string.Format("{0}: {1}", message, strCompare);

                return false;
            }

            // Uses msg.Length as the full size of this element, so only it is removed and later
            // parameters stay in data for the caller's loop.
            data = data.Skip(msg.Length).ToList();

            return true;
        }

        public bool ParseModifierPosition(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->ModifierPosition", message);

            BER msg = new BER(data);
            if (msg.InvalidStructure == true)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);

                return false;
            }

            // The same checks as for invokeID, but the element must be primitive context tag [1].
            string strCompare = BER.CompareIdentifier(
                Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, 1,
                msg.Identifier.Class, msg.Identifier.Type, msg.Identifier.TagNumber);

            if (strCompare == string.Empty)
            {
                List<byte> innerData = msg.Data;
                modifierPosition = new MmsUnsigned32();
                if (modifierPosition.Parse(ref message, ref innerData) == false)
                {
                    return false;
                }
            }
            else
            {
                message = string.Format("{0}: {1}", message, strCompare);

                return false;
            }

            data = data.Skip(msg.Length).ToList();

            return true;
        }

        public bool ParseServiceError(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->ServiceError", message);

            BER msg = new BER(data);
            if (msg.InvalidStructure == true)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);

                return false;
            }

            // serviceError must be constructed tag [2], so a primitive [2] element is rejected
            // here even though ParseParameters dispatched on the number alone.
            string strCompare = BER.CompareIdentifier(
                Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, 2,
                msg.Identifier.Class, msg.Identifier.Type, msg.Identifier.TagNumber);

            if (strCompare == string.Empty)
            {
                List<byte> innerData = msg.Data;
                serviceError = new ServiceError();
                if (serviceError.Parse(ref message, ref innerData) == false)
                {
                    return false;
                }
            }
            else
            {
                message = string.Format("{0}: {1}", message, strCompare);

                return false;
            }

            data = data.Skip(msg.Length).ToList();

            return true;
        }

        public bool ParseParameters(ref string message, ref List<byte> data)
        {
            // Decodes the next element only to choose a parser; the chosen parser decodes it again
            // and consumes it.
            BER msg = new BER(data);
            if (msg.InvalidStructure == true)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);

                return false;
            }

            switch (msg.Identifier.Class)
            {
                case Asn1BerClassOfTag.ContextSpecific:
                    // Dispatches on the tag number only, and the field parser then checks the
                    // form. A tag outside the three parameters, or a class other than
                    // context-specific, fails with the bad value appended to message.
                    switch ((ConfirmedErrorPduParameters)msg.Identifier.TagNumber)
                    {
                        case ConfirmedErrorPduParameters.invokeID:
                            if (ParseInvokeID(ref message, ref data) == false)
                            {
                                return false;
                            };
                            break;
                        case ConfirmedErrorPduParameters.modifierPosition:
                            if (ParseModifierPosition(ref message, ref data) == false)
                            {
                                return false;
                            };
                            break;
                        case ConfirmedErrorPduParameters.serviceError:
                            if (ParseServiceError(ref message, ref data) == false)
                            {
                                return false;
                            };
                            break;
                        default:
                            message = string.Format("{0}: ASN.1 ({1} - {2})", message, "Недопустимый TagNumber", msg.Identifier.TagNumber);

                            return false;
                    }
                    break;
                default:
                    message = string.Format("{0}: ASN.1 ({1} - {2})", message, "Недопустимый Class", msg.Identifier.Class);

                    return false;
            }

            return true;
        }

        public bool Parse(ref string message, ref List<byte> data)
        {
            string _message = string.Format("{0}->ConfirmedErrorPdu", message);
            message = _message;

            BER msg = new BER(data);
            if (msg.InvalidStructure == true)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);

                return false;
            }

            string strCompare = BER.CompareIdentifier(
                Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, (int)Type,
                msg.Identifier.Class, msg.Identifier.Type, msg.Identifier.TagNumber);

            if (strCompare == string.Empty)
            {
                List<byte> innerData = msg.Data;

                // Parameters are accepted in any order, and a repeated tag overwrites the earlier
                // value. Empty contents skip the loop, and Parse then succeeds with every field
                // unset.
                while (innerData.Count > 0)
                {
                    // Resets the path so each parameter's message starts from
                    // "->ConfirmedErrorPdu" rather than carrying the previous parameter's segment.
                    message = _message;
                    if (ParseParameters(ref message, ref innerData) == false)
                    {
                        return false;
                    }
                }
            }
            else
            {
                message = string.Format("{0}: {1}", message, strCompare);

                return false;
            }

            // Removes only the outer element, so any bytes after it remain in data.
            data = data.Skip(msg.Length).ToList();

            return true;
        }
    }
}
