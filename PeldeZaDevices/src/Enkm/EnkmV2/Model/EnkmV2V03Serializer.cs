using PeldeZa.Devices.Common;
using System;

namespace PeldeZa.Devices.Enkm.EnkmV2.Model
{
    /// <summary>
    /// Port settings for this version fit in a single byte: bits 0-1 hold the port (0-3), and bits
    /// 2-7 each hold one flag.
    /// </summary>
    public class EnkmV2V03Serializer : EnkmV2V02Serializer
    {
        protected override EnkmV2Version Version => EnkmV2Version.V03;

        /// <summary>
        /// Reads exactly one byte and replaces device.port with a new TDevice, so nothing from an
        /// earlier read is kept.
        /// </summary>
        public override void UnPackDevicePort(Theading_device device)
        {
            device.port = new TDevice();

            byte portByte = _reader.ReadByte();
            device.port.port = Convert.ToByte(portByte & 0x03); // ( 0 - 3)
            device.port.TUmodbAdr = Convert.ToByte((portByte >> 2) & 0x01);  // Адрес 2-го параметра ТУ, читать из Modbus регистров
            device.port.TUmodbVklOtkl = Convert.ToByte((portByte >> 3) & 0x01);  // Адрес параметра ВКЛ/ОТКЛ ТУ,  читать из Modbus регистров
            device.port.commercial_synh = Convert.ToByte((portByte >> 4) & 0x01);  // Использование порта для коммерческой синхронизации
            device.port.TUmodbInverse = Convert.ToByte((portByte >> 5) & 0x01);
            device.port.disable_opros = Convert.ToByte((portByte >> 6) & 0x01);  // запрет опроса по данному порту
            device.port.disable_synh = Convert.ToByte((portByte >> 7) & 0x01);  // запрет синхронизации по этому порту

        }
        /// <summary>
        /// Must mirror UnPackDevicePort bit for bit, or a saved byte reads back as different
        /// settings.
        /// </summary>
        public override void PackDevicePort(Theading_device device)
        {
            byte portByte = 0;

            // Adding only matches OR when each field stays inside its own bits; a port above 3 or
            // a flag above 1 spills into the next field, and a sum above 255 makes Convert.ToByte
            // throw OverflowException.
            portByte += Convert.ToByte(device.port.port); // ( 0 - 3)
            portByte += Convert.ToByte(device.port.TUmodbAdr << 2); // Адрес 2-го параметра ТУ, читать из Modbus регистров
            portByte += Convert.ToByte(device.port.TUmodbVklOtkl << 3); // Адрес параметра ВКЛ/ОТКЛ ТУ,  читать из Modbus регистров
            portByte += Convert.ToByte(device.port.commercial_synh << 4); // Использование порта для коммерческой синхронизации
            portByte += Convert.ToByte(device.port.TUmodbInverse << 5);
            portByte += Convert.ToByte(device.port.disable_opros << 6);  // запрет опроса по данному порту
            portByte += Convert.ToByte(device.port.disable_synh << 7); // запрет синхронизации по этому порту
            _bytes.Add(portByte);
        }
    }
}
