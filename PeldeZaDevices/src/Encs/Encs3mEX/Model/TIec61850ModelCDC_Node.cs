/*
 * Base node of the IEC 61850 model tree. Each node carries a kind, a data type, an index, a name
 * and parameter values, and holds its children in Nodes, which subclass constructors fill to build
 * the hierarchy. The KnownType attributes let the data contract serializer accept the three listed
 * node types wherever a TIec61850ModelCDC_Node is declared, as in the Nodes list.
 */
using System;
using System.Collections.Generic;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [System.Runtime.Serialization.DataContract]
    [System.Runtime.Serialization.KnownType(typeof(TIec61850ModelCDC_NodeLN))]
    [System.Runtime.Serialization.KnownType(typeof(TIec61850ModelCDC_NodeDO))]
    [System.Runtime.Serialization.KnownType(typeof(TIec61850ModelCDC_NodeDA))]
    public class TIec61850ModelCDC_Node
    {
        /// <summary>
        /// Virtual so a subclass can fix the kind it reports, as the DO node does.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public virtual TIec61850ModelCDC_NodeTypeEnum Type { set; get; }

        [System.Runtime.Serialization.DataMember]
        public virtual TIec61850ModelCDC_DataTypeEnum DataType { set; get; }

        [System.Runtime.Serialization.DataMember]
        public int Index { set; get; }

        [System.Runtime.Serialization.DataMember]
        public string Name { set; get; }

        [System.Runtime.Serialization.DataMember]
        public uint Parameters { set; get; }

        [System.Runtime.Serialization.DataMember]
        public int ParametersCount { set; get; }

        [System.Runtime.Serialization.DataMember]
        public List<uint> ParametersList { set; get; }

        [System.Runtime.Serialization.DataMember]
        public List<TIec61850ModelCDC_Node> Nodes { set; get; }

        /// <summary>
        /// Both lists start empty rather than null, so subclass constructors can call Nodes.Add at
        /// once, and ParametersCount starts at 1 rather than 0.
        /// </summary>
        public TIec61850ModelCDC_Node()
        {
            Nodes = new List<TIec61850ModelCDC_Node>();
            ParametersList = new List<uint>();
            ParametersCount = 1;
        }
    }
}
