/*
 * Encodes and decodes an index range as two fields in a fixed order: a low index under context tag
 * 0, followed by a number of elements under context tag 1. Each field is a primitive element
 * around an MmsUnsigned32. GetBytes produces only this pair with no enclosing element; the choice
 * classes that own a range add the constructed wrapper. Parse expects the content of that wrapper
 * and reads the two fields one after the other from the same list by reference, so each field
 * parser starts where the previous one stopped.
 */
using System.Collections.Generic;
using System.Linq;
using Connection.Properties;
using Connection.Protocols.ASN_1;

namespace Connection.Protocols.MMS
{
    /// <summary>
    /// Класс MmsAlternateAccessSelectionSelectAccessIndexRange
    /// </summary>
    public class MmsAlternateAccessSelectionSelectAccessIndexRange
    {
        /// <summary>
        /// LowIndex
        /// </summary>
        public MmsUnsigned32 lowIndex { get; set; }

        /// <summary>
        /// NumberOfElements
        /// </summary>
        public MmsUnsigned32 numberOfElements { get; set; }

        /// <summary>
        /// Конструктор
        /// </summary>
        public MmsAlternateAccessSelectionSelectAccessIndexRange() { }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="_lowIndex">lowIndex</param>
        /// <param name="_numberOfElements">numberOfElements</param>
        public MmsAlternateAccessSelectionSelectAccessIndexRange(MmsUnsigned32 _lowIndex, MmsUnsigned32 _numberOfElements)
        {
            // GetBytes calls into both values, so both need to be set before encoding.
            lowIndex = _lowIndex;
            numberOfElements = _numberOfElements;
        }

        /// <summary>
        /// GetBytes LowIndex
        /// </summary>
        /// <returns></returns>
        private List<byte> GetBytesLowIndex()
        {
            // Tag 0 is fixed here and matched by ParseLowIndex's tag-aware comparison, so the two
            // fields are told apart by tag as well as by position.
            BER LowIndex = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, 0, lowIndex.GetBytes());

            return LowIndex.GetBytes();
        }

        /// <summary>
        /// GetBytes NumberOfElements
        /// </summary>
        /// <returns></returns>
        private List<byte> GetBytesNumberOfElements()
        {
            BER NumberOfElements = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, 1, numberOfElements.GetBytes());

            return NumberOfElements.GetBytes();
        }

        /// <summary>
        /// GetBytes Structure
        /// </summary>
        /// <returns></returns>
        public List<byte> GetBytes()
        {
            List<byte> IndexRange = new List<byte>();
            IndexRange.AddRange(GetBytesLowIndex());
            // The order must match Parse: a range starting at 5 with 3 elements encodes the
            // element tagged 0 holding 5, then the element tagged 1 holding 3.
            IndexRange.AddRange(GetBytesNumberOfElements());
            return IndexRange;
        }

        /// <summary>
        /// Parse LowIndex
        /// </summary>
        /// <param name="message"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool ParseLowIndex(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->LowIndex", message);

            BER lowIndex = new BER(data);
            if (lowIndex.InvalidStructure)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }

            // Unlike the choice parsers, this comparison also checks the tag number, so a
            // number-of-elements element in first place is rejected.
            string strValid = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, 0, lowIndex.Identifier.Class,
                               lowIndex.Identifier.Type, lowIndex.Identifier.TagNumber);

            if (strValid == string.Empty)
            {
                this.lowIndex = new MmsUnsigned32();

                List<byte> dataLowIndex = lowIndex.Data;

                if (!this.lowIndex.Parse(ref message, ref dataLowIndex))
                {
                    return false;
                }
            }
            else
            {
                message = string.Format("{0}: {1}", message, strValid);
                return false;
            }

            // Advances the shared list past the low index, so ParseNumberOfElements sees its own
            // element first.
            data = data.Skip(lowIndex.Length).ToList();
            return true;
        }

        /// <summary>
        /// Parse NumberOfElements
        /// </summary>
        /// <param name="message"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool ParseNumberOfElements(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->NumberOfElements", message);

            BER numberOfElements = new BER(data);
            if (numberOfElements.InvalidStructure)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }

            // Requires tag 1, so a list holding two low-index elements fails here.
            string strValid = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Primitive, 1, numberOfElements.Identifier.Class,
                               numberOfElements.Identifier.Type, numberOfElements.Identifier.TagNumber);

            if (strValid == string.Empty)
            {
                this.numberOfElements = new MmsUnsigned32();

                List<byte> dataNumberOfElements = numberOfElements.Data;

                if (!this.numberOfElements.Parse(ref message, ref dataNumberOfElements))
                {
                    return false;
                }
            }
            else
            {
                message = string.Format("{0}: {1}", message, strValid);
                return false;
            }

            // After this skip Parse does not look at what remains; any trailing bytes are left
            // unread.
            data = data.Skip(numberOfElements.Length).ToList();
            return true;
        }

        /// <summary>
        /// Parse Structure
        /// </summary>
        /// <param name="message"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool Parse(ref string message, ref List<byte> data)
        {
            string strIndexRange = string.Format("{0}->IndexRange", message);
            message = strIndexRange;

            // The first element is decoded only to catch a malformed start early; its value is not
            // used further.
            BER oItem = new BER(data);
            if (oItem.InvalidStructure)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }

            // Resetting message to the range's path keeps each field's step from being stacked on
            // top of the previous one.
            message = strIndexRange;
            if(!ParseLowIndex(ref message, ref data))
            {
                return false;
            }

            message = strIndexRange;
            if(!ParseNumberOfElements(ref message, ref data))
            {
                return false;
            }

            return true;
        }
    }
}
