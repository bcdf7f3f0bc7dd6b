namespace PeldeZa.Devices.Bkv
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Аппаратная конфигурация БКВ
    /// </summary>
    [DataContract]
    public class BkvHardware : DeviceHardware
    {
        /// <summary>
        /// Список частот кварцевого генератора
        /// </summary>
        public List<string> QuarzList { get; set; }

        /// <summary>
        /// Частота кварцевого генератора
        /// </summary>
        [DataMember]
        public byte Quarz { get; set; }

        /// <summary>
        /// Список напряжений
        /// </summary>
        public List<string> PowerSupplyList { get; set; }

        /// <summary>
        /// Напряжение
        /// </summary>
        [DataMember]
        public byte PowerSupply { get; set; }

        /// <summary>
        /// Список напряжений на антенне
        /// </summary>
        public List<string> AerialPowerList { get; set; }

        /// <summary>
        /// Напряжение на антенне
        /// </summary>
        [DataMember]
        public byte AerialPower { get; set; }

        /// <summary>
        /// Список типов кварцевого генератора
        /// </summary>
        public List<string> QuarzTypeList { get; set; }

        /// <summary>
        /// Тип кварцевого генератора
        /// </summary>
        [DataMember]
        public byte QuarzType { get; set; }

        /// <summary>
        /// Инициализация полей класса
        /// </summary>
        public BkvHardware()
        {
            // The lists carry no DataMember, so they are rebuilt here rather than deserialized.
            this.Init();
        }

        /// <summary>
        /// Инициализация полей класса
        /// </summary>
        public void Init()
        {
            // A stored byte is an index into its list, so list order must match the device's
            // codes.
            this.QuarzList = new List<string>
            {
                "24 MHz",
                "26 MHz",
                "20 MHz",
                "10 MHz"
            };

            this.PowerSupplyList = new List<string>
            {
                "220v",
                "24v",
                "110v"
            };
            
            this.AerialPowerList = new List<string>
            {
                "5v",
                "3.3v"
            };

            this.QuarzTypeList = new List<string>
            {
                "OCXO",
                "TCXO"
            };
        }

        /// <summary>
        /// Разбор значения
        /// </summary>
        /// <param name="hardware">Значение конфигурации</param>
        public override void Parse(byte[] hardware)
        {
            // Shorter arrays leave every property unchanged; bytes past the fourth are ignored.
            if (hardware.Length >= 4)
            {
                // Byte order follows BitConverter, i.e. the machine's, which matches GetValue.
                uint val = BitConverter.ToUInt32(hardware, 0);
                // Bits 0-1 hold Quarz, 2-3 PowerSupply, 4-5 AerialPower and bit 6 QuarzType. E.g.
                // 0x59 gives Quarz 1, PowerSupply 2, AerialPower 1, QuarzType 1. Higher bits are
                // ignored.
                this.Quarz = (byte)(val & 0x03);
                this.PowerSupply = (byte)((val >> 2) & 0x03);
                this.AerialPower = (byte)((val >> 4) & 0x03);
                this.QuarzType = (byte)((val >> 6) & 0x01);
            }
        }

        /// <summary>
        /// Получить значение аппаратной конфигурации
        /// </summary>
        /// <returns>Значение конфигурации</returns>
        public override byte[] GetValue()
        {
            uint val = 0;
            // Each field is added unmasked, so a value above its bit width spills into the next
            // field rather than being clipped.
            val += Quarz;
            val += (uint)(PowerSupply << 2);
            val += (uint)(AerialPower << 4);
            // Bits 6 and up: QuarzType occupies bit 6 only, so QuarzType 1 gives 0x40; Parse reads
            // back just its low bit.
            val += (uint)(QuarzType << 6);
            return BitConverter.GetBytes(val);
        }
    }
}
