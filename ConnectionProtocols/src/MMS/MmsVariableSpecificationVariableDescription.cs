/*
 * Holds a variable description made of an address followed by a type specification. GetBytes
 * concatenates the two encodings in that order with no wrapper of its own. Parse expects a
 * context-specific constructed element and reads the address and then the type specification from
 * that element's content.
 */
using Connection.Properties;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.MMS
{
    public class MmsVariableSpecificationVariableDescription
    {
        public MmsAddress address { get; set; } // Адрес

        public MmsTypeSpecification typeSpecification { get; set; } // Спецификация типа

        public MmsVariableSpecificationVariableDescription() { }

        public MmsVariableSpecificationVariableDescription(MmsAddress _address, MmsTypeSpecification _typeSpecification)
        {
            typeSpecification = _typeSpecification;
            address = _address;
        }

        /// <summary>
        /// Записываем данные address в бинарный вид
        /// </summary>
        private List<byte> GetBytesAddress()
        {
            return address.GetBytes();
        }

        /// <summary>
        /// Записываем данные typeSpecification в бинарный вид
        /// </summary>
        private List<byte> GetBytesTypeSpecification()
        {
            return typeSpecification.GetBytes();
        }

        /// <summary>
        /// Записываем параметры в бинарный вид
        /// </summary>
        public List<byte> GetBytes()
        {
            // The order matters, because Parse reads the address first and the type specification
            // from the bytes after it. Both fields must be non-null, since the helpers call
            // GetBytes on them directly.
            List<byte> result = new List<byte>();

            result.AddRange(GetBytesAddress());
            result.AddRange(GetBytesTypeSpecification());

            return result;
        }

        /// <summary>
        /// Парсим данные Address из бинарного вида
        /// </summary>
        private bool ParseAddress(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->Address", message);

            address = new MmsAddress();

            return address.Parse(ref message, ref data);
        }

        /// <summary>
        /// Парсим данные TypeSpecification из бинарного вида
        /// </summary>
        private bool ParseTypeSpecification(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->TypeSpecification", message);

            typeSpecification = new MmsTypeSpecification();

            return typeSpecification.Parse(ref message, ref data);
        }

        /// <summary>
        /// Парсим данные из бинарного вида
        /// </summary>
        public bool Parse(ref string message, ref List<byte> data)
        {
            // temp keeps the path up to this element so it can be restored between the two fields.
            string temp = string.Format("{0}->VariableDescription", message);
            message = temp;

            ASN_1.BER berVariableDescription = new ASN_1.BER(data);

            if (berVariableDescription.InvalidStructure)
            {
                bool result = false;

                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);

                return result;
            }

            // Only the class and constructed form are compared; the tag number is not checked.
            string msg = ASN_1.BER.CompareIdentifier(ASN_1.Asn1BerClassOfTag.ContextSpecific,
                                                        ASN_1.Asn1BerType.Constructed,
                                                        berVariableDescription.Identifier.Class,
                                                        berVariableDescription.Identifier.Type);
            if (msg == string.Empty)
            {
                List<byte> subData = berVariableDescription.Data;

                // ParseAddress takes subData by reference, and ParseTypeSpecification then reads
                // from the same list. The type specification therefore starts wherever the address
                // parse leaves subData.
                if (!ParseAddress(ref message, ref subData))
                {
                    return false;
                }

                // Resets the path so the type specification's breadcrumb is not appended after
                // "->Address".
                message = temp;

                if (!ParseTypeSpecification(ref message, ref subData))
                {
                    return false;
                }
            }
            else
            {
                message = string.Format("{0}: {1}", message, msg);
                return false;
            }

            // The outer element is removed from the caller's list only after both fields have
            // parsed.
            data = data.Skip(berVariableDescription.Length).ToList();

            return true;
        }
    }
}
