/*
 * Adjusts the V13 layout for V14 images. The IEC 61850 standard block is read as an edition byte,
 * a corporate-profile byte and two padding bytes, and each device record carries a four-byte field
 * whose meaning depends on the device type. UnPackDevice and PackDevice list the device fields in
 * the same order, with that field right after the parameter start and count. Both sides stage the
 * field in Tlong: type 16 treats it as a GOOSE subscriber ConfRev, and other types as an IP
 * address.
 */
using PeldeZa.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    public class Encs3mEXV14Serializer : Encs3mEXV13Serializer
    {
        protected override Encs3mEXVersion Version => Encs3mEXVersion.V14;

        public override void UnPackIec61850Standart()
        {
            DebugByteReader(_reader, "UnPackIec61850Standart");
            _model.Iec61850.Standart = new TIec61850SettingsStandart();
            _model.Iec61850.Standart.Edition = (Iec61850EditionEnum)_reader.ReadByte();
            _model.Iec61850.Standart.IsCorporateProfile = _reader.ReadByte();
            // Two padding bytes end the four-byte block; PackIec61850Standart writes zeros in
            // their place.
            _reader.ReadBytes(2);
        }

        public override void UnPackDeviceGooseSubscriberConfRev(Theading_device heading_device)
        {
            if (heading_device.GooseSubscriber == null)
                heading_device.GooseSubscriber = new TGooseSubscriber();
            // ConfRev comes from the four staged bytes via BitConverter, so it uses host byte
            // order. Other GooseSubscriber fields are left as they were.
            heading_device.GooseSubscriber.ConfRev = BitConverter.ToUInt32((heading_device.Tlong.ToArray()), 0);
        }

        public override void UnPackDeviceIp(Theading_device heading_device)
        {
            if (heading_device.EthernetDevice == null)
                heading_device.EthernetDevice = new TEthernetDevice();

            heading_device.EthernetDevice.IP = new IpAddress2(heading_device.Tlong.ToArray());
        }

        public virtual void UnPackDeviceSpecificUint(Theading_device heading_device)
        {
            // The four bytes are kept in Tlong before interpretation, so PackDeviceSpecificUint
            // can write them back unchanged for type 22.
            heading_device.Tlong = _reader.ReadBytes(4).ToList();

            if (heading_device.type_device == 16)
                UnPackDeviceGooseSubscriberConfRev(heading_device);
            else
                UnPackDeviceIp(heading_device);
        }

        public override void UnPackDevice(Theading_device heading_device)
        {
            UnPackDevicePort(heading_device);
            UnPackDeviceType(heading_device);
            UnPackDeviceSpecificTuning(heading_device);
            UnPackDeviceNameDevice(heading_device);
            UnPackDeviceParametersStartAndCountAddress(heading_device);
            UnPackDeviceSpecificUint(heading_device);
            UnPackDeviceSpecificPassword(heading_device);
            UnPackDeviceSelectedParameters(heading_device);
            UnPackDeviceTcpKeepAlive(heading_device);
        }

        public override void PackIec61850Standart()
        {
            // With no Standart object the null-conditional yields null, which Convert.ToByte turns
            // into 0, so both bytes are written as zero.
            _bytes.Add(Convert.ToByte(_model.Iec61850.Standart?.Edition));
            _bytes.Add(Convert.ToByte(_model.Iec61850.Standart?.IsCorporateProfile));
            _bytes.AddRangeMask<byte>(2, 0);
        }

        public override void PackDeviceGooseSubscriberConfRev(Theading_device heading_device)
        {
            heading_device.Tlong = BitConverter.GetBytes(
                                                        heading_device.GooseSubscriber.ConfRev
                                                        ).ToList();
        }

        public override void PackDeviceIp(Theading_device heading_device)
            => heading_device.Tlong = heading_device.EthernetDevice?.IP.GetBytes().ToList();

        public virtual void PackDeviceSpecificUint(Theading_device heading_device)
        {
            // Type 16 rebuilds Tlong from ConfRev, type 22 writes the Tlong bytes as they were
            // read, and other types rebuild it from the IP address.
            if (heading_device.type_device == 16)
                PackDeviceGooseSubscriberConfRev(heading_device);
            else if (heading_device.type_device != 22)
                PackDeviceIp(heading_device);

            _bytes.AddRange(heading_device.Tlong);
        }

        public override void PackDevice(Theading_device heading_device)
        {
            PackDevicePort(heading_device);
            PackDeviceType(heading_device);
            PackDeviceSpecificTuning(heading_device);
            PackDeviceNameDevice(heading_device);
            PackDeviceParametersStartAndCountAddress(heading_device);
            PackDeviceSpecificUint(heading_device);
            PackDeviceSpecificPassword(heading_device);
            PackDeviceSelectedParameters(heading_device);
            PackDeviceTcpKeepAlive(heading_device);
        }
    }
}
