/*
 * Represents an MMS object class as a pair: an alternative number and a one-byte value. It is
 * encoded as a primitive context-specific element whose tag is the alternative and whose single
 * content byte is the value.
 */
using Connection.Protocols.ASN_1;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.MMS
{
    public class MmsObjectClass
    {
        private ObjectClassType Type { get; set; }

        private byte Value { get; set; }

        public MmsObjectClass() { }

        public MmsObjectClass(BasicObjectClassType type)
        {
            Type = ObjectClassType.basic;
            Value = (byte)type;
        }

        public MmsObjectClass(CsObjectClassType type)
        {
            Type = ObjectClassType.cs;
            Value = (byte)type;
        }

        public List<byte> GetBytes()
        {
            BER ber = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, (int)Type, Value);
            return ber.GetBytes();
        }

        public bool Parse(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->ObjectClass", message);

            BER ber = new BER(data);
            // Malformed input is rejected before Identifier and Data are read.
            if (ber.InvalidStructure)
            {
                message = string.Format("{0}: неверная структура", message);
                return false;
            }
            // This overload checks class and form but not the tag number. The tag selects the
            // alternative and is validated next.
            string error = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, ber.Identifier.Class, ber.Identifier.Type);
            if (error == string.Empty)
            {
                Type = (ObjectClassType)ber.Identifier.TagNumber;
                // Tag numbers 2 and above are rejected, so only the two alternatives pass.
                if ((int)Type >= 2)
                {
                    message = string.Format("{0}: такой тип не существует - {1}", message, Type);
                    return false;
                }
                if(ber.Data.Count < 1)
                {
                    message = string.Format("{0}: длина параметра не может быть меньше 1", message);
                    return false;
                }
                // Only the first content byte is read. Tag 0 allows values 0 to 13, and the cs
                // alternative allows 0 to 1. Example: tag 0 with content byte 5 gives Type 0 and
                // Value 5, while content byte 14 fails.
                Value = ber.Data[0];
                if ((Type == 0) && (Value >= 14))
                {
                    message = string.Format("{0}->BasicObjectClass: такой тип не существует - {1}", message, Type);
                    return false;
                }

                if ((Type == ObjectClassType.cs) && (Value >= 2))
                {
                    message = string.Format("{0}->CsObjectClassType: такой тип не существует - {1}", message, Type);
                    return false;
                }
            }
            else
            {
                message = string.Format("{0}: {1}", message, error);
                return false;
            }

            data = data.Skip(ber.Length).ToList();
            return true;
        }
    }
}
