// Stand-in for the maker's Es.Devices.Common.Protocols.Iec61850.Import.Ied: one IED read from an SCL
// file by SclImporter, with its network address and the GOOSE control blocks, report control blocks
// and controls that the options asked for (empty arrays for the others).

namespace Es.Devices.Common.Protocols.Iec61850.Import
{
    public class Ied
    {
        public string Name { get; set; }

        /// <summary>The address of the IED's first connected access point.</summary>
        public IedAddress Address { get; set; }

        public Goose[] Goose { get; set; }

        public Report[] Reports { get; set; }

        public Control[] Controls { get; set; }
    }
}
