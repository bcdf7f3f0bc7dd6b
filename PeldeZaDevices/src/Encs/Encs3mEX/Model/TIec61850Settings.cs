/*
 * Root of the IEC 61850 settings tree. It groups the Standart, common, MMS, model and
 * GOOSE-publisher sections with lists of data sets, reports and clients, plus a raw byte heap.
 * Each part is its own data-contract type serialized under its property name.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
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
        /// Heap is kept as a plain byte list; this class does not interpret its contents.
        /// </summary>
        [DataMember]
        public List<byte> Heap { get; set; }
    }
}
