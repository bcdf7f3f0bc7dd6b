// Stand-in for the maker's Es.Devices.Common.Protocols.Iec61850.Import.BasicValue: one value of a
// basic type inside a data set, with its path and its indices in the data set.

namespace Es.Devices.Common.Protocols.Iec61850.Import
{
    public class BasicValue
    {
        /// <summary>"LDInst/LNName.DOName.DAName[.member...]", for example "LD0/GGIO1.Ind1.stVal".</summary>
        public string Path { get; set; }

        /// <summary>
        /// The index of the data set member first, then the index of each nested member: a data set
        /// member "Ind1" (ST) at index 3 gives stVal [3, 0], q [3, 1] and t [3, 2]; a member
        /// "Ind1.stVal" at index 3 gives [3].
        /// </summary>
        public int[] PathIndices { get; set; }

        /// <summary>The SCL basic type (bType), for example "BOOLEAN", "Dbpos", "INT32", "FLOAT32".</summary>
        public string Type { get; set; }
    }
}
