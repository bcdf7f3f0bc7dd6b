/*
 * Encodes and decodes one alternate-access selection, which is a choice between a
 * select-alternate-access value and a select-access value, with Type recording which branch is
 * filled. GetBytes dispatches on Type. It wraps the select-alternate-access branch here in a
 * context-specific constructed element, while the select-access branch emits the element its own
 * class already tags. Parse reads the first BER element of the caller's list and takes Type from
 * its tag number. It then hands the branch parser either the element's content or a copy of the
 * whole element. On success it removes exactly that element from the caller's list; on failure the
 * list is left as given and message carries the path and the reason.
 */
using Connection.Properties;
using Connection.Protocols.ASN_1;
using System.Collections.Generic;
using System.Linq;

namespace Connection.Protocols.MMS
{
    /// <summary>
    /// Класс MmsAlternateAccessSelection
    /// </summary>
    public class MmsAlternateAccessSelection
    {
        /// <summary>
        /// Тип
        /// </summary>
        public virtual MmsAlternateAccessSelectionType Type { get; set; }

        /// <summary>
        /// SelectAlternateAccess
        /// </summary>
        public MmsAlternateAccessSelectionSelectAlternateAccess selectAlternateAccess { get; set; }

        /// <summary>
        /// SelectAccess
        /// </summary>
        public MmsAlternateAccessSelectionSelectAccess selectAccess { get; set; }

        /// <summary>
        /// Конструктор
        /// </summary>
        public MmsAlternateAccessSelection() { }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="_selectAlternateAccess">selectAlternateAccess</param>
        public MmsAlternateAccessSelection(MmsAlternateAccessSelectionSelectAlternateAccess _selectAlternateAccess)
        {
            // Type is set together with the matching field so that GetBytes picks the branch that
            // actually holds a value; the other field stays null.
            Type = MmsAlternateAccessSelectionType.selectAlternateAccess;
            selectAlternateAccess = _selectAlternateAccess;
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="_selectAccess">selectAccess</param>
        public MmsAlternateAccessSelection(MmsAlternateAccessSelectionSelectAccess _selectAccess)
        {
            Type = MmsAlternateAccessSelectionType.selectAccess;
            selectAccess = _selectAccess;
        }

        /// <summary>
        /// GetBytes SelectAlternateAccess
        /// </summary>
        /// <returns></returns>
        public List<byte> GetBytesSelectAlternateAccess()
        {
            // The numeric value of Type doubles as the context tag number, which is what lets
            // Parse cast TagNumber back to the enum; the content is the nested object's own
            // encoding.
            BER SelectAlternateAccess = new BER(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, (int)Type, selectAlternateAccess.GetBytes());

            return SelectAlternateAccess.GetBytes();
        }

        /// <summary>
        /// GetBytes SelectAccess
        /// </summary>
        /// <returns></returns>
        public List<byte> GetBytesSelectAccess()
        {
            // No wrapper is added here: the select-access object already encodes itself as a
            // context-tagged element carrying the tag of its own choice.
            return selectAccess.GetBytes();
        }

        /// <summary>
        /// GetBytes SelectAlternateAccess
        /// </summary>
        /// <returns></returns>
        public List<byte> GetBytes()
        {
            switch (Type)
            {
                case MmsAlternateAccessSelectionType.selectAlternateAccess:
                    return GetBytesSelectAlternateAccess();
                case MmsAlternateAccessSelectionType.selectAccess:
                    return GetBytesSelectAccess();
                default:
                    // Any other Type value encodes to an empty list rather than throwing.
                    return new List<byte>();
            }
        }

        /// <summary>
        /// Parse SelectAlternateAccess
        /// </summary>
        /// <param name="message"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool ParseSelectAlternateAccess(ref string message, ref List<byte> data)
        {
            // Extends the breadcrumb path that ends up in message, so a failure deep in the
            // nesting reports where it happened.
            message = string.Format("{0}->MmsAddress", message);

            BER selectAlternateAccess = new BER(data);
            if (selectAlternateAccess.InvalidStructure)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }

            // Only class and form are compared; the tag number was already used by Parse to choose
            // this branch.
            string strValid = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific, Asn1BerType.Constructed, selectAlternateAccess.Identifier.Class,
                               selectAlternateAccess.Identifier.Type);

            if (strValid == string.Empty)
            {
                // The nested parser is given this same list by reference, header included, and
                // advances it as it reads; the skip below then applies to the list as the nested
                // parser left it.
                this.selectAlternateAccess = new MmsAlternateAccessSelectionSelectAlternateAccess();

                if(!this.selectAlternateAccess.Parse(ref message, ref data))
                {
                    return false;
                }
            }
            else
            {
                message = string.Format("{0}: {1}", message, strValid);
                return false;
            }

            data = data.Skip(selectAlternateAccess.Length).ToList();
            return true;
        }

        /// <summary>
        /// Parse SelectAccess
        /// </summary>
        /// <param name="message"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool ParseSelectAccess(ref string message, ref List<byte> data)
        {
            // The select-access parser reads the element's own tag to pick its choice and checks
            // class and form itself, so nothing beyond that is validated here.
            message = string.Format("{0}->AlternateAccess", message);

            selectAccess = new MmsAlternateAccessSelectionSelectAccess();

            if (!selectAccess.Parse(ref message, ref data))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Parse SelectAlternateAccess
        /// </summary>
        /// <param name="message"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool Parse(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->MmsAddress", message);

            // Only the first element of data is decoded; anything after it is left for the caller.
            BER oItem = new BER(data);
            if (oItem.InvalidStructure)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }

            // Select-alternate-access is constructed; a select-access element has the form of its
            // own choice, which the select-access parser checks.
            string strValidSelectAlternateAccess = BER.CompareIdentifier(Asn1BerClassOfTag.ContextSpecific,
                               (MmsAlternateAccessSelectionType)oItem.Identifier.TagNumber == MmsAlternateAccessSelectionType.selectAlternateAccess ? Asn1BerType.Constructed : oItem.Identifier.Type,
                               oItem.Identifier.Class, oItem.Identifier.Type);

            if (strValidSelectAlternateAccess == string.Empty)
            {
                // The tag number is cast straight to the enum; the select-access branch below sets
                // its own Type, whatever the tag of its choice.
                Type = (MmsAlternateAccessSelectionType)oItem.Identifier.TagNumber;
                // The select-alternate-access parser gets only the content of this outer element;
                // each branch consumes a copy rather than the caller's list.
                List<byte> tempData = oItem.Data;

                switch (Type)
                {
                    case MmsAlternateAccessSelectionType.selectAlternateAccess:
                        if (!ParseSelectAlternateAccess(ref message, ref tempData))
                        {
                            return false;
                        }

                        break;

                    default:
                        Type = MmsAlternateAccessSelectionType.selectAccess;
                        // The select-access parser needs the whole element, header included,
                        // because it reads the tag itself; a copy is used so that only the skip
                        // below advances the caller's list.
                        tempData = new List<byte>(data);
                        if (!ParseSelectAccess(ref message, ref tempData))
                        {
                            return false;
                        }

                        break;
                }      
            }
            else
            {
                message = string.Format("{0}: {1}", message, strValidSelectAlternateAccess);
                return false;
            }

            // Reached only after the chosen branch succeeded, so a failed parse never consumes
            // bytes; for example, skipping an element of Length 6 from a 9-byte list leaves 3
            // bytes for the caller.
            data = data.Skip(oItem.Length).ToList();
            return true;
        }
    }
}
