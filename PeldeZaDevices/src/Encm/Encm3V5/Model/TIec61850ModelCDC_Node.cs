/*
 * Generic node of the IEC 61850 model tree: it holds a kind, a data type, an index, a name, a
 * parameter word with a count and list, and the child Nodes through which settings classes form
 * the hierarchy.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    /// <summary>
    /// KnownType lets the serializer accept these subclasses wherever a base-typed node appears, as
    /// inside Nodes.
    /// </summary>
    [DataContract]
    [KnownType(typeof(TIec61850ModelCDC_NodeLN))]
    [KnownType(typeof(TIec61850ModelCDC_NodeDO))]
    [KnownType(typeof(TIec61850ModelCDC_NodeDA))]
    public class TIec61850ModelCDC_Node
    {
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

        /// <summary>
        /// Lists start empty so children can be appended at once. ParametersCount defaults to 1 on
        /// its own and is not taken from ParametersList.
        /// </summary>
        public TIec61850ModelCDC_Node()
        {
            Nodes = new List<TIec61850ModelCDC_Node>();
            ParametersList = new List<uint>();
            ParametersCount = 1;
        }
    }

    /// <summary>
    /// Derives from the mapping node rather than this base, so it also carries Settings and Value.
    /// Its override returns the same DA.
    /// </summary>
    [DataContract]
    public class TIec61850ModelCDC_NodeDA : TIec61850Mapping_Node
    {
        [DataMember]
        public override TIec61850ModelCDC_NodeTypeEnum Type { get { return TIec61850ModelCDC_NodeTypeEnum.DA; } }
    }
}
