using System;
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Devices.Enmu.Model;
using PeldeZa.HexFormat;

namespace PeldeZa.Devices.Enmu
{
    /// <summary>
    /// Factory default settings of a version as Intel HEX text records. Only V01 holds its own
    /// records; a later version takes the V01 defaults into the model and writes that model with
    /// its own serializer, stamped with its own version.
    /// </summary>
    public abstract class EnmuDefaultSetting
    {
        public abstract List<string> GetDefaultSetting();

        /// <summary>
        /// The model of the V01 default records, read by the V01 serializer.
        /// </summary>
        public static EnmuModel GetDefaultModel()
        {
            var v01File = new HexFile();
            HexParser.Parse(ref v01File.hexLines, new EnmuV01DefaultSetting().GetDefaultSetting());
            return EnmuDriver.CreateSerializer(EnmuVersion.V01).Deserialize(v01File.GetBytes());
        }

        /// <summary>
        /// The V01 default model written in the layout of version: V01 records, read by the V01
        /// serializer, given the version's number (device 8, microprogram 1, as InitDriver
        /// accepts) and serialized by the version's serializer.
        /// </summary>
        protected List<string> GetDefaultSetting(EnmuVersion version)
        {
            var model = GetDefaultModel();
            model.deviceInfo = new DeviceInfo(new DeviceVersion(8, 1, 0, (uint)version), new DeviceDate(DateTime.Now));
            // The V01 layout has no RSTP block (V04 on): an empty config with its two blank port
            // records (missing records would be written as 0xFF and read back as ports).
            if (model.rstpcfg == null)
            {
                model.rstpcfg = new TRSTPConfig();
                model.rstpcfg.portConfig.Add(new TRSTPPortConfig());
                model.rstpcfg.portConfig.Add(new TRSTPPortConfig());
            }
            // From V05 a device's IP is kept in its Ethernet block, as EnmuV05Parser puts it.
            if (version >= EnmuVersion.V05)
                model.heading_devices.ForEach(d => d.EthernetDevice ??= new TEthernetDevice { IP = d.IP });

            var bytes = EnmuDriver.CreateSerializer(version).Serialize(model);
            var hexFile = new HexFile();
            HexParser.Parse(ref hexFile.hexLines, bytes, true);
            return hexFile.hexLines.Select(l => l.ToString()).ToList();
        }
    }
}
