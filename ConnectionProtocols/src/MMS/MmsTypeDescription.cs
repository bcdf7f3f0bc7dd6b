/*
 * Converts an MMS type description to and from its ASN.1 BER form: a tagged choice over array,
 * structure and simple types, with nested array and structure parts and structure components.
 * Writing goes down through the GetBytes methods. Each part adds its own context-specific tag and
 * appends its fields in a fixed order. Reading goes through the Parse methods, which share two ref
 * values: a breadcrumb message that records where parsing is or where it failed, and a byte list
 * that each successful parser trims by the element it read. Array and structure types hold
 * MmsTypeSpecification values, so descriptions can nest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Connection.Protocols.ASN_1;
using Connection.Properties;

namespace Connection.Protocols.MMS
{
    /// <summary>
    /// Works like a tagged union: Type picks which one of the member properties holds the value,
    /// and both serializing and parsing switch on Type to reach that member.
    /// </summary>
    public class MmsTypeDescription
    {
        /// <summary>
        /// Тип описателя типа
        /// </summary>
        public MmsTypeDescriptionType             Type { get; set; }
        /// <summary>
        /// Array
        /// </summary>
        public MmsTypeDescriptionArray            array { get; set; }
        /// <summary>
        /// Structure
        /// </summary>
        public MmsTypeDescriptionStructure        structure { get; set; }
        /// <summary>
        /// Boolean
        /// </summary>
        public MmsBoolean                         boolean { get; set; }
        /// <summary>
        /// Integer
        /// </summary>
        public MmsUnsigned8                       integer { get; set; }
        /// <summary>
        /// Unsigned
        /// </summary>
        public MmsUnsigned8                       unsigned { get; set; }
        /// <summary>
        /// FloatingPoint
        /// </summary>
        public MmsFloatingPoint                   floatingPoint { get; set; }
        /// <summary>
        /// OctetString
        /// </summary>
        public MmsInteger32                       octetString { get; set; }
        /// <summary>
        /// VisibleString
        /// </summary>
        public MmsInteger32                       visibleString { get; set; }
        /// <summary>
        /// BinaryTime
        /// </summary>
        public MmsBoolean                         binaryTime { get; set; }
        /// <summary>
        /// Bcd
        /// </summary>
        public MmsUnsigned8                       bcd { get; set; }
        /// <summary>
        /// MmsString
        /// </summary>
        public MmsInteger32                       mMSString { get; set; }

        /// <summary>
        /// Leaves Type at its default value and every member null; set Type and the matching member
        /// before calling GetBytes.
        /// </summary>
        public MmsTypeDescription() { }
        /// <summary>
        /// Each single-argument constructor sets Type and the matching member together, which is
        /// the pairing GetBytes needs.
        /// </summary>
        public MmsTypeDescription(MmsTypeDescriptionArray _array)
        {
            Type = MmsTypeDescriptionType.array;
            array = _array;
        }
        public MmsTypeDescription(MmsTypeDescriptionStructure _structure)
        {
            Type = MmsTypeDescriptionType.structure;
            structure = _structure;
        }
        public MmsTypeDescription(MmsFloatingPoint _floatingPoint)
        {
            Type = MmsTypeDescriptionType.floatingPoint;
            floatingPoint = _floatingPoint;
        }
        /// <summary>
        /// The type argument chooses which member receives val. For any type other than boolean or
        /// binaryTime, the constructor returns before Type is set, so val is dropped and Type keeps
        /// its default value.
        /// </summary>
        public MmsTypeDescription(MmsTypeDescriptionType type, MmsBoolean val)
        {
            if (type == MmsTypeDescriptionType.boolean)
            {
                boolean = val;
            }
            else
            if (type == MmsTypeDescriptionType.binaryTime)
            {
                binaryTime = val;
            }
            else
                return;
            Type = type;
        }
        /// <summary>
        /// Same pattern as the boolean constructor: only integer, unsigned and bcd store val. Any
        /// other type returns early, so nothing is stored and Type stays at its default.
        /// </summary>
        public MmsTypeDescription(MmsTypeDescriptionType type, MmsUnsigned8 val)
        {
            if (type == MmsTypeDescriptionType.integer)
            {
                integer = val;
            }
            else
            if (type == MmsTypeDescriptionType.unsigned)
            {
                unsigned = val;
            }
            else
            if (type == MmsTypeDescriptionType.bcd)
            {
                bcd = val;
            }
            else
                return;
            Type = type;
        }
        /// <summary>
        /// Only octetString, visibleString and mMSString are accepted. Any other type leaves both
        /// Type and the members untouched.
        /// </summary>
        public MmsTypeDescription(MmsTypeDescriptionType type, MmsInteger32 val)
        {
            if (type == MmsTypeDescriptionType.octetString)
            {
                octetString = val;
            }
            else
            if (type == MmsTypeDescriptionType.visibleString)
            {
                visibleString = val;
            }
            else
            if (type == MmsTypeDescriptionType.mMSString)
            {
                mMSString = val;
            }
            else
                return;
            Type = type;
        }

        /// <summary>
        /// These helpers return only the content bytes of the selected member, with no tag;
        /// GetBytes adds the single outer tag. A null member throws NullReferenceException here.
        /// </summary>
        private List<byte> GetBytesArray()
        {
            return array.GetBytes();
        }
        private List<byte> GetBytesStructure()
        {
            return structure.GetBytes();
        }
        private List<byte> GetBytesBoolean()
        {
            return boolean.GetBytes();
        }
        /// <summary>
        /// Bit strings are written with empty content; ParseBitString accepts exactly that, so the
        /// two sides round-trip.
        /// </summary>
        private List<byte> GetBytesBitString()
        {
            return new List<byte>();
        }
        private List<byte> GetBytesInteger()
        {
            return integer.GetBytes();
        }
        private List<byte> GetBytesUnsigned()
        {
            return unsigned.GetBytes();
        }
        private List<byte> GetBytesFloatingPoint()
        {
            return floatingPoint.GetBytes();
        }
        private List<byte> GetBytesOctetString()
        {
            return octetString.GetBytes();
        }
        private List<byte> GetBytesVisibleString()
        {
            return visibleString.GetBytes();
        }
        /// <summary>
        /// Empty content, matched by ParseGeneralizedTime, which accepts only empty content.
        /// </summary>
        private List<byte> GetBytesGeneralizedTime()
        {
            return new List<byte>();
        }
        private List<byte> GetBytesBinaryTime()
        {
            return binaryTime.GetBytes();
        }
        private List<byte> GetBytesBcd()
        {
            return bcd.GetBytes();
        }
        /// <summary>
        /// Empty content, matched by ParseObjId accepting only empty content.
        /// </summary>
        private List<byte> GetBytesObjId()
        {
            return new List<byte>();
        }
        /// <summary>
        /// Uses UniversalGetBytes of the member rather than its GetBytes, unlike the other members.
        /// </summary>
        private List<byte> GetBytesMmsString()
        {
            return mMSString.UniversalGetBytes();
        }
        /// <summary>
        /// Empty content, matched by ParseUtcTime accepting only empty content.
        /// </summary>
        private List<byte> GetBytesUtcTime()
        {
            return new List<byte>();
        }

        /// <summary>
        /// Dispatches on Type to the content helper of the selected member, so only that member has
        /// to be non-null.
        /// </summary>
        private List<byte> GetBytesParameter()
        {
            switch (Type)
            {
                case MmsTypeDescriptionType.array:
                    {
                        return GetBytesArray();
                    }
                case MmsTypeDescriptionType.structure:
                    {
                        return GetBytesStructure();
                    }
                case MmsTypeDescriptionType.boolean:
                    {
                        return GetBytesBoolean();
                    }
                case MmsTypeDescriptionType.bitString:
                    {
                        return GetBytesBitString();
                    }
                case MmsTypeDescriptionType.integer:
                    {
                        return GetBytesInteger();
                    }
                case MmsTypeDescriptionType.unsigned:
                    {
                        return GetBytesUnsigned();
                    }
                case MmsTypeDescriptionType.floatingPoint:
                    {
                        return GetBytesFloatingPoint();
                    }
                case MmsTypeDescriptionType.octetString:
                    {
                        return GetBytesOctetString();
                    }
                case MmsTypeDescriptionType.visibleString:
                    {
                        return GetBytesVisibleString();
                    }
                case MmsTypeDescriptionType.generalizedTime:
                    {
                        return GetBytesGeneralizedTime();
                    }
                case MmsTypeDescriptionType.binaryTime:
                    {
                        return GetBytesBinaryTime();
                    }
                case MmsTypeDescriptionType.bcd:
                    {
                        return GetBytesBcd();
                    }
                case MmsTypeDescriptionType.objId:
                    {
                        return GetBytesObjId();
                    }
                case MmsTypeDescriptionType.mMSString:
                    {
                        return GetBytesMmsString();
                    }
                case MmsTypeDescriptionType.utcTime:
                    {
                        return GetBytesUtcTime();
                    }
                // A Type value outside the listed cases gives empty content rather than an error,
                // so GetBytes still emits a tag with zero-length content.
                default:
                    {
                        return new List<byte>();
                    }
            }
        }

        /// <summary>
        /// The enum value of Type is used directly as the context-specific tag number, and Parse
        /// reverses this by casting the tag number back to the enum. For example, a description
        /// made with the MmsFloatingPoint constructor becomes one primitive element whose tag
        /// number is (int)MmsTypeDescriptionType.floatingPoint and whose content is
        /// floatingPoint.GetBytes().
        /// </summary>
        public List<byte> GetBytes()
        {
            var ber = new BER(Asn1BerClassOfTag.ContextSpecific,
                              Asn1BerType.Primitive,
                              (int)Type,
                              GetBytesParameter());
            return ber.GetBytes();
        }

        /// <summary>
        /// Each ParseX helper adds its step to the breadcrumb, replaces the member with a new
        /// instance and lets that instance parse the content bytes. It receives paramData from
        /// Parse, so any trimming it does never reaches the caller's list.
        /// </summary>
        private bool ParseArray(ref string message, ref List<byte> data)
        {
            message = $"{message}->Array";
            array = new MmsTypeDescriptionArray();
            return array.Parse(ref message, ref data);
        }
        private bool ParseStructure(ref string message, ref List<byte> data)
        {
            message = $"{message}->Structure";
            structure = new MmsTypeDescriptionStructure();
            return structure.Parse(ref message, ref data);
        }
        private bool ParseBoolean(ref string message, ref List<byte> data)
        {
            message = $"{message}->Boolean";
            boolean = new MmsBoolean();
            return boolean.Parse(ref message, ref data);
        }
        /// <summary>
        /// Accepts only empty content. If any byte is present it returns false, and the message
        /// ends in "-&gt;BitString" with no reason text after it.
        /// </summary>
        private bool ParseBitString(ref string message, ref List<byte> data)
        {
            message = $"{message}->BitString";
            if (data.Count == 0)
                return true;
            else
                return false;
        }
        private bool ParseInteger(ref string message, ref List<byte> data)
        {
            message = $"{message}->Integer";
            integer = new MmsUnsigned8();
            return integer.Parse(ref message, ref data);
        }
        private bool ParseUnsigned(ref string message, ref List<byte> data)
        {
            message = $"{message}->Unsigned";
            unsigned = new MmsUnsigned8();
            return unsigned.Parse(ref message, ref data);
        }
        private bool ParseFloatingPoint(ref string message, ref List<byte> data)
        {
            message = $"{message}->FloatingPoint";
            floatingPoint = new MmsFloatingPoint();
            return floatingPoint.Parse(ref message, ref data);
        }
        private bool ParseOctetString(ref string message, ref List<byte> data)
        {
            message = $"{message}->OctetString";
            octetString = new MmsInteger32();
            return octetString.Parse(ref message, ref data);
        }
        private bool ParseVisibleString(ref string message, ref List<byte> data)
        {
            message = $"{message}->VisibleString";
            visibleString = new MmsInteger32();
            return visibleString.Parse(ref message, ref data);
        }
        /// <summary>
        /// Same rule as ParseBitString: empty content succeeds, anything else fails with no reason
        /// text.
        /// </summary>
        private bool ParseGeneralizedTime(ref string message, ref List<byte> data)
        {
            message = $"{message}->GeneralizedTime";
            if (data.Count == 0)
                return true;
            else
                return false;
        }
        private bool ParseBinaryTime(ref string message, ref List<byte> data)
        {
            message = $"{message}->BinaryTime";
            binaryTime = new MmsBoolean();
            return binaryTime.Parse(ref message, ref data);
        }
        private bool ParseBcd(ref string message, ref List<byte> data)
        {
            message = $"{message}->Bcd";
            bcd = new MmsUnsigned8();
            return bcd.Parse(ref message, ref data);
        }
        /// <summary>
        /// Same empty-content rule as ParseBitString.
        /// </summary>
        private bool ParseObjId(ref string message, ref List<byte> data)
        {
            message = $"{message}->ObjId";
            if (data.Count == 0)
                return true;
            else
                return false;
        }
        private bool ParseMmsString(ref string message, ref List<byte> data)
        {
            message = $"{message}->MmsString";
            mMSString = new MmsInteger32();
            return mMSString.Parse(ref message, ref data);
        }
        /// <summary>
        /// Same empty-content rule as ParseBitString.
        /// </summary>
        private bool ParseUtcTime(ref string message, ref List<byte> data)
        {
            message = $"{message}->UtcTime";
            if (data.Count == 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Reads one element from the front of data. The class and primitive/constructed flag must
        /// be context-specific and primitive, and the tag number selects the member to parse. On
        /// success data loses that element; on any failure data is left unchanged and message holds
        /// the path to the fault.
        /// </summary>
        public bool Parse(ref string message, ref List<byte> data)
        {
            // Breadcrumb segments build a path such as
            // "...->MmsTypeDescription->Array->NumberOfElements", so a failure message shows how
            // deep parsing got.
            message = $"{message}->MmsTypeDescription";
            // The BER constructor decodes the first element of data; InvalidStructure reports
            // bytes that cannot be read as an element.
            var ber = new BER(data);
            if (ber.InvalidStructure)
            {
                message = $"{message}: {Localization.Asn1ParseError}";
                return false;
            }
            // Only class and primitive/constructed are compared here, not the tag number, because
            // any tag number is allowed and is used as the choice selector. An empty result means
            // the identifier matched; any other text is appended to message as the reason.
            var result = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific,
                                               Asn1BerType.Primitive,
                                               ber.Identifier.Class,
                                               ber.Identifier.Type);
            if (result == string.Empty)
            {
                // Type is assigned before the member is parsed, so after a failed parse Type
                // already holds the new value and the member may be a new, partly filled instance.
                Type = (MmsTypeDescriptionType)ber.Identifier.TagNumber;
                // paramData is the element's content without its identifier and length, which is
                // what the member parsers expect.
                var paramData = ber.Data;
                switch (Type)
                {
                    case MmsTypeDescriptionType.array:
                        {
                            // Each case hands paramData, the content of this element, to the member
                            // parser; the outer tag is skipped by ber.Length only afterwards.
                            if (!ParseArray(ref message, ref paramData))
                            {
                                return false;
                            }
                            break;
                        }
                    case MmsTypeDescriptionType.structure:
                        {
                            if (!ParseStructure(ref message, ref paramData))
                            {
                                return false;
                            }
                            break;
                        }
                    case MmsTypeDescriptionType.boolean:
                        {
                            if (!ParseBoolean(ref message, ref paramData))
                            {
                                return false;
                            }
                            break;
                        }
                    case MmsTypeDescriptionType.bitString:
                        {
                            if (!ParseBitString(ref message, ref paramData))
                            {
                                return false;
                            }
                            break;
                        }
                    case MmsTypeDescriptionType.integer:
                        {
                            if (!ParseInteger(ref message, ref paramData))
                            {
                                return false;
                            }
                            break;
                        }
                    case MmsTypeDescriptionType.unsigned:
                        {
                            if (!ParseUnsigned(ref message, ref paramData))
                            {
                                return false;
                            }
                            break;
                        }
                    case MmsTypeDescriptionType.floatingPoint:
                        {
                            if (!ParseFloatingPoint(ref message, ref paramData))
                            {
                                return false;
                            }
                            break;
                        }
                    case MmsTypeDescriptionType.octetString:
                        {
                            if (!ParseOctetString(ref message, ref paramData))
                            {
                                return false;
                            }
                            break;
                        }
                    case MmsTypeDescriptionType.visibleString:
                        {
                            if (!ParseVisibleString(ref message, ref paramData))
                            {
                                return false;
                            }
                            break;
                        }
                    case MmsTypeDescriptionType.generalizedTime:
                        {
                            if (!ParseGeneralizedTime(ref message, ref paramData))
                            {
                                return false;
                            }
                            break;
                        }
                    case MmsTypeDescriptionType.binaryTime:
                        {
                            if (!ParseBinaryTime(ref message, ref paramData))
                            {
                                return false;
                            }
                            break;
                        }
                    case MmsTypeDescriptionType.bcd:
                        {
                            if (!ParseBcd(ref message, ref paramData))
                            {
                                return false;
                            }
                            break;
                        }
                    case MmsTypeDescriptionType.objId:
                        {
                            if (!ParseObjId(ref message, ref paramData))
                            {
                                return false;
                            }
                            break;
                        }
                    case MmsTypeDescriptionType.mMSString:
                        {
                            if (!ParseMmsString(ref message, ref paramData))
                            {
                                return false;
                            }
                            break;
                        }
                    case MmsTypeDescriptionType.utcTime:
                        {
                            if (!ParseUtcTime(ref message, ref paramData))
                            {
                                return false;
                            }
                            break;
                        }
                    // Reached when the tag number is not one of the listed enum values; the cast
                    // itself never fails, so this is the only rejection of unknown tags.
                    default:
                        {
                            message = $"{message}: неопознанный тип параметра"; ;
                            return false;
                        }
                }
            }
            else
            {
                message = $"{message}: { result }";
                return false;
            }
            // Skip builds a new list without the ber.Length bytes of the element just read, and
            // the ref assignment hands it back so the caller's next parser starts at the following
            // element.
            data = data.Skip(ber.Length).ToList();
            return true;
        }
    }

    /// <summary>
    /// Array part of a type description: an optional packed flag under tag 0, the element count
    /// under tag 1 and the element type under tag 2.
    /// </summary>
    public class MmsTypeDescriptionArray
    {
        /// <summary>
        /// packed
        /// </summary>
        public MmsBoolean                 packed { get; set; }
        /// <summary>
        /// NumberOfElements
        /// </summary>
        public MmsUnsigned32              numberOfElements { get; set; }
        /// <summary>
        /// ElementType
        /// </summary>
        public MmsTypeSpecification       elementType { get; set; }

        /// <summary>
        /// packed starts as false so that a parsed array with no tag 0 element still reports false.
        /// numberOfElements and elementType stay null until set or parsed.
        /// </summary>
        public MmsTypeDescriptionArray()
        {
            packed = new MmsBoolean(false);
        }
        /// <summary>
        /// Uses packed = false; both other arguments must be non-null for GetBytes to succeed.
        /// </summary>
        public MmsTypeDescriptionArray(MmsUnsigned32 _numberOfElements, MmsTypeSpecification _elementType)
        {
            packed = new MmsBoolean(false);
            numberOfElements = _numberOfElements;
            elementType = _elementType;
        }
        public MmsTypeDescriptionArray(MmsBoolean         _packed,
                                       MmsUnsigned32      _numberOfElements,
                                       MmsTypeSpecification _elementType)
        {
            packed = _packed;
            numberOfElements = _numberOfElements;
            elementType = _elementType;
        }

        /// <summary>
        /// Always writes packed, even when it is false, so every encoded array starts with a tag 0
        /// element.
        /// </summary>
        private List<byte> GetBytesPacked()
        {
            var ber = new BER(Asn1BerClassOfTag.ContextSpecific,
                              Asn1BerType.Primitive,
                              0,
                              packed.GetBytes());
            return ber.GetBytes();
        }
        /// <summary>
        /// Wraps the count in a context-specific primitive element with tag number 1.
        /// </summary>
        private List<byte> GetBytesNumberOfElements()
        {
            var ber = new BER(Asn1BerClassOfTag.ContextSpecific,
                              Asn1BerType.Primitive,
                              1,
                              numberOfElements.GetBytes());
            return ber.GetBytes();
        }
        /// <summary>
        /// Adds no tag of its own; the element type's bytes are appended exactly as
        /// MmsTypeSpecification.GetBytes produces them.
        /// </summary>
        private List<byte> GetBytesElementType()
        {
            return elementType.GetBytes();
        }

        /// <summary>
        /// The order packed, count, element type matches the order in which Parse reads the three
        /// fields.
        /// </summary>
        public List<byte> GetBytes()
        {
            List<byte> result = new List<byte>();
            result.AddRange(GetBytesPacked());
            result.AddRange(GetBytesNumberOfElements());
            result.AddRange(GetBytesElementType());
            return result;
        }

        /// <summary>
        /// Requires a context-specific primitive element with tag number 0. CompareIdentifier is
        /// given all three expected parts here, so a different tag number also fails and its
        /// description is appended to message.
        /// </summary>
        public bool ParsePacked(ref string message, ref List<byte> data)
        {
            message = $"{message}->Packed";
            var ber = new BER(data);
            if (ber.InvalidStructure)
            {
                message = $"{message}: {Localization.Asn1ParseError}";
                return false;
            }
            var result = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific,
                                               Asn1BerType.Primitive,
                                               0,
                                               ber.Identifier.Class,
                                               ber.Identifier.Type,
                                               ber.Identifier.TagNumber);
            if (result == string.Empty)
            {
                var paramData = ber.Data;
                packed = new MmsBoolean();
                if (!packed.Parse(ref message, ref data))
                {
                    return false;
                }
            }
            else
            {
                message = $"{message}: { result }";
                return false;
            }
            // Drops the packed element so that ParseNumberOfElements sees the count element first.
            data = data.Skip(ber.Length).ToList();
            return true;
        }
        /// <summary>
        /// Requires tag number 1. It runs after the optional packed element has been removed from
        /// data, so the count must come next in the list.
        /// </summary>
        public bool ParseNumberOfElements(ref string message, ref List<byte> data)
        {
            message = $"{message}->NumberOfElements";
            var ber = new BER(data);
            if (ber.InvalidStructure)
            {
                message = $"{message}: {Localization.Asn1ParseError}";
                return false;
            }
            var result = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific,
                                               Asn1BerType.Primitive,
                                               1,
                                               ber.Identifier.Class,
                                               ber.Identifier.Type,
                                               ber.Identifier.TagNumber);
            if (result == string.Empty)
            {
                var paramData = ber.Data;
                numberOfElements = new MmsUnsigned32();
                if (!numberOfElements.Parse(ref message, ref data))
                {
                    return false;
                }
            }
            else
            {
                message = $"{message}: { result }";
                return false;
            }
            // Removes the count element so that ParseElementType starts at the element-type
            // element.
            data = data.Skip(ber.Length).ToList();
            return true;
        }
        /// <summary>
        /// Requires tag number 2 as the last field of the array. A mismatch appends the
        /// CompareIdentifier text and returns false without touching data.
        /// </summary>
        public bool ParseElementType(ref string message, ref List<byte> data)
        {
            message = $"{message}->ElementType";
            var ber = new BER(data);
            if (ber.InvalidStructure)
            {
                message = $"{message}: {Localization.Asn1ParseError}";
                return false;
            }
            var result = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific,
                                               Asn1BerType.Primitive,
                                               2,
                                               ber.Identifier.Class,
                                               ber.Identifier.Type,
                                               ber.Identifier.TagNumber);
            if (result == string.Empty)
            {
                var paramData = ber.Data;
                elementType = new MmsTypeSpecification();
                if (!elementType.Parse(ref message, ref data))
                {
                    return false;
                }
            }
            else
            {
                message = $"{message}: { result }";
                return false;
            }
            data = data.Skip(ber.Length).ToList();
            return true;
        }

        /// <summary>
        /// Parses the three array fields in order from data. Each step works on data directly, so
        /// the fields must follow each other with no gap.
        /// </summary>
        public bool Parse(ref string message, ref List<byte> data)
        {
            // str holds the breadcrumb up to "->Array". message is reset to it before each field,
            // so a field that succeeded does not leave its own segment in the path of a later
            // failure.
            var str = $"{message}->Array";
            message = str;
            var ber = new BER(data);
            if (ber.InvalidStructure)
            {
                message = $"{message}: {Localization.Asn1ParseError}";
                return false;
            }

            // Checks the tag number of the first element without consuming it: only tag 0 means
            // packed is present. Otherwise packed keeps its current value, which is false for an
            // instance made by the parameterless constructor.
            if (ber.Identifier.TagNumber == 0)
            {
                packed = new MmsBoolean();
                if (!ParsePacked(ref message, ref data))
                {
                    return false;
                }
            }

            // Restores the saved breadcrumb before the next field; see str above.
            message = str;
            if (!ParseNumberOfElements(ref message, ref data))
            {
                return false;
            }

            // Same reset before the element type.
            message = str;
            elementType = new MmsTypeSpecification();
            if (!ParseElementType(ref message, ref data))
            {
                return false;
            }

            return true;
        }
    }
    /// <summary>
    /// Structure part of a type description: an optional packed flag under tag 0 and one tag 1
    /// element holding every component.
    /// </summary>
    public class MmsTypeDescriptionStructure
    {
        /// <summary>
        /// packed
        /// </summary>
        public MmsBoolean                                  packed { get; set; }
        /// <summary>
        /// MmsTypeDescriptionStructureComponents
        /// </summary>
        public List<MmsTypeDescriptionStructureComponent>  components { get; set; }

        /// <summary>
        /// packed defaults to false; components stays null until parsed or set, and GetBytes needs
        /// it non-null.
        /// </summary>
        public MmsTypeDescriptionStructure()
        {
            packed = new MmsBoolean(false);
        }
        public MmsTypeDescriptionStructure(MmsBoolean                                 _packed,
                                           List<MmsTypeDescriptionStructureComponent> _components)
        {
            packed = _packed;
            components = _components;
        }

        /// <summary>
        /// Always writes packed, even when false, so encoded structures start with a tag 0 element.
        /// </summary>
        private List<byte> GetBytesPacked()
        {
            var ber = new BER(Asn1BerClassOfTag.ContextSpecific,
                              Asn1BerType.Primitive,
                              0,
                              packed.GetBytes());
            return ber.GetBytes();
        }
        /// <summary>
        /// All components are written back to back inside one tag 1 element, matching
        /// ParseComponents, which reads one tag 1 element and loops over the components inside
        /// it. A null list throws here.
        /// </summary>
        private List<byte> GetBytesComponents()
        {
            List<byte> result = new List<byte>();
            foreach (var i in components)
            {
                result.AddRange(i.GetBytes());
            }
            var ber = new BER(Asn1BerClassOfTag.ContextSpecific,
                              Asn1BerType.Primitive,
                              1,
                              result);
            return ber.GetBytes();
        }

        /// <summary>
        /// Writes packed first and the components element second, the order that Parse reads them
        /// in.
        /// </summary>
        public List<byte> GetBytes()
        {
            List<byte> result = new List<byte>();
            result.AddRange(GetBytesPacked());
            result.AddRange(GetBytesComponents());
            return result;
        }

        /// <summary>
        /// Requires tag number 0 and parses the boolean from the element's content only. On success
        /// it drops the whole element from data.
        /// </summary>
        public bool ParsePacked(ref string message, ref List<byte> data)
        {
            message = $"{message}->Packed";
            var ber = new BER(data);
            if (ber.InvalidStructure)
            {
                message = $"{message}: {Localization.Asn1ParseError}";
                return false;
            }
            var result = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific,
                                               Asn1BerType.Primitive,
                                               0,
                                               ber.Identifier.Class,
                                               ber.Identifier.Type,
                                               ber.Identifier.TagNumber);
            if (result == string.Empty)
            {
                var paramData = ber.Data;
                packed = new MmsBoolean();
                if (!packed.Parse(ref message, ref paramData))
                {
                    return false;
                }
            }
            else
            {
                message = $"{message}: { result }";
                return false;
            }
            data = data.Skip(ber.Length).ToList();
            return true;
        }
        /// <summary>
        /// Requires a single tag 1 element and parses components from its content until that
        /// content is used up. Only the outer element is removed from data.
        /// </summary>
        public bool ParseComponents(ref string message, ref List<byte> data)
        {
            message = $"{message}->Components";
            var ber = new BER(data);
            if (ber.InvalidStructure)
            {
                message = $"{message}: {Localization.Asn1ParseError}";
                return false;
            }
            var result = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific,
                                               Asn1BerType.Primitive,
                                               1,
                                               ber.Identifier.Class,
                                               ber.Identifier.Type,
                                               ber.Identifier.TagNumber);
            if (result == string.Empty)
            {
                var paramData = ber.Data;
                // A new list is created on every call, so components parsed by an earlier call are
                // replaced. A tag 1 element with empty content gives an empty list.
                components = new List<MmsTypeDescriptionStructureComponent>();
                // Each component.Parse trims paramData by the bytes it reads, which is what moves
                // this loop forward. On the first failing component the method returns false, and
                // components keeps the entries already added.
                while (paramData.Count > 0)
                {
                    var component = new MmsTypeDescriptionStructureComponent();
                    if (!component.Parse(ref message, ref paramData))
                    {
                        return false;
                    }
                    components.Add(component);
                }
            }
            else
            {
                message = $"{message}: { result }";
                return false;
            }
            // Removes the whole components element from data, however many components it held.
            data = data.Skip(ber.Length).ToList();
            return true;
        }

        /// <summary>
        /// Reads the optional packed flag and then the components element, restoring the saved
        /// breadcrumb between the two steps.
        /// </summary>
        public bool Parse(ref string message, ref List<byte> data)
        {
            var str = $"{message}->Structure";
            message = str;
            var ber = new BER(data);
            if (ber.InvalidStructure)
            {
                message = $"{message}: {Localization.Asn1ParseError}";
                return false;
            }

            // Peeks at the first element's tag number without consuming it; only tag 0 is taken as
            // packed, and otherwise packed keeps its current value.
            if (ber.Identifier.TagNumber == 0)
            {
                packed = new MmsBoolean();
                if (!ParsePacked(ref message, ref data))
                {
                    return false;
                }
            }

            message = str;
            if (!ParseComponents(ref message, ref data))
            {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// One named member of a structure type: a name under tag 0 and then the member's type
    /// specification, with no tag added by this class.
    /// </summary>
    public class MmsTypeDescriptionStructureComponent
    {
        /// <summary>
        /// ComponentName
        /// </summary>
        public MmsIdentifier componentName { get; set; }
        /// <summary>
        /// ComponentType
        /// </summary>
        public MmsTypeSpecification componentType { get; set; }
        /// <summary>
        /// Leaves componentName and componentType null; both must be set before GetBytes.
        /// </summary>
        public MmsTypeDescriptionStructureComponent() { }
        public MmsTypeDescriptionStructureComponent(MmsIdentifier _componentName, 
                                                    MmsTypeSpecification _componentType)
        {
            componentName = _componentName;
            componentType = _componentType;
        }
        /// <summary>
        /// Wraps the name's bytes in a context-specific primitive element with tag number 0.
        /// </summary>
        private List<byte> GetBytesComponentName()
        {
            var ber = new BER(Asn1BerClassOfTag.ContextSpecific,
                              Asn1BerType.Primitive,
                              0,
                              componentName.GetBytes());
            return ber.GetBytes();
        }
        /// <summary>
        /// Adds no tag of its own; the type specification bytes are appended exactly as
        /// MmsTypeSpecification.GetBytes returns them.
        /// </summary>
        private List<byte> GetBytesComponentType()
        {
            return componentType.GetBytes();
        }

        /// <summary>
        /// Name first, then type. Components are written back to back inside the structure's tag 1
        /// element, with nothing between them.
        /// </summary>
        public List<byte> GetBytes()
        {
            List<byte> result = new List<byte>();
            result.AddRange(GetBytesComponentName());
            result.AddRange(GetBytesComponentType());
            return result;
        }

        /// <summary>
        /// Requires tag number 0 and parses the name from the element's content. On success it
        /// drops the element from data, so the type specification comes next.
        /// </summary>
        private bool ParseComponentName(ref string message, ref List<byte> data)
        {
            message = $"{message}->ComponentName";
            var ber = new BER(data);
            if (ber.InvalidStructure)
            {
                message = $"{message}: {Localization.Asn1ParseError}";
                return false;
            }
            var result = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific,
                                               Asn1BerType.Primitive,
                                               0,
                                               ber.Identifier.Class,
                                               ber.Identifier.Type,
                                               ber.Identifier.TagNumber);
            if (result == string.Empty)
            {
                var paramData = ber.Data;
                componentName = new MmsIdentifier();
                if (!componentName.Parse(ref message, ref paramData))
                {
                    return false;
                }
            }
            else
            {
                message = $"{message}: { result }";
                return false;
            }
            data = data.Skip(ber.Length).ToList();
            return true;
        }
        /// <summary>
        /// Passes data straight to MmsTypeSpecification.Parse with no tag check or breadcrumb step
        /// of its own. Whatever that parser removes from data is what the component loop in
        /// ParseComponents moves past.
        /// </summary>
        private bool ParseComponentType(ref string message, ref List<byte> data)
        {
            componentType = new MmsTypeSpecification();
            return componentType.Parse(ref message, ref data);
        }
        /// <summary>
        /// The name is read only when the first element has tag number 0; otherwise componentName
        /// keeps its current value and parsing goes straight to the type specification.
        /// </summary>
        public bool Parse(ref string message, ref List<byte> data)
        {
            var str = $"{message}->Structure";
            message = str;
            var ber = new BER(data);
            if (ber.InvalidStructure)
            {
                message = $"{message}: {Localization.Asn1ParseError}";
                return false;
            }

            if (ber.Identifier.TagNumber == 0)
            {
                if (!ParseComponentName(ref message, ref data))
                {
                    return false;
                }
            }

            // Resets message to the saved prefix, so the name's breadcrumb segment does not stay
            // in the path if the type specification fails.
            message = str;
            if (!ParseComponentType(ref message, ref data))
            {
                return false;
            }

            return true;
        }
    }
}
