// Stand-in for the maker's Es.Devices.Common.Protocols.Iec61850.Import.Goose: a GOOSE control block
// (GSEControl) read from an SCL file, with its address (GSE of the Communication section) and the
// data objects of its data set.

namespace Es.Devices.Common.Protocols.Iec61850.Import
{
    public class Goose
    {
        public string IedName { get; set; }

        /// <summary>The inst of the logical device that holds the control block.</summary>
        public string LogicDeviceName { get; set; }

        /// <summary>The control block name.</summary>
        public string Name { get; set; }

        /// <summary>The GOOSE identifier (appID of the GSEControl).</summary>
        public string Identifier { get; set; }

        /// <summary>The data set within the logical device, as "LLN0$DataSetName".</summary>
        public string DatasetPath { get; set; }

        public uint ConfRev { get; set; }

        /// <summary>The destination MAC address as written in the file, for example "01-0C-CD-01-00-01".</summary>
        public string MacAddress { get; set; }

        public int AppId { get; set; }

        public int VlanId { get; set; }

        public int VlanPriority { get; set; }

        public FcdaGroup[] FcdaGroups { get; set; }
    }
}
