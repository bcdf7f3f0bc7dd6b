/*
 * Top-level serializable container for IEC 61850 settings. It groups edition and profile flags,
 * naming and mode, MMS addressing, the data model, data sets, reports, GOOSE publishers, client
 * entries and a byte heap. Each group is its own data contract and is serialized as part of the
 * whole graph. The MMS class is also reused inside every client entry.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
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
        [DataMember]
        public List<TIec61850SettingsDataSet> DataSets { get; set; }
        [DataMember]
        public List<TIec61850SettingsReport> Reports { get; set; }
        [DataMember]
        public TIec61850SettingsGooosePublishers GoosePublishers { get; set; }
        [DataMember]
        public List<TIec61850Settings_Client> Clients { get; set; }
        /// <summary>
        /// Settings-level byte storage, separate from the ModelHeap inside Model.
        /// </summary>
        [DataMember]
        public List<byte> Heap { get; set; }
    }

    [DataContract]
    public class TIec61850SettingsCommon
    {
        [DataMember]
        public string IedName { get; set; }
        [DataMember]
        public string ApName { get; set; }
        [DataMember]
        public byte Mode { get; set; }
    }

    [DataContract]
    public class TIec61850SettingsMms
    {
        /// <summary>
        /// P_Selector is 32-bit and ranges from 0 to 4294967295, while S_Selector and T_Selector
        /// are 16-bit and range from 0 to 65535.
        /// </summary>
        [DataMember]
        public uint P_Selector { get; set; }
        [DataMember]
        public ushort S_Selector { get; set; }
        [DataMember]
        public ushort T_Selector { get; set; }
        [DataMember]
        public string AP_Title { get; set; }
        [DataMember]
        public ushort AE_Qualifer { get; set; }
    }

    [DataContract]
    public class TIec61850SettingsStandart
    {
        [DataMember]
        public Iec61850EditionEnum Edition { get; set; }
        /// <summary>
        /// Stored as a byte rather than a bool, so values other than 0 and 1 can be stored and read
        /// back unchanged.
        /// </summary>
        [DataMember]
        public byte IsCorporateProfile { get; set; }
    }
}
