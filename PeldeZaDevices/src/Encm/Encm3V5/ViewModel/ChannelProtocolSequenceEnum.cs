/*
 * Channel protocols coded 0 to 6; some members carry a Localization key and type, others a fixed
 * Description text.
 */
using PeldeZa.Properties;
using EnsCommon;
using System.ComponentModel;
using System.Resources;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public enum ChannelProtocolSequenceEnum
    {
       /// <summary>
       /// The key given here differs from the member name, so searching the resources by member
       /// name will not find it.
       /// </summary>
       [LocalizableDescription("Iec101Iec104", typeof(Localization))]
       IEC_101_104 = 0,
       [Description("Modbus, TcpModbus")]
       Modbus = 1,
       [LocalizableDescription("ThroughMode", typeof(Localization))]
       ThroughMode = 2,
       [LocalizableDescription("Iec104Master", typeof(Localization))]
       Iec_104_Master = 3,
       [Description("TCP Modbus Master")]
       TcpModbus_Master = 4,
       [Description("Iec 61850 (MMS)")]
       Iec_61850_MMS = 5,
        [Description("SMS")]
        SMS = 6,
    }
}
