/*
 * One data set definition: an enable switch, three byte indexes serialized as Ld, Ln and Ln_i, a
 * name, and the list of its parameter entries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [DataContract]
    public class TIec61850SettingsDataSet
    {
        [DataMember]
        public bool Enable { get; set; }
        
        /// <summary>
        /// Ld, Ln and Ln_i are single bytes, so each index ranges from 0 to 255.
        /// </summary>
        [DataMember(Name = "Ld")]
        public byte LogicalDevice { get; set; }
        
        [DataMember(Name = "Ln")]
        public byte LogicalNode { get; set; }
        
        [DataMember(Name = "Ln_i")]
        public byte LogicalNodeInstance { get; set; }
        
        [DataMember]
        public string Name { get; set; }
        
        [DataMember]
        public List<TIec61850SettingsDataSetParameter> Parameters { get; set; }
    }
}
