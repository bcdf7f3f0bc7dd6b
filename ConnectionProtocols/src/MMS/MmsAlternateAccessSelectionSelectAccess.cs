/*
 * Encodes and decodes a select-access choice that names one part of a value: a component
 * identifier, a single index, an index range, or all elements. Type records the choice, and its
 * numeric value is the context tag number on the wire, so GetBytes and Parse stay inverse to each
 * other through the same enum. GetBytes dispatches on Type to one builder per choice. Parse reads
 * the tag of the first BER element, sets Type from it, and passes a copy of the whole element to
 * the matching branch parser, which checks class and form and decodes the content into the field.
 * Parse drops that element from the caller's list only when the branch succeeds.
 */
using Connection.Properties;
using Connection.Protocols.ASN_1;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.MMS
{
    /// <summary>
    /// Класс MmsAlternateAccessSelectionSelectAccess
    /// </summary>
    public class MmsAlternateAccessSelectionSelectAccess
    {
        /// <summary>
        /// Тип
        /// </summary>
        public virtual MmsAlternateAccessSelectionSelectAccessType Type { get; set; }

        /// <summary>
        /// Component
        /// </summary>
        public MmsIdentifier component { get; set; }

        /// <summary>
        /// Index
        /// </summary>
        public MmsUnsigned32 index { get; set; }

        /// <summary>
        /// IndexRange
        /// </summary>
        public MmsAlternateAccessSelectionSelectAccessIndexRange indexRange { get; set; }

        /// <summary>
        /// Конструктор
        /// </summary>
        public MmsAlternateAccessSelectionSelectAccess()
        {
            // A bare instance is the all-elements choice, the only one needing no further field,
            // so a new object can be encoded without setting anything else.
            Type = MmsAlternateAccessSelectionSelectAccessType.allElements;
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="_component">component</param>
        public MmsAlternateAccessSelectionSelectAccess(MmsIdentifier _component)
        {
            // Each field constructor sets Type to its own branch; GetBytes reads only the field
            // that Type selects, so the other fields may stay null.
            Type = MmsAlternateAccessSelectionSelectAccessType.component;
            component = _component;
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="_index">index</param>
        public MmsAlternateAccessSelectionSelectAccess(MmsUnsigned32 _index)
        {
            Type = MmsAlternateAccessSelectionSelectAccessType.index;
            index = _index;
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="_indexRange">indexRange</param>
        public MmsAlternateAccessSelectionSelectAccess(MmsAlternateAccessSelectionSelectAccessIndexRange _indexRange)
        {
            Type = MmsAlternateAccessSelectionSelectAccessType.indexRange;
            indexRange = _indexRange;
        }

        /// <summary>
        /// GetBytes SelectComponent
        /// </summary>
        /// <returns></returns>
        public List<byte> GetBytesSelectComponent()
        {
            // Component and index are primitive elements wrapping the child's bytes; with Type
            // equal to component, the tag written is that enum member's numeric value, which Parse
            // later maps back to component.
            BER SelectComponent = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, (int)Type, component.GetBytes());

            return SelectComponent.GetBytes();
        }

        /// <summary>
        /// GetBytes SelectIndex
        /// </summary>
        /// <returns></returns>
        public List<byte> GetBytesSelectIndex()
        {
            BER SelectIndex = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, (int)Type, index.GetBytes());

            return SelectIndex.GetBytes();
        }

        /// <summary>
        /// GetBytes SelectIndexRange
        /// </summary>
        /// <returns></returns>
        public List<byte> GetBytesSelectIndexRange()
        {
            // An index range holds two inner elements, so unlike the other choices it is marked
            // constructed; its content is the low-index and number-of-elements elements back to
            // back.
            BER SelectIndexRange = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, (int)Type, indexRange.GetBytes());

            return SelectIndexRange.GetBytes();
        }

        /// <summary>
        /// GetBytes SelectAllElements
        /// </summary>
        /// <returns></returns>
        public List<byte> GetBytesSelectAllElements()
        {
            // All-elements carries no value: it is a primitive element with empty content, so only
            // its tag says anything.
            BER SelectAllElements = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, (int)Type, new List<byte>());

            return SelectAllElements.GetBytes();
        }

        /// <summary>
        /// GetBytes SelectAccess
        /// </summary>
        /// <returns></returns>
        public List<byte> GetBytes()
        {
            switch (Type)
            {
                case MmsAlternateAccessSelectionSelectAccessType.component:
                    return GetBytesSelectComponent();
                case MmsAlternateAccessSelectionSelectAccessType.index:
                    return GetBytesSelectIndex();
                case MmsAlternateAccessSelectionSelectAccessType.indexRange:
                    return GetBytesSelectIndexRange();
                case MmsAlternateAccessSelectionSelectAccessType.allElements:
                    return GetBytesSelectAllElements();
                default:
                    // An unknown Type value produces an empty list instead of an exception.
                    return new List<byte>();
            }
        }

        /// <summary>
        /// Parse Component
        /// </summary>
        /// <param name="message"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool ParseComponent(ref string message, ref List<byte> data)
        {
            // Each branch parser appends its own step to the message path before any check, so an
            // error text names the branch it came from.
            message = string.Format("{0}->Component", message);

            BER component = new BER(data);
            if (component.InvalidStructure)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }

            // Only class and form are checked; the tag number was matched by Parse when it chose
            // this branch.
            string strValid = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, component.Identifier.Class,
                               component.Identifier.Type);

            if (strValid == string.Empty)
            {
                this.component = new MmsIdentifier();

                // The child parser receives the content of the element, without its header.
                List<byte> dataComponent = component.Data;

                if (!this.component.Parse(ref message, ref dataComponent))
                {
                    return false;
                }
            }
            else
            {
                message = string.Format("{0}: {1}", message, strValid);
                return false;
            }

            // The list loses exactly this element; on any earlier return it stays as given.
            data = data.Skip(component.Length).ToList();
            return true;
        }

        /// <summary>
        /// Parse Index
        /// </summary>
        /// <param name="message"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool ParseIndex(ref string message, ref List<byte> data)
        {
            // The index branch follows the component branch step for step; only the content goes
            // to MmsUnsigned32.Parse instead.
            message = string.Format("{0}->Index", message);

            BER index = new BER(data);
            if (index.InvalidStructure)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }

            string strValid = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, index.Identifier.Class,
                               index.Identifier.Type);

            if (strValid == string.Empty)
            {
                this.index = new MmsUnsigned32();

                List<byte> dataIndex = index.Data;

                if (!this.index.Parse(ref message, ref dataIndex))
                {
                    return false;
                }
            }
            else
            {
                message = string.Format("{0}: {1}", message, strValid);
                return false;
            }

            data = data.Skip(index.Length).ToList();
            return true;
        }

        /// <summary>
        /// Parse IndexRange
        /// </summary>
        /// <param name="message"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool ParseIndexRange(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->IndexRange", message);

            BER indexRange = new BER(data);
            if (indexRange.InvalidStructure)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }

            // An index range must be constructed; a primitive element carrying the index-range tag
            // fails here with the comparison's text.
            string strValid = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, indexRange.Identifier.Class,
                               indexRange.Identifier.Type);

            if (strValid == string.Empty)
            {
                this.indexRange = new MmsAlternateAccessSelectionSelectAccessIndexRange();

                List<byte> dataIndexRange = indexRange.Data;

                // The range parser consumes this local content list by reference, low index first
                // and then number of elements; the list is discarded afterwards.
                if (!this.indexRange.Parse(ref message, ref dataIndexRange))
                {
                    return false;
                }
            }
            else
            {
                message = string.Format("{0}: {1}", message, strValid);
                return false;
            }

            data = data.Skip(indexRange.Length).ToList();
            return true;
        }

        /// <summary>
        /// Parse SelectAllElements
        /// </summary>
        /// <param name="message"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool ParseAllElements(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->AllElements", message);

            BER allElements = new BER(data);
            if (allElements.InvalidStructure)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }

            // All-elements is accepted on class and form alone; its content is not inspected and
            // no field is stored, because Type already records the choice.
            string strValid = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, allElements.Identifier.Class,
                               allElements.Identifier.Type);
            if (strValid == string.Empty)
            {
                // The list is not advanced on this path, which does not matter: Parse passes a
                // copy and does its own skip.
                return true;
            }

            message = string.Format("{0}: {1}", message, strValid);
            return false;
        }

        /// <summary>
        /// Parse SelectAccess
        /// </summary>
        /// <param name="message"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool Parse(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->SelectAccess", message);

            BER oItem = new BER(data);
            if (oItem.InvalidStructure)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }

            // Type is assigned before the switch, so after a failed parse it keeps the tag that
            // was read, even one that matches no choice.
            Type = (MmsAlternateAccessSelectionSelectAccessType)oItem.Identifier.TagNumber;
            // Each branch works on a copy of the whole element, header included, so that only the
            // final skip changes the caller's data.
            List<byte> tempData = data.ToList();

            switch (Type)
            {
                case MmsAlternateAccessSelectionSelectAccessType.component:
                    if(!ParseComponent(ref message, ref tempData))
                    {
                        return false;
                    }

                    break;

                case MmsAlternateAccessSelectionSelectAccessType.index:
                    if(!ParseIndex(ref message, ref tempData))
                    {
                        return false;
                    }

                    break;

                case MmsAlternateAccessSelectionSelectAccessType.indexRange:
                    if (!ParseIndexRange(ref message, ref tempData))
                    {
                        return false;
                    }

                    break;

                case MmsAlternateAccessSelectionSelectAccessType.allElements:
                    if (!ParseAllElements(ref message, ref tempData))
                    {
                        return false;
                    }

                    break;

                default:
                    // A tag number matching none of the four choices fails with an
                    // unrecognized-type text, and data is not advanced.
                    message = string.Format("{0}: неопознанный тип параметра", message);
                    return false;
            }

            // For example, if the list holds 10 bytes and the element's Length is 4, then 6 bytes
            // remain for the caller.
            data = data.Skip(oItem.Length).ToList();
            return true;
        }
    }
}
