using System.Collections.Generic;
using PeldeZa.Devices.Encm.Encm3V5.Model;

namespace PeldeZa.Devices.Encm.Encm3V5
{
    public class Encm3V5v10DefaultSetting : Encm3V5v09DefaultSetting
    {
        protected override Encm3V5Version Version => Encm3V5Version.V10;
    }
}
