/*
 * Holds a variable access specification that is one of four alternatives, a name, an address, a
 * variable description or a scattered access description, or the invalidated marker set by the
 * parameterless constructor. Each constructor fixes Type and fills the matching field. GetBytes
 * wraps that field's own encoding in a context-specific element tagged with the numeric value of
 * Type. Parse reverses this: it reads the outer element, sets Type from the tag number and passes
 * the content to the matching private parser, which creates a fresh object for the field.
 */
using Connection.Properties;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.MMS
{
    /// <summary>
    /// Спецификация параметра
    /// </summary>
    public class MmsVariableSpecification
    {
        /// <summary>
        /// Type decides which of the four fields below is written by GetBytes. The other fields are
        /// ignored even if set.
        /// </summary>
        public MmsVariableSpecificationType Type { get; set; } // Тип


        public MmsObjectName name { get; set; } // Идентификатор

        public MmsAddress address { get; set; } // Адрес

        public MmsVariableSpecificationVariableDescription variableDescription { get; set; } // Описание переменной

        public MmsScatteredAccessDescription scatteredAccessDescription { get; set; } // Описание доступа

        public MmsVariableSpecification()
        {
            // A new object starts as invalidated, and GetBytes then writes a primitive element
            // with empty content.
            Type = MmsVariableSpecificationType.invalidated;
        }

        public MmsVariableSpecification(MmsObjectName _name)
        {
            Type = MmsVariableSpecificationType.name;
            name = _name;
        }

        public MmsVariableSpecification(MmsAddress _address)
        {
            Type = MmsVariableSpecificationType.address;
            address = _address;
        }

        public MmsVariableSpecification(MmsVariableSpecificationVariableDescription _variableDescription)
        {
            Type = MmsVariableSpecificationType.variableDescription;
            variableDescription = _variableDescription;
        }

        public MmsVariableSpecification(MmsScatteredAccessDescription _scatteredAccessDescription)
        {
            Type = MmsVariableSpecificationType.scatteredAccessDescription;
            scatteredAccessDescription = _scatteredAccessDescription;
        }

        /// <summary>
        /// Записываем данные name в бинарный вид
        /// </summary>
        private List<byte> GetBytesName()
        {
            return name.GetBytes();
        }

        /// <summary>
        /// Записываем данные address в бинарный вид
        /// </summary>
        private List<byte> GetBytesAddress()
        {
            return address.GetBytes();
        }

        /// <summary>
        /// Записываем данные variableDescription в бинарный вид
        /// </summary>
        private List<byte> GetBytesVariableDescription()
        {
            return variableDescription.GetBytes();
        }

        /// <summary>
        /// Записываем данные scatteredAccessDescription в бинарный вид
        /// </summary>
        private List<byte> GetBytesScatteredAccessDescription()
        {
            return scatteredAccessDescription.GetBytes();
        }

        /// <summary>
        /// Dispatches on Type. Each helper calls GetBytes on its field without a null check, so the
        /// field matching Type must be non-null. Invalidated and unknown values give empty content.
        /// </summary>
        private List<byte> GetBytesParameter()
        {
            switch (Type)
            {
                case MmsVariableSpecificationType.name:
                    return GetBytesName();
                case MmsVariableSpecificationType.address:
                    return GetBytesAddress();
                case MmsVariableSpecificationType.variableDescription:
                    return GetBytesVariableDescription();
                case MmsVariableSpecificationType.scatteredAccessDescription:
                    return GetBytesScatteredAccessDescription();
                default:
                    return new List<byte>();
            }
        }

        /// <summary>
        /// Записываем параметры в бинарный вид
        /// </summary>
        public List<byte> GetBytes()
        {
            // Invalidated is written in primitive form and every other kind in constructed form,
            // with (int)Type as the tag number.
            ASN_1.BER berVariableAccessSpecification = new ASN_1.BER(ASN_1.Asn1BerClassOfTag.ContextSpecific, Type == MmsVariableSpecificationType.invalidated ? ASN_1.Asn1BerType.Primitive : ASN_1.Asn1BerType.Constructed, (int)Type, GetBytesParameter());

            return berVariableAccessSpecification.GetBytes();
        }

        /// <summary>
        /// Парсим данные Name из бинарного вида
        /// </summary>
        private bool ParseName(ref string message, ref List<byte> data)
        {
            // Extends the path, so a failure inside reads as
            // "...->MmsVariableAccessSpecification->Name: " followed by the reason.
            message = string.Format("{0}->Name", message);

            // A fresh object replaces any earlier name before parsing.
            name = new MmsObjectName();

            return name.Parse(ref message, ref data);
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
        /// Парсим данные VariableDescription из бинарного вида
        /// </summary>
        private bool ParseVariableDescription(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->VariableDescription", message);

            variableDescription = new MmsVariableSpecificationVariableDescription();

            return variableDescription.Parse(ref message, ref data);
        }

        /// <summary>
        /// Парсим данные ScatteredAccessDescription из бинарного вида
        /// </summary>
        private bool ParseScatteredAccessDescription(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->ScatteredAccessDescription", message);

            scatteredAccessDescription = new MmsScatteredAccessDescription();

            return scatteredAccessDescription.Parse(ref message, ref data);
        }

        /// <summary>
        /// Парсим данные из бинарного вида
        /// </summary>
        public bool Parse(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->MmsVariableAccessSpecification", message);

            ASN_1.BER berAccessSpecification = new ASN_1.BER(data);

            if (berAccessSpecification.InvalidStructure)
            {
                bool result = false;

                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);

                return result;
            }

            // The expected form depends on the tag just read: tag 4 must be primitive and every
            // other tag constructed. Whether the tag number is known is checked afterwards by the
            // switch.
            string msg = ASN_1.BER.CompareIdentifier(ASN_1.Asn1BerClassOfTag.ContextSpecific,
                                                        berAccessSpecification.Identifier.TagNumber == 4 ? ASN_1.Asn1BerType.Primitive : ASN_1.Asn1BerType.Constructed,
                                                        berAccessSpecification.Identifier.Class,
                                                        berAccessSpecification.Identifier.Type);
            if (msg == string.Empty)
            {
                // The tag number is cast straight to the enum. Values outside the five named cases
                // reach the default branch and fail.
                Type = (MmsVariableSpecificationType)berAccessSpecification.Identifier.TagNumber;

                List<byte> subData = berAccessSpecification.Data;

                switch (Type)
                {
                    // Invalidated has no content to read, so subData is ignored, yet the element
                    // is still removed from data below.
                    case MmsVariableSpecificationType.invalidated:
                        break;
                    case MmsVariableSpecificationType.name:
                        if (!ParseName(ref message, ref subData))
                        {
                            return false;
                        }
                        break;
                    case MmsVariableSpecificationType.address:
                        if (!ParseAddress(ref message, ref subData))
                        {
                            return false;
                        }
                        break;
                    case MmsVariableSpecificationType.variableDescription:
                        if (!ParseVariableDescription(ref message, ref subData))
                        {
                            return false;
                        }
                        break;
                    case MmsVariableSpecificationType.scatteredAccessDescription:
                        if (!ParseScatteredAccessDescription(ref message, ref subData))
                        {
                            return false;
                        }
                        break;
                    default:
                        // Unknown tag numbers stop parsing here. Type has already been set to the
                        // unknown value by then.
                        message = string.Format("{0}: неопознанный тип параметра", message);
                        return false;
                }
            }
            else
            {
                message = string.Format("{0}: {1}", message, msg);
                return false;
            }

            // Advances past the element only after its content has parsed. On any false return,
            // data is left unassigned.
            data = data.Skip(berAccessSpecification.Length).ToList();

            return true;
        }
    }
}
