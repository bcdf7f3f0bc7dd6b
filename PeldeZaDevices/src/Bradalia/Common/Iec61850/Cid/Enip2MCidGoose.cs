using Bradalia.Common.Iec61850.Enip2M;
using System.Collections.Generic;

namespace Bradalia.Common.Iec61850.Cid
{
    /// <summary>
    /// One GOOSE publication read from a configuration file: where it is published, which dataset
    /// it sends, and its data units.
    /// </summary>
    public class Enip2MCidGoose
    {
        public string IedName { get; set; }
        public string LogicDeviceName { get; set; }
        public string Name { get; set; }

        public string Identifier { get; set; }
        /// <summary>
        /// Built on every read from Identifier and IedName; a null in either just leaves that part
        /// blank.
        /// </summary>
        public string Description => $"{Identifier} (ied {IedName})";
        public string DatasetName { get; set; }
        public string DatasetPath { get; set; }
        /// <summary>
        /// Change for any change in the contents of Server ConfRev
        /// </summary>
        public uint ConfRev { get; set; }
        /// <summary>
        /// 12-char hex (xx-xx-xx-xx-xx-xx) 6 decimal bytes seperate by split char
        /// </summary>
        public string MacAddress { get; set; }
        /// <summary>
        /// <para>Normal, low pass = 0x0000.</para>
        /// <para>Critical, high pass = 0x4000.</para>
        /// </summary>
        public int AppId { get; set; }
        /// <summary>
        /// 4 nibbles hex
        /// </summary>
        public int VlanId { get; set; }
        /// <summary>
        /// Range(0-7)
        /// </summary>
        public int VlanPriority { get; set; }
        /// <summary>
        /// The list is created once in the constructor and has no public setter, so callers fill it
        /// in place and never see null.
        /// </summary>
        public List<Enip2MCidGooseDataUnit> DataUnits { get; private set; }

        public Enip2MCidGoose()
        {
            DataUnits = new List<Enip2MCidGooseDataUnit>();
        }
    }

    /// <summary>
    /// One entry of a GOOSE dataset, placed by Index.
    /// </summary>
    public class Enip2MCidGooseDataUnit
    {
        public int Index { get; set; }
        public string LogicalNodeInstance { get; set; }
        public string Prefix { get; set; }
        public string LogicalDeviceInstance { get; set; }
        public string IedInstance { get; set; }
        public string DataObjectName { get; set; }
        public string DataObjectTypeCdc { get; set; }
        public string DataAttributeType { get; set; }
        /// <summary>
        /// Only code in this assembly can set this, while the other data unit fields are open to
        /// any caller.
        /// </summary>
        public string DataAttributeName { get; internal set; }
    }
}
