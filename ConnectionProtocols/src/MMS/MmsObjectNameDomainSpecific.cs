/*
 * Holds the domain and item identifiers of a domain-specific object name. They are encoded as two
 * consecutive universal-26 elements, domain first.
 */
using System.Collections.Generic;

namespace Connection.Protocols.MMS
{
    public class MmsObjectNameDomainSpecific
    {
        public MmsIdentifier domainID
        { get; set; }

        public MmsIdentifier itemID
        { get; set; }

        public MmsObjectNameDomainSpecific() { }

        public MmsObjectNameDomainSpecific(MmsIdentifier _domainID, MmsIdentifier _itemID)
        {
            domainID = _domainID;
            itemID = _itemID;
        }

        public List<byte> GetBytes()
        {
            List<byte> bytes = new List<byte>();
            bytes.AddRange(domainID?.UniversalGetBytes());
            bytes.AddRange(itemID?.UniversalGetBytes());
            return bytes;
        }

        public bool Parse(ref string message, ref List<byte> data)
        {
            message = string.Format("{0}->DomainSpecific", message);
            string previousMessage = message;

            // Reads the domain and then the item from the same list, with each call consuming its
            // own element. Existing identifier objects are reused rather than replaced. message is
            // reset between the two reads, so a failure names only the failing identifier.
            if (domainID == null) domainID = new MmsIdentifier();
            if (!domainID.UniversalParse(ref message, ref data)) return false;
            message = previousMessage;
            if (itemID == null) itemID = new MmsIdentifier();
            if (!itemID.UniversalParse(ref message, ref data)) return false;

            return true;
        }
    }
}
