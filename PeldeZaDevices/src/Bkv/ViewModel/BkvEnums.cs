/*
 * Display enums for Bkv serial settings, interface type and parity. Each member carries a fixed
 * Description text from System.ComponentModel.
 */
using System.ComponentModel;
using PeldeZa.Properties;
using EnsCommon;

namespace PeldeZa.Devices.Bkv.ViewModel
{
    public enum InterfaceTypeEnum
    {
          [Description("RS232-1")]
           RS232_1,
          [Description("RS232-2")]
          RS232_2,
          [Description("RS485-1")]
          RS485_1
    }
    public enum DeviceParityEnum
    {
        [Description("None")]
        None=0,
        [Description("Even")]
        Even = 1,
        /// <summary>
        /// The blank line below does not detach this attribute: Odd still gets it and takes the
        /// implicit value 2.
        /// </summary>
        [Description("Odd")]

        Odd
    }
}
