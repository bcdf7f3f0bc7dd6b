using System.Collections.Generic;
using PeldeZa.Devices.Encm.Encm3V5.Model;

namespace PeldeZa.Devices.Encm.Encm3V5
{
    public class Encm3V5v18DefaultSetting : Encm3V5v17DefaultSetting
    {
        protected override Encm3V5Version Version => Encm3V5Version.V18;

        /// <summary>
        /// Образ этой версии строится заново (образ версии 15 к ней не подходит)
        /// </summary>
        public override List<string> GetDefaultSetting()
        {
            return BuildDefaultSetting();
        }
    }
}
