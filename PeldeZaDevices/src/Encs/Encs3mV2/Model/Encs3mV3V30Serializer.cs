/*
 * Reads and writes the V30 layout, overriding V29's handling of the IEC 61850 standard block and
 * of a 4-byte value stored per device. Each device's 4 bytes are kept raw in Tlong. They are
 * interpreted as a GOOSE subscriber ConfRev for types 16 and 30, or as an IP address otherwise.
 * Packing rebuilds Tlong from those objects before writing it, and UnPackDevice and PackDevice
 * handle the device fields in the same order.
 */
using System;
using System.Linq;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model;

public class Encs3mV3V30Serializer : Encs3mV3V29Serializer
{
    /// <inheritdoc />
    protected override Encs3mV2Version Version => Encs3mV2Version.V30;

    /// <inheritdoc />
    protected override int HeapOffset => 177396;


    
    #region Unpack
    
    /// <inheritdoc />
    public override void UnPackIec61850Standart()
    {
        // The block is 4 bytes: an edition byte, a corporate-profile byte and two alignment bytes.
        // A new Standart object replaces any earlier one.
        _model.Iec61850.Standart = new TIec61850SettingsStandart();
        _model.Iec61850.Standart.Edition = (Iec61850EditionEnum)_reader.ReadByte();
        _model.Iec61850.Standart.IsCorporateProfile = _reader.ReadByte();


        //Два байта на выравнивание
        _reader.ReadBytes(2);
    }


    public override void UnPackDeviceGooseSubscriberConfRev(Theading_device heading_device)
    {
        heading_device.GooseSubscriber ??= new TGooseSubscriber();
        // ConfRev is the 4 raw bytes read as a UInt32 in BitConverter byte order.
        heading_device.GooseSubscriber.ConfRev = BitConverter.ToUInt32(heading_device.Tlong.ToArray(), 0);
    }


    public override void UnPackDeviceIp(Theading_device heading_device)
    {
        heading_device.EthernetDevice ??= new TEthernetDevice();
        heading_device.EthernetDevice.IP = new IpAddress2(heading_device.Tlong.ToArray());
    }


    public virtual void UnPackDeviceSpecificUint(Theading_device heading_device)
    {
        // The raw bytes stay in Tlong, so for type 22, which PackDeviceSpecificUint does not
        // rebuild, packing writes them back unchanged.
        heading_device.Tlong = _reader.ReadBytes(4).ToList();
        if (heading_device.type_device == 16 | heading_device.type_device == 30)
        {
            UnPackDeviceGooseSubscriberConfRev(heading_device);
        }
        else
        {
            UnPackDeviceIp(heading_device);
        }
    }


    public override void UnPackDevice(Theading_device heading_device)
    {
        UnPackDevicePort(heading_device);
        UnPackDeviceType(heading_device);
        UnPackDeviceSpecificTuning(heading_device);
        UnPackDeviceNameDevice(heading_device);

        UnPackDeviceParametersStartAndCountAddress(heading_device);
        // The 4-byte value sits between the parameter addresses and the password, the same place
        // PackDevice writes it.
        UnPackDeviceSpecificUint(heading_device);
        UnPackDeviceSpecificPassword(heading_device);
        UnPackDeviceSelectedParameters(heading_device);
        UnPackDeviceTcpKeepAlive(heading_device);
    }
    #endregion

    #region Pack
    
    /// <inheritdoc />
    public override void PackIec61850Standart()
    {
        // Convert.ToByte turns a null boxed value into 0, so a missing Standart still writes two
        // zero bytes and the block stays 4 bytes long.
        _bytes.Add(Convert.ToByte(_model.Iec61850.Standart?.Edition));
        _bytes.Add(Convert.ToByte(_model.Iec61850.Standart?.IsCorporateProfile));

        _bytes.AddRangeMask(2, 0);
    }

    public override void PackDeviceGooseSubscriberConfRev(Theading_device heading_device)
    {
        // Overwrites Tlong, so the write in PackDeviceSpecificUint emits the ConfRev bytes.
        heading_device.Tlong = BitConverter.GetBytes(heading_device.GooseSubscriber.ConfRev).ToList();
    }


    public override void PackDeviceIp(Theading_device heading_device)
    {
        heading_device.Tlong = heading_device.EthernetDevice?.IP.GetBytes().ToList();
    }


    public virtual void PackDeviceSpecificUint(Theading_device heading_device)
    {
        // Type 22 skips both rebuilds and writes whatever Tlong already holds, such as the raw
        // bytes kept by UnPackDeviceSpecificUint.
        if (heading_device.type_device is 16 or 30)
        {
            PackDeviceGooseSubscriberConfRev(heading_device);
        }
        else if (heading_device.type_device != 22)
        {
            PackDeviceIp(heading_device);
        }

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
    #endregion
}
