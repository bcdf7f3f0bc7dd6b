/*
 * Channel protocols IEC104 0, described by a Localization key, and TCPmodbus 1, with the fixed
 * text Modbus.
 */
using PeldeZa.Properties;
using EnsCommon;
using System.ComponentModel;

namespace PeldeZa.Devices.Encs.Encs3m.ViewModel
{
    public enum ChannelProtocolEnum
    {
        [LocalizableDescription("Iec104", typeof(Localization))]
        IEC104 = 0,
        [Description("Modbus")]
        TCPmodbus = 1,
    }
}
