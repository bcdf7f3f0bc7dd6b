/*
 * Represents an MMS object scope as a primitive context-specific element whose tag number is the
 * scope type. Only the domainSpecific scope carries content, an identifier; every other scope has
 * empty content.
 */
using Connection.Protocols.ASN_1;
using Connection.Properties;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.MMS
{
    public class MmsObjectScope
    {
        public ObjectScopeType Type { get; set; }

        public MmsIdentifier Value { get; set; }

        public MmsObjectScope() { }

        public MmsObjectScope(ObjectScopeType type)
        {
            Type = type;
        }

        /// <summary>
        /// Choosing a domain implies the domainSpecific scope.
        /// </summary>
        public MmsObjectScope(MmsIdentifier value)
        {
            Type = ObjectScopeType.domainSpecific;
            Value = value;
        }

        public List<byte> GetBytes()
        {
            // A null Value gives empty content, which is the encoding for scopes that carry no
            // domain.
            BER ber = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, (int)Type, Value == null ? new List<byte>() : Value.GetBytes());
            return ber.GetBytes();
        }

        public bool Parse(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->ObjectScope", message);

            BER ber = new BER(data);
            if (ber.InvalidStructure)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }

            // Class and form are checked here. The tag number becomes Type, and only values 0 to 2
            // pass.
            string error = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, ber.Identifier.Class, ber.Identifier.Type);
            if (error == string.Empty)
            {
                Type = (ObjectScopeType)ber.Identifier.TagNumber;
                if ((int)Type >= 3)
                {
                    message = string.Format("{0}: такой тип не существует - {1}", message, Type);
                    return false;
                }

                // Only the domainSpecific scope reads content, and that content must hold at least
                // one byte. For other scopes, any content is skipped along with the element.
                if (Type == ObjectScopeType.domainSpecific)
                {
                    if(ber.Data.Count<1)
                    {
                        message = string.Format("{0}: длина параметра не может быть меньше 1", message);
                        return false;
                    }
                    List<byte> apdu = ber.Data;
                    Value = new MmsIdentifier();
                    // The identifier is decoded from the content bytes alone.
                    Value.Parse(ref message, ref apdu);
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
