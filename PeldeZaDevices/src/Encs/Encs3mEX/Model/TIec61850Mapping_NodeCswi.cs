/*
 * Mapping node that adds two serialized string names, InterlockingNodeName and SwitchingNodeName,
 * to the members of TIec61850Mapping_Node.
 */
using System.Xml.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [System.Runtime.Serialization.DataContract]
    public class TIec61850Mapping_NodeCswi : TIec61850Mapping_Node
    {
        [System.Runtime.Serialization.DataMember]
        public string InterlockingNodeName { set; get; }

        [System.Runtime.Serialization.DataMember]
        public string SwitchingNodeName { set; get; }

        /// <summary>
        /// Both names stay null until a caller assigns them.
        /// </summary>
        public TIec61850Mapping_NodeCswi() : base() { }
    }
}
