using System.Collections.Generic;
using PeldeZa.Devices.Encm.Encm3V5.Model;

namespace PeldeZa.Devices.Encm.Encm3V5
{
    public class Encm3V5v11DefaultSetting : Encm3V5v10DefaultSetting
    {
        protected override Encm3V5Version Version => Encm3V5Version.V11;
    }
}
