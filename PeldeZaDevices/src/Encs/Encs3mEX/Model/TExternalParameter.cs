/*
 * Describes one external input by byte indices of its structure, value, quality and time entries
 * in a dataset, plus an Id and string paths to the same items.
 */
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [DataContract]
    public class TExternalParameter
    {
        /// <summary>
        /// These four indices are public fields, not properties; DataMember serializes them all the
        /// same. As bytes, each is limited to 0–255.
        /// </summary>
        [DataMember]
        public byte Structure_DataSetParameterIndex;
        [DataMember]
        public byte StVal_DataSetParameterIndex;
        [DataMember]
        public byte q_DataSetParameterIndex;
        [DataMember]
        public byte t_DataSetParameterIndex;

        /// <summary>
        /// A byte Id starting at 0 can tell apart at most 256 entries.
        /// </summary>
        [DataMember]
        public byte Id { get; set; } = 0;                               // Id из таблицы GOOSE Input
        [DataMember]
        public string ObjectPath { get; set; }                          // Путь доступа
        [DataMember]
        public string ValuePath { get; set; }                           // Путь к значению
        [DataMember]
        public string QualityPath { get; set; }                         // Путь к качеству
        [DataMember]
        public string TimePath { get; set; }                            // Путь к времени изменения
    }
}
