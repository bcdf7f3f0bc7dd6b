/*
 * Defines the data-attribute node used for mapping. TIec61850Mapping_Node extends the generic tree
 * node with a Settings block of two byte codes and a Value block of two indexes plus a byte list.
 * The CSWI variant adds two node-name strings. Under these data contracts the serializer writes
 * only members marked DataMember.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    [DataContract]
    public class TIec61850Mapping_Node : TIec61850ModelCDC_Node
    {
        /// <summary>
        /// Only the getter is overridden, so assignments still reach the base setter, but reads
        /// always yield DA whatever was stored.
        /// </summary>
        [DataMember]
        public override TIec61850ModelCDC_NodeTypeEnum Type { get { return TIec61850ModelCDC_NodeTypeEnum.DA; } }

        [DataMember]
        public TIec61850Mapping_NodeBase Settings { get; set; }

        [DataMember]
        public TIec61850Mapping_NodeValue Value { get; set; }

        /// <summary>
        /// Settings and Value are non-null after normal construction. DataContractSerializer does
        /// not run constructors, so deserialized objects hold only what the stream supplied.
        /// </summary>
        public TIec61850Mapping_Node()
        {
            Settings = new TIec61850Mapping_NodeBase();
            Value = new TIec61850Mapping_NodeValue();
        }
    }

    /// <summary>
    /// Базовые настройки CDC-узлов.
    /// </summary>
    [DataContract]
    public class TIec61850Mapping_NodeBase
    {
        /// <summary>
        /// Источник.
        /// </summary>
        [DataMember]
        public byte Source { get; set; }

        /// <summary>
        /// Тип.
        /// </summary>
        [DataMember]
        public byte Type { get; set; }
    }

    /// <summary>
    /// CSWI
    /// </summary>
    [DataContract]
    public class TIec61850Mapping_NodeCswi : TIec61850Mapping_Node
    {
        [DataMember]
        public string InterlockingNodeName { get; set; }

        [DataMember]
        public string SwitchingNodeName { get; set; }
    }

    /// <summary>
    /// Значение.
    /// </summary>    
    [DataContract]
    public class TIec61850Mapping_NodeValue
    {
        /// <summary>
        /// Индекс.
        /// </summary>
        [DataMember]
        public ushort Index { get; set; }

        /// <summary>
        /// Дополнительный Индекс.
        /// </summary>
        [DataMember]
        public ushort Index2 { get; set; }

        /// <summary>
        /// Значение.
        /// </summary>
        [DataMember]
        public List<byte> Value { get; set; }
    }
}
