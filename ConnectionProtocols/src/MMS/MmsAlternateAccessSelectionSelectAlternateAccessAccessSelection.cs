/*
 * Encodes and decodes the access-selection choice inside a select-alternate-access value: a
 * component identifier, one index, an index range, or all elements. Type names the filled choice,
 * and its numeric value is the context tag number written by GetBytes and read back by Parse, so
 * the same enum drives both directions. GetBytes dispatches on Type to one builder per choice.
 * Parse decodes the first BER element and sets Type from its tag number. The matching branch
 * parser then checks class and form on a copy of the element and decodes its content, after which
 * Parse removes the element from the caller's list.
 */
using System.Collections.Generic;
using System.Linq;
using Connection.Properties;
using Connection.Protocols.ASN_1;

namespace Connection.Protocols.MMS
{
    /// <summary>
    /// Класс MmsAlternateAccessSelectionSelectAlternateAccessAccessSelection
    /// </summary>
    public class MmsAlternateAccessSelectionSelectAlternateAccessAccessSelection
    {
        /// <summary>
        /// Тип
        /// </summary>
        public virtual MmsAlternateAccessSelectionSelectAlternateAccessAccessSelectionType Type { get; set; }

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
        public MmsAlternateAccessSelectionSelectAlternateAccessAccessSelection()
        {
            // With no argument the choice is all-elements, which needs no value, so such an object
            // encodes straight away as an empty primitive element.
            Type = MmsAlternateAccessSelectionSelectAlternateAccessAccessSelectionType.allElements;
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="_component">component</param>
        public MmsAlternateAccessSelectionSelectAlternateAccessAccessSelection(MmsIdentifier _component)
        {
            // GetBytes reads only the field of the chosen branch; the others may remain null.
            Type = MmsAlternateAccessSelectionSelectAlternateAccessAccessSelectionType.component;
            component = _component;
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="_index">index</param>
        public MmsAlternateAccessSelectionSelectAlternateAccessAccessSelection(MmsUnsigned32 _index)
        {
            Type = MmsAlternateAccessSelectionSelectAlternateAccessAccessSelectionType.index;
            index = _index;
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="_indexRange">indexRange</param>
        public MmsAlternateAccessSelectionSelectAlternateAccessAccessSelection(MmsAlternateAccessSelectionSelectAccessIndexRange _indexRange)
        {
            Type = MmsAlternateAccessSelectionSelectAlternateAccessAccessSelectionType.indexRange;
            indexRange = _indexRange;
        }

        /// <summary>
        /// GetBytes SelectComponent
        /// </summary>
        /// <returns></returns>
        public List<byte> GetBytesSelectComponent()
        {
            // This is a primitive element in the context class with its tag taken from Type; the
            // content is whatever MmsIdentifier.GetBytes returns.
            BER SelectComponent = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, (int)Type, component.GetBytes());

            return SelectComponent.GetBytes();
        }

        /// <summary>
        /// GetBytes SelectIndex
        /// </summary>
        /// <returns></returns>
        public List<byte> GetBytesSelectIndex()
        {
            // It has the same form as the component builder, with the MmsUnsigned32 bytes as
            // content.
            BER SelectIndex = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, (int)Type, index.GetBytes());

            return SelectIndex.GetBytes();
        }

        /// <summary>
        /// GetBytes SelectIndexRange
        /// </summary>
        /// <returns></returns>
        public List<byte> GetBytesSelectIndexRange()
        {
            // Constructed because the content is two elements, low index tagged 0 and number of
            // elements tagged 1, which the range object produces without a wrapper.
            BER SelectIndexRange = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, (int)Type, indexRange.GetBytes());

            return SelectIndexRange.GetBytes();
        }

