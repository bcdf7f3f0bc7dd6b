// Stand-in for the maker's data set member of an FcdaGroup (the item type of
// Es.Devices.Common.Protocols.Iec61850.Import.FcdaGroup.Items): one FCDA with its index in the data
// set and the basic type it names.

namespace Es.Devices.Common.Protocols.Iec61850.Import
{
    public class Fcda
    {
        /// <summary>The index of the member in the data set.</summary>
        public int Index { get; set; }

        /// <summary>
        /// The bType of the attribute the member names ("Struct" for a structured one), or null when
        /// it names a whole data object.
        /// </summary>
        public string DataAttributeType { get; set; }
    }
}
