/*
 * Two byte lists serialized as TI and mask. Nothing here ties their lengths together, and both
 * stay null until assigned.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.Serialization;
using System;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    [DataContract]
    public class Tchanel_TI
    {
        [DataMember(Name = "TI")]
        public List<Byte> TelemetryInfo { get; set; }

        [DataMember(Name = "mask")]
        public List<Byte> Mask { get; set; }
    }
}
