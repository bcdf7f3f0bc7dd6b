using System;
using System.Linq;
using Connection.Protocols;
using Connection.Protocols.Encs;
using Connection.Protocols.ProtocolEventArgs;
using PeldeZa.Devices.Encs.Encs3mV2;

namespace PeldeZa.Devices
{
    /// <summary>
    /// Service exchange with an ENCS-3m V2/V3 device over the protocol the link classes hand in
    /// (IEC 101 on a serial port, IEC 104 over TCP): the commands of the ENCS-3m controller, with
    /// the identity kept in an Encs3mV2Information.
    /// </summary>
    public class Encs3mV2Controller : Encs3mController
    {
        private readonly Encs3mV2Information _v2Info;

        public Encs3mV2Controller(Protocol protocol) : base(protocol)
        {
            _v2Info = new Encs3mV2Information();
            _v2Info.hardware = new Encs3mV2Hardware();
            deviceInformation = _v2Info;
        }

        /// <summary>
        /// The serial-number reply (serial, firmware, settings version and time, hardware). It
        /// carries no device id: firmware with microprogram 0x1E and subversion 6 or later is a
        /// V3 device, older firmware a V2 one (the rule the drivers are chosen by). While a
        /// serial-number or quartz write is queued the reply is a step of that write.
        /// </summary>
        public override void OnReadSerialNumber(EncsCommand command)
        {
            if ((StackCommands.IndexOf((byte)EncsStatic.EncsCommand.WriteSerialNumber) >= 0) || (StackCommands.IndexOf((byte)EncsStatic.EncsCommand.WriteFrequencyQuartz) >= 0))
            {
                Continue();
                return;
            }

            ClearDeviceInformation();
            _v2Info.serialNumber = BitConverter.ToUInt32(command.Data, 0);
            _v2Info.firmwareVersion = new DeviceVersion(BitConverter.ToUInt32(command.Data, 4));
            _v2Info.settingsVersion = new DeviceVersion(BitConverter.ToUInt32(command.Data, 8));
            _v2Info.settingsTime = BitConverter.ToUInt32(command.Data, 12);
            _v2Info.hardware.Parse(command.Data.Skip(16).ToArray());
            _v2Info.deviceId = IsV3Firmware(_v2Info.firmwareVersion) ? DevicesHelper.DeviceID_Encs3mV3 : DevicesHelper.DeviceID_Encs3mV2;
            OnPropertyChanged("deviceInformation");

            ReadSerialNumberEvent?.Invoke(null, new ObjectEventArgs(deviceInformation));
        }

        private static bool IsV3Firmware(DeviceVersion version)
        {
            return version.ver_microprogramms > 0x1E || (version.ver_microprogramms == 0x1E && version.subver_microprogramms >= 6);
        }
    }
}
