using System.Collections.Generic;
using PeldeZa.Devices.Encm.Encm3V5.Model;

namespace PeldeZa.Devices.Encm.Encm3V5
{
    public class Encm3V5v05DefaultSetting : Encm3V5v04DefaultSetting
    {
        protected override Encm3V5Version Version => Encm3V5Version.V05;
    }
}
