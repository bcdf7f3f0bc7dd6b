/*
 * Data contract describing one external parameter: an id byte, four path strings and four
 * dataset-index bytes.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    using System.Runtime.Serialization;

    [DataContract]
    public class TExternalParameter
    {
        [DataMember]
        public byte Id { get; set; }
        [DataMember]
        public string ObjectPath { get; set; }
        [DataMember]
        public string ValuePath { get; set; }
        [DataMember]
        public string QualityPath { get; set; }
        [DataMember]
        public string TimePath { get; set; }

        /// <summary>
        /// The four index bytes are public fields rather than properties, but DataMember on a field
        /// still includes it in serialization.
        /// </summary>
        [DataMember]
        public byte Structure_DataSetParameterIndex;
        [DataMember]
        public byte StVal_DataSetParameterIndex;
        [DataMember]
        public byte q_DataSetParameterIndex;
        [DataMember]
        public byte t_DataSetParameterIndex;
    }
}
