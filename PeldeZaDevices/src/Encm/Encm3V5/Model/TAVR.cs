/*
 * Groups a mask list with five TTC_avr members and five TTU_avr members into one serializable
 * setting. No constructor initializes anything, so mask and every TTC_avr or TTU_avr member is
 * null on a new instance. Each one must be assigned before its own properties are read or written.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model;

[DataContract]
public class TAVR
{   
    [DataMember]
    public List<byte> mask { get; set; }
    [DataMember]
    public TTC_avr TC_svn { get; set; }
    [DataMember]
    public TTC_avr TC_shvn_a { get; set; }
    [DataMember]
    public TTC_avr TC_shvn_b { get; set; }
    [DataMember]
    public TTC_avr TC_avr_not_ready { get; set; }
    [DataMember]
    public TTC_avr TC_oc { get; set; }
    [DataMember]
    public TTU_avr TU_svn_otkl { get; set; }
    [DataMember]
    public TTU_avr TU_shvn_a_vkl { get; set; }
    [DataMember]
    public TTU_avr TU_shvn_b_vkl { get; set; }
    [DataMember]
    public TTU_avr TU_oc_vkl { get; set; }
    [DataMember]
    public TTU_avr TU_oc_otkl { get; set; }
}
