/*
 * Serializable pair of byte lists, TI and mask, both null until assigned; nothing ties their
 * lengths together.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PeldeZa.Devices.Encm.Encm3V5.Model;

[DataContract]
public class Tchanel_TI
{
    [DataMember]
    public List<byte> TI { get; set; }
    [DataMember]
    public List<byte> mask { get; set; }
}
