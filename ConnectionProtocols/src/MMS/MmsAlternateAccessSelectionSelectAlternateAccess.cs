/*
 * Holds one select-alternate-access value: an access selection followed by a further alternate
 * access, written back to back without a wrapper of its own. GetBytes concatenates the two parts'
 * encodings in that order, and the enclosing alternate-access selection adds the constructed
 * element around them. Parse reads the two parts from the same list by reference, the access
 * selection first, so the alternate-access parser starts at the bytes the first part did not
 * consume.
 */
using System.Collections.Generic;
using Connection.Properties;
using Connection.Protocols.ASN_1;

namespace Connection.Protocols.MMS
{
    /// <summary>
    /// Класс MmsAlternateAccessSelectionSelectAlternateAccess
    /// </summary>
    public class MmsAlternateAccessSelectionSelectAlternateAccess
    {
        /// <summary>
        /// accessSelection
        /// </summary>
        public MmsAlternateAccessSelectionSelectAlternateAccessAccessSelection accessSelection { get; set; }

        /// <summary>
        /// alternateAccess
        /// </summary>
        public MmsAlternateAccess alternateAccess { get; set; }

        /// <summary>
        /// Конструктор
        /// </summary>
        public MmsAlternateAccessSelectionSelectAlternateAccess() { }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="_accessSelection">accessSelection</param>
        /// <param name="_alternateAccess">alternateAccess</param>
        public MmsAlternateAccessSelectionSelectAlternateAccess(MmsAlternateAccessSelectionSelectAlternateAccessAccessSelection _accessSelection, MmsAlternateAccess _alternateAccess)
        {
            accessSelection = _accessSelection;
            alternateAccess = _alternateAccess;
        }

        /// <summary>
        /// GetBytes AccessSelection
        /// </summary>
        /// <returns></returns>
        private List<byte> GetBytesAccessSelection()
        {
            // The access selection already encodes itself as a context-tagged element, so no
            // header is added here.
            return accessSelection.GetBytes();
        }

        /// <summary>
        /// GetBytes AlternateAccess
        /// </summary>
        /// <returns></returns>
        private List<byte> GetBytesAlternateAccess()
        {
            return alternateAccess.GetBytes();
        }

        /// <summary>
        /// GetBytes SelectAlternateAccess
        /// </summary>
        /// <returns></returns>
        public List<byte> GetBytes()
        {
            List<byte> SelectAccess = new List<byte>();
            SelectAccess.AddRange(GetBytesAccessSelection());
            SelectAccess.AddRange(GetBytesAlternateAccess());
            return SelectAccess;
        }

        /// <summary>
        /// Parse AccessSelection
        /// </summary>
        /// <param name="message"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool ParseAccessSelection(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->AccessSelection", message);

            accessSelection = new MmsAlternateAccessSelectionSelectAlternateAccessAccessSelection();

            if (!accessSelection.Parse(ref message, ref data))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Parse AlternateAccess
        /// </summary>
        /// <param name="message"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool ParseAlternateAccess(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->AlternateAccess", message);

            alternateAccess = new MmsAlternateAccess();

            if (!alternateAccess.Parse(ref message, ref data))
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
            string strTemp = string.Format("{0}->SelectAlternateAccess", message);
            message = strTemp;

            // The element is decoded only as an early structure check; the parts are parsed from
            // data itself, not from this element's content.
            BER SelectAlternateAccess = new BER(data);
            if (SelectAlternateAccess.InvalidStructure)
            {
                message = string.Format("{0}: {1}", message, Localization.Asn1ParseError);
                return false;
            }

            // Each part's parser appends to message, so message is reset to this level's path
            // before every call and a failure names only the failing part.
            message = strTemp;
            // On success the access-selection parser removes exactly its element from data, which
            // positions the list at the alternate access.
            if(!ParseAccessSelection(ref message, ref data))
            {
                return false;
            }

            message = strTemp;
            // Data is passed on by reference, so how far the caller's list is advanced after this
            // call depends on MmsAlternateAccess.Parse.
            if (!ParseAlternateAccess(ref message, ref data))
            {
                return false;
            }

            return true;
        }
    }
}
