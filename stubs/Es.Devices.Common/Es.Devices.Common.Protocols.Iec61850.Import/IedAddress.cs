// Stand-in for the maker's address of an IED in Es.Devices.Common.Protocols.Iec61850.Import (the
// type of Ied.Address): the IP address and the OSI selectors of its connected access point, read
// from the P elements of the SCL Communication section.

namespace Es.Devices.Common.Protocols.Iec61850.Import
{
    public class IedAddress
    {
        /// <summary>P of type IP.</summary>
        public string IPAddress { get; set; }

        /// <summary>P of type OSI-AP-Title, as written (for example "1,3,9999,33").</summary>
        public string APTitle { get; set; }

        /// <summary>P of type OSI-AE-Qualifier.</summary>
        public ushort AEQualifier { get; set; }

        /// <summary>P of type OSI-PSEL.</summary>
        public uint PSelector { get; set; }

        /// <summary>P of type OSI-SSEL.</summary>
        public ushort SSelector { get; set; }

        /// <summary>P of type OSI-TSEL.</summary>
        public ushort TSelector { get; set; }
    }
}
