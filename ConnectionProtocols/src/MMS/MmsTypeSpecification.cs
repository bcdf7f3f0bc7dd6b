/*
 * Holds a type specification that is either a type name or a type description, chosen by Type. It
 * reads and writes the specification as a context-specific element whose tag number is the numeric
 * value of Type. Parse reads the outer element, sets Type from its tag number and sends the
 * content to ParseTypeName or ParseTypeDescription, which fill typeName or typeDescription.
 * GetBytes dispatches on Type the same way, so the field that matches Type must be set before
 * writing.
 */
using Connection.Properties;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.MMS
{
    /// <summary>
    /// Описание типов для разбора вложенных данных
    /// </summary>
    public class MmsTypeSpecification
    {
        public MmsTypeSpecificationType Type { get; set; } // Тип спецификации

        public MmsObjectName typeName { get; set; } // Параметр типа "ObjectName"

        public MmsTypeDescription typeDescription { get; set; } // Параметр типа "TypeDescription"

        /// <summary>
        /// Записываем параметры TypeName в бинарный вид
        /// </summary>
        private List<byte> GetBytesTypeName()
        {
            // Because of ?., a null typeName passes null content to the BER constructor instead of
            // failing on this line.
            ASN_1.BER berTypeName = new ASN_1.BER(ASN_1.Asn1BerClassOfTag.ContextSpecific, ASN_1.Asn1BerType.Primitive, (int)Type, typeName?.GetBytes());

            return berTypeName.GetBytes();
        }

        /// <summary>
        /// Записываем параметры TypeDescription в бинарный вид
        /// </summary>
        private List<byte> GetBytesTypeDescription()
        {
            // A type description is wrapped in a context-specific tag taken from Type, as the
            // parser expects.
            ASN_1.BER berTypeDescription = new ASN_1.BER(ASN_1.Asn1BerClassOfTag.ContextSpecific, ASN_1.Asn1BerType.Primitive, (int)Type, typeDescription?.GetBytes());

            return berTypeDescription.GetBytes();
        }

        /// <summary>
        /// Записываем параметры в бинарный вид
        /// </summary>
        public List<byte> GetBytes()
        {
            // Only the two named kinds are written. Any other Type value produces an empty list,
            // with no tag at all.
            switch (Type)
            {
                case MmsTypeSpecificationType.typeName:
                    return GetBytesTypeName();
                case MmsTypeSpecificationType.typeDescription:
                    return GetBytesTypeDescription();
                default:
                    return new List<byte>();
            }
        }

        /// <summary>
        /// Парсим данные TypeName из бинарного вида
        /// </summary>
        private bool ParseTypeName(ref string message, ref List<byte> data)
        {
            ASN_1.BER berTypeSpecification = new ASN_1.BER(data);

            if (berTypeSpecification.InvalidStructure)
            {
                bool result = false;

                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);

                return result;
            }

            // Only the class and primitive form are compared, not the tag number, so any
            // context-specific primitive element passes this check.
            string msg = ASN_1.BER.CompareIdentifier(ASN_1.Asn1BerClassOfTag.ContextSpecific,
                                                        ASN_1.Asn1BerType.Primitive,
                                                        berTypeSpecification.Identifier.Class,
                                                        berTypeSpecification.Identifier.Type);
            if (msg == string.Empty)
            {
                message = string.Format("{0}->TypeName", message);

                typeName = new MmsObjectName();

                // typeName.Parse receives data itself, the same bytes berTypeSpecification was
                // built from, rather than berTypeSpecification.Data.
                if (!typeName.Parse(ref message, ref data))
                {
                    return false;
                }
            }
            else
            {
                message = string.Format("{0}: {1}", message, msg);
                return false;
            }

            // The list is then cut by the Length of the element decoded at the start of this
            // method.
            data = data.Skip(berTypeSpecification.Length).ToList();

            return true;
        }

        /// <summary>
        /// Парсим данные TypeDescription из бинарного вида
        /// </summary>
        private bool ParseTypeDescription(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->TypeDescription", message);

            typeDescription = new MmsTypeDescription();

            // The nested result is returned unchanged. Removing the outer element from the
            // caller's list is left to Parse below.
            return typeDescription.Parse(ref message, ref data);
        }

        /// <summary>
        /// Парсим данные из бинарного вида
        /// </summary>
        public bool Parse(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->MmsTypeSpecification", message);

            ASN_1.BER berTypeSpecification = new ASN_1.BER(data);

            if (berTypeSpecification.InvalidStructure)
            {
                bool result = false;

                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);

                return result;
            }

            // The outer element must be context-specific and primitive. Its tag number is not
            // compared here, because the tag number selects the branch below.
            string msg = ASN_1.BER.CompareIdentifier(ASN_1.Asn1BerClassOfTag.ContextSpecific,
                                                        ASN_1.Asn1BerType.Primitive,
                                                        berTypeSpecification.Identifier.Class,
                                                        berTypeSpecification.Identifier.Type);
            if (msg == string.Empty)
            {
                // The cast maps the tag number directly onto the enum, so tag numbers and
                // MmsTypeSpecificationType values must stay aligned. Numbers with no matching case
                // reach the default branch and fail.
                Type = (MmsTypeSpecificationType)berTypeSpecification.Identifier.TagNumber;

                // Both branches receive subData, which holds only the element's content, rather
                // than the caller's list.
                List<byte> subData = berTypeSpecification.Data;

                switch (Type)
                {
                    case MmsTypeSpecificationType.typeName:
                        if (!ParseTypeName(ref message, ref subData))
                        {
                            return false;
                        }
                        break;
                    case MmsTypeSpecificationType.typeDescription:
                        if (!ParseTypeDescription(ref message, ref subData))
                        {
                            return false;
                        }
                        break;
                    default:
                        message = string.Format("{0}: неопознанный тип параметра", message);
                        return false;
                }
            }
            else
            {
                message = string.Format("{0}: {1}", message, msg);
                return false;
            }

            // The outer element is removed only after the selected branch succeeds. On every false
            // return, data is left unassigned.
            data = data.Skip(berTypeSpecification.Length).ToList();

            return true;
        }
    }
}