        /// <summary>
        /// GetBytes SelectAllElements
        /// </summary>
        /// <returns></returns>
        public List<byte> GetBytesSelectAllElements()
        {
            // The content is empty: the tag alone states all elements.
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
                case MmsAlternateAccessSelectionSelectAlternateAccessAccessSelectionType.component:
                    return GetBytesSelectComponent();
                case MmsAlternateAccessSelectionSelectAlternateAccessAccessSelectionType.index:
                    return GetBytesSelectIndex();
                case MmsAlternateAccessSelectionSelectAlternateAccessAccessSelectionType.indexRange:
                    return GetBytesSelectIndexRange();
                case MmsAlternateAccessSelectionSelectAlternateAccessAccessSelectionType.allElements:
                    return GetBytesSelectAllElements();
                default:
                    // An unknown Type yields an empty list.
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
            // The step name is appended before any check, so any error text that follows names
            // this branch.
            message = string.Format("{0}->Component", message);

            BER component = new BER(data);
            if (component.InvalidStructure)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }

            // Only class and form are checked; Parse already chose this branch by tag number.
            string strValid = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, component.Identifier.Class,
                               component.Identifier.Type);

            if (strValid == string.Empty)
            {
                this.component = new MmsIdentifier();

                // MmsIdentifier.Parse gets the content of this element, without its tag and length.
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

            // Removes only this element; a failure above returns before this point, leaving the
            // list untouched.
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
            message = string.Format("{0}->Index", message);

            BER index = new BER(data);
            if (index.InvalidStructure)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }

            // This is the same primitive check as for component; the content then goes to
            // MmsUnsigned32.Parse.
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

            // A primitive element with this tag is refused, because a range needs two inner
            // elements.
            string strValid = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, indexRange.Identifier.Class,
                               indexRange.Identifier.Type);

            if (strValid == string.Empty)
            {
                this.indexRange = new MmsAlternateAccessSelectionSelectAccessIndexRange();

                List<byte> dataIndexRange = indexRange.Data;

                // The range parser reads low index and then number of elements from this local
                // content list, checking each field's tag.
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

            // Class and form are the only checks; the content is ignored and no field is set,
            // since Type already records the choice.
            string strValid = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, allElements.Identifier.Class,
                               allElements.Identifier.Type);
            if (strValid == string.Empty)
            {
                // Data is not advanced here; Parse passes a copy and skips the element itself.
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

            // Type is set before the switch, so a failed parse leaves it holding the tag that was
            // read, even one that matches no choice.
            Type = (MmsAlternateAccessSelectionSelectAlternateAccessAccessSelectionType)oItem.Identifier.TagNumber;
            // The branch parsers get a copy of the whole element, so their own advancing does not touch
            // the caller's data.
            List<byte> tempData = data.ToList();

            switch (Type)
            {
                case MmsAlternateAccessSelectionSelectAlternateAccessAccessSelectionType.component:
                    if (!ParseComponent(ref message, ref tempData))
                    {
                        return false;
                    }

                    break;

                case MmsAlternateAccessSelectionSelectAlternateAccessAccessSelectionType.index:
                    if (!ParseIndex(ref message, ref tempData))
                    {
                        return false;
                    }

                    break;

                case MmsAlternateAccessSelectionSelectAlternateAccessAccessSelectionType.indexRange:
                    if (!ParseIndexRange(ref message, ref tempData))
                    {
                        return false;
                    }

                    break;

                case MmsAlternateAccessSelectionSelectAlternateAccessAccessSelectionType.allElements:
                    if (!ParseAllElements(ref message, ref tempData))
                    {
                        return false;
                    }

                    break;

                default:
                    // An unknown tag fails with an unrecognized-type text and leaves data
                    // unchanged.
                    message = string.Format("{0}: неопознанный тип параметра", message);
                    return false;
            }

            // For example, if data holds 12 bytes and the first element's Length is 7, the caller
            // gets the remaining 5 bytes; inside a select-alternate-access value, those are the
            // alternate access parsed next.
            data = data.Skip(oItem.Length).ToList();
            return true;
        }
    }
}
