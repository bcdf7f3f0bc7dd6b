// Stand-in for the maker's Es.Devices.Common.Protocols.Iec61850.Import.FcdaGroup: the members of a
// data set that belong to one data object (same logical device, logical node and data object
// name), with the values they carry sorted by basic type and the data set indices of the object,
// its value, quality and time stamp.

using System.Collections.Generic;
using System.Linq;

namespace Es.Devices.Common.Protocols.Iec61850.Import
{
    public class FcdaGroup
    {
        internal readonly List<Fcda> items = new List<Fcda>();

        internal readonly List<BasicValue> values = new List<BasicValue>();

        public string LogicalDeviceInstance { get; set; }

        public string Prefix { get; set; }

        public string LogicalNodeClass { get; set; }

        public string LogicalNodeInstance { get; set; }

        /// <summary>The doName of the members (with its sub data objects, dot separated).</summary>
        public string DataObjectName { get; set; }

        /// <summary>The common data class of the data object, for example "SPS".</summary>
        public string Cdc { get; set; }

        /// <summary>
        /// The data set index of a member that names the whole data object when its class is one
        /// that the options take as an object (SPS, SPC, DPS, DPC); otherwise -1.
        /// </summary>
        public int ObjectIndex { get; set; } = -1;

        /// <summary>The data set members of the data object, in data set order.</summary>
        public Fcda[] Items { get { return items.ToArray(); } }

        public BasicValue[] BooleanValues { get { return Values("BOOLEAN"); } }

        public BasicValue[] DbposValues { get { return Values("Dbpos"); } }

        public BasicValue[] EnumValues { get { return Values("Enum"); } }

        public BasicValue[] Int8Values { get { return Values("INT8"); } }

        public BasicValue[] Int16Values { get { return Values("INT16"); } }

        public BasicValue[] Int32Values { get { return Values("INT32"); } }

        public BasicValue[] Int64Values { get { return Values("INT64"); } }

        public BasicValue[] Float32Values { get { return Values("FLOAT32"); } }

        public BasicValue[] QualityValues { get { return Values("Quality"); } }

        public BasicValue[] TimestampValues { get { return Values("Timestamp"); } }

        /// <summary>The BOOLEAN and Dbpos values.</summary>
        public BasicValue[] DigitalValues { get { return Values("BOOLEAN", "Dbpos"); } }

        /// <summary>The FLOAT32, integer and Enum values.</summary>
        public BasicValue[] AnalogValues { get { return Values("FLOAT32", "INT8", "INT16", "INT32", "INT64", "Enum"); } }

        /// <summary>The data set index of a member that is itself a BOOLEAN value, or -1.</summary>
        public int BooleanIndex { get { return MemberIndex(BooleanValues); } }

        /// <summary>The data set index of a member that is itself a quality, or -1.</summary>
        public int QualityIndex { get { return MemberIndex(QualityValues); } }

        /// <summary>The data set index of a member that is itself a time stamp, or -1.</summary>
        public int TimestampIndex { get { return MemberIndex(TimestampValues); } }

        private BasicValue[] Values(params string[] types)
        {
            return values.Where(x => types.Contains(x.Type)).ToArray();
        }

        private static int MemberIndex(BasicValue[] typed)
        {
            BasicValue member = typed.FirstOrDefault(x => x.PathIndices.Length == 1);
            return member != null ? member.PathIndices[0] : -1;
        }
    }
}
