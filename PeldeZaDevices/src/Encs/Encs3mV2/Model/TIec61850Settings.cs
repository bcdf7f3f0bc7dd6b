/*
 * Root data contract for the IEC 61850 settings. It gathers the standard, common, MMS and model
 * sections, the dataset, report and client lists, the GOOSE publishers and a raw byte heap. No
 * constructor is shown, so every member is null until assigned.
 */
namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    public class TIec61850Settings
    {
        [DataMember]
        public TIec61850SettingsStandart Standart { get; set; }
        [DataMember]
        public TIec61850SettingsCommon Common { get; set; }
        [DataMember]
        public TIec61850SettingsMms Mms { get; set; }
        [DataMember]
        public TIec61850SettingsModel Model { get; set; }
        /// <summary>
        /// DataSets, Reports and Clients are separate lists; this class keeps no cross-references
        /// between them.
        /// </summary>
        [DataMember]
        public List<TIec61850SettingsDataSet> DataSets { get; set; }
        [DataMember]
        public List<TIec61850SettingsReport> Reports { get; set; }
        [DataMember]
        public TIec61850SettingsGooosePublishers GoosePublishers { get; set; }
        [DataMember]
        public List<TIec61850Settings_Client> Clients { get; set; }
        /// <summary>
        /// Heap is a flat byte list serialized as-is, with no structure imposed by this class.
        /// </summary>
        [DataMember]
        public List<byte> Heap { get; set; }
    }
}
