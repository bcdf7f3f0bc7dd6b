using System;
using System.Collections.Generic;
using PeldeZa.Devices.Encs.Encs3mEX.Model;
using PeldeZa.HexFormat;

namespace PeldeZa.Devices.Encs.Encs3mEX
{
    /// <summary>
    /// Default configuration of a version as Intel HEX lines. No factory image of the device is
    /// at hand, so the defaults are the driver's initializer model with the version's head,
    /// written by the version's serializer.
    /// </summary>
    public abstract class Encs3mEXDefaultSetting
    {
        /// <summary>
        /// Bytes per HEX data record.
        /// </summary>
        private const int RecordLength = 16;

        protected abstract Encs3mEXVersion Version { get; }

        /// <summary>
        /// The initializer's model of the version: device id 7, microprogram 1 (what InitDriver
        /// accepts) and the version number as firmware version.
        /// </summary>
        public virtual Encs3mEXModel GetDefaultModel()
        {
            var model = Encs3mEXDriver.GetDriver(Version).CreateSettingsInitializer().Init();
            model.deviceInfo = new DeviceInfo(new DeviceVersion(7, 1, 0, (uint)Version), new DeviceDate(DateTime.Now));
            // A record per serial port and per LAN of the version: the serializer writes a missing
            // one as 0xFF bytes, which read back as a record of other settings.
            while (model.uart_roms.Count < Encs3mEXConstants.port_number(Version))
                model.uart_roms.Add(new TXR16L788_config());
            while (model.Port_udp.Count < Encs3mEXConstants.Num_Ethernet(Version))
                model.Port_udp.Add(new TPORT_udp { MAC_broadcast = new MAC_adr(), IP_broadcast = new IpAddress2(), tuning = new Ttuning() });
            return model;
        }

        public virtual List<string> GetDefaultSetting()
        {
            var bytes = Encs3mEXDriver.GetDriver(Version).CreateSettingsSerializer().Serialize(GetDefaultModel());
            var lines = new List<string>();
            for (int offset = 0; offset < bytes.Length; offset += RecordLength)
            {
                // A type 04 record opens every 64K block with the upper half of the address.
                if (offset % 0x10000 == 0)
                {
                    var segment = new HexLine(0, RecordType.ExtendedLinearAddress);
                    segment.Data = new byte[] { (byte)(offset >> 24), (byte)(offset >> 16) };
                    lines.Add(segment.ToString());
                }
                var line = new HexLine((ushort)(offset & 0xFFFF), RecordType.Data);
                line.SetData(bytes, offset, Math.Min(RecordLength, bytes.Length - offset));
                lines.Add(line.ToString());
            }
            lines.Add(new HexLine(0, RecordType.EndOfFile).ToString());
            return lines;
        }
    }
}
