/*
 * Describes an IEC 61850 model as a serializable tree. TIec61850ModelCDC_Node holds a type, a data
 * type, an index, a name, parameter fields and a Nodes list of children, so a tree is built by
 * adding nodes to a parent's Nodes. TIec61850Mapping_Node and TIec61850ModelCDC_NodeDA report DA
 * as their Type whatever is assigned to it. They add a Settings part with two bytes and a Value
 * part with two ushort indices and a byte list. TIec61850Mapping_NodeCswi adds two node-name
 * strings to a mapping node.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model {
    [DataContract]
    public class TIec61850Mapping_Node : TIec61850ModelCDC_Node {
        [DataMember]
        public override TIec61850ModelCDC_NodeTypeEnum Type { get { return TIec61850ModelCDC_NodeTypeEnum.DA; } }
        
        [DataMember]
        public TIec61850Mapping_NodeBase Settings { get; set; }
        [DataMember]
        public TIec61850Mapping_NodeValue Value { get; set; }

        /// <summary>
        /// Settings and Value are never null after construction, so callers can fill in their
        /// fields directly. The base constructor has already created the empty Nodes and
        /// ParametersList.
        /// </summary>
        public TIec61850Mapping_Node() {
            Settings = new TIec61850Mapping_NodeBase();
            Value = new TIec61850Mapping_NodeValue();
        }
    }

    [DataContract]
    public class TIec61850Mapping_NodeBase {
        [DataMember]
        public byte Source { get; set; }
        [DataMember]
        public byte Type { get; set; }
    }
        
    [DataContract]
    public class TIec61850Mapping_NodeCswi : TIec61850Mapping_Node {
        [DataMember]
        public string InterlockingNodeName { get; set; }
        [DataMember]
        public string SwitchingNodeName { get; set; }
    }

    [DataContract]
    public class TIec61850Mapping_NodeValue {
        [DataMember]
        public ushort Index { get; set; }
        [DataMember]
        public ushort Index2 { get; set; }
        [DataMember]
        public List<byte> Value { get; set; }
    }

    /// <summary>
    /// Nodes is typed as this base class. KnownType names the derived classes that may sit in it,
    /// so the data contract serializer can write and read them.
    /// </summary>
    [DataContract]
    [KnownType(typeof(TIec61850ModelCDC_NodeLN))]
    [KnownType(typeof(TIec61850ModelCDC_NodeDO))]
    [KnownType(typeof(TIec61850ModelCDC_NodeDA))]
    public class TIec61850ModelCDC_Node {
        [DataMember]
        public virtual TIec61850ModelCDC_NodeTypeEnum Type { get; set; }
        [DataMember]
        public virtual TIec61850ModelCDC_DataTypeEnum DataType { get; set; }        
        [DataMember]
        public int Index { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public uint Parameters { get; set; }
        [DataMember]
        public int ParametersCount { get; set; }
        [DataMember]
        public List<uint> ParametersList { get; set; }
        [DataMember]
        public List<TIec61850ModelCDC_Node> Nodes { get; set; }
        
        public TIec61850ModelCDC_Node() {
            Nodes = new List<TIec61850ModelCDC_Node>();
            ParametersList = new List<uint>();
            // ParametersCount starts at 1 even though ParametersList starts empty; nothing here
            // keeps the two in step.
            ParametersCount = 1;
        }
    }

    [DataContract]
    public class TIec61850ModelCDC_NodeDA : TIec61850Mapping_Node {
                
        [DataMember]
        public override TIec61850ModelCDC_NodeTypeEnum Type { get { return TIec61850ModelCDC_NodeTypeEnum.DA; } }
    }
}
