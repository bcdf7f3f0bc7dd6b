using System.Collections.Generic;
using System.Runtime.Serialization;
using PeldeZa.DataSources.DataWrapper;
using PeldeZa.Enums;
using PeldeZa.Infrastructure;
using PeldeZa.ValueTypes;
using PeldeZa.Devices.Encs.Encs3mEX.Protocols.IEC61850.Model;
using PeldeZa.Devices.Encs.Encs3mEX.StructArrayPacking;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// Holds the server data model as raw bytes together with the per-logical-device settings.
    /// </summary>
    [DataContract]
    public class TIec61850SettingsModel
    {
        [DataMember]
        public List<byte> ModelHeap { get; set; }

        [DataMember]
        public List<TIec61850Model_LogicalDevice> Ld_Settings { get; set; }
    }
}
