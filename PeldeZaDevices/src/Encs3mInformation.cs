/*
 * Describes an Encs3m device. The hardware version label comes from the device id. Both the
 * property rows and the one-line description derive a dotted board number and a memory size in
 * kilobytes from the Encs3mHardware block in the inherited hardware field, using the same steps in
 * each method.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using PeldeZa.Devices.Encs.Encs3m;
using PeldeZa.Properties;

namespace PeldeZa.Devices
{
    [DataContract]
    public class Encs3mInformation : DeviceInformation
    {
        #region .ctor

        public Encs3mInformation()
        {
        }

        public Encs3mInformation(DeviceVersion version) : base(version)
        {
        }

        #endregion

        #region overrides

        /// <summary>
        /// Возвращает аппаратную версию
        /// </summary>
        /// <returns></returns>
        public override string GetHwVersion()
        {
            // Only id 0x32F4EC3F has a label; other ids return an empty string.
            switch (deviceId)
            {
                case 0x32F4EC3F:
                    return "3.1";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Получить доп. характеристики устройства
        /// </summary>
        /// <returns></returns>
        public override List<DeviceProperty> GetAdditionalProperties()
        {
            Encs3mHardware encsHardware = (Encs3mHardware) hardware;
            List<DeviceProperty> bps = new List<DeviceProperty>();
            if (encsHardware != null)
            {
                // Integer division by 1024: a size of 2048 gives 2, while any size below 1024
                // gives 0 and is shown as "?".
                uint memoryValue = encsHardware.MemorySize/1024;
                string memory = memoryValue > 0 ? memoryValue.ToString() : "?";

                string board = string.Empty;

                // Trailing zeros are trimmed and the remaining digits are joined with dots: 310
                // becomes "31" and then "3.1". A board version of 0 trims to nothing and leaves
                // the board empty.
                string boardValue = encsHardware.BoardVersion.ToString().TrimEnd('0');
                for (int i = 0; i < boardValue.Length; i++)
                {
                    board = i == 0 ? string.Format("{0}", boardValue[i]) : string.Format("{0}.{1}", board,
                                                                                         boardValue[i]);
                }

                bps.Add(new DeviceProperty(Localization.Board, board));
                bps.Add(new DeviceProperty(Localization.Memory, memory + " " + Localization.kB));
            }
            // Activation rows are appended even when no hardware block is present.
            bps.AddRange(GetActivateOptions());
            return bps;
        }

        /// <summary>
        /// Получить доп описание устройства
        /// </summary>
        /// <returns></returns>
        public override string GetAdditionInformation()
        {
            // Before the hardware block is read there is nothing to describe.
            Encs3mHardware encsHardware = (Encs3mHardware) hardware;
            if (encsHardware == null) return string.Empty;
            //Версия платы, объём памяти
            uint memoryValue = encsHardware.MemorySize/1024;
            string memory = memoryValue > 0 ? memoryValue.ToString() : "?";

            string board = string.Empty;

            string boardValue = encsHardware.BoardVersion.ToString().TrimEnd('0');
            for (int i = 0; i < boardValue.Length; i++)
            {
                board = i == 0 ? string.Format("{0}", boardValue[i]) : string.Format("{0}.{1}", board, boardValue[i]);
            }
            // For board 310 and memory size 2048 this yields the localized Board label, "3.1,",
            // the Memory label, "2" and the kB label, separated by spaces.
            return string.Format("{0} {1}, {2} {3} {4}", Localization.Board, board, Localization.Memory, memory,
                                 Localization.kB);
        }

        #endregion
    }
}
