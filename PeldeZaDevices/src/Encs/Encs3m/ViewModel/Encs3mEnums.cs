/*
 * Enums for the Encs3m view model. Several reuse type names from the Encm3V5 namespace with fewer
 * or different members, so code that imports both namespaces must qualify them.
 */
using System.ComponentModel;
using EnsCommon;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3m.ViewModel
{

    /// <summary>
    /// Only three members here, so Ti is 2, while in the Encm3V5 parameter enum it is 3; map
    /// between the two by name, not by number.
    /// </summary>
    public enum EncsParameterType
    {
        [LocalizableDescription("Tu", typeof(Localization))]
        Tu,
        [LocalizableDescription("Ts", typeof(Localization))]
        Ts,
        [LocalizableDescription("Ti", typeof(Localization))]
        Ti
    }

    public enum EncsChannelProtocol
    {
        [LocalizableDescription("Iec104", typeof(Localization))]
        IEC104,
        /// <summary>
        /// TCPmodbus is shown as plain Modbus.
        /// </summary>
        [Description("Modbus")]
        TCPmodbus
    }
    public enum EncsSocketState
    {
        [LocalizableDescription("Server", typeof(Localization))]
        Server,
        [LocalizableDescription("Client", typeof(Localization))]
        Client
    }
    public enum EncsEthernetPort
    {
        [Description("LAN-1")]
        Lan1, [Description("LAN-2")]
        Lan2, [Description("GPRS")]
        GPRS
    }
    public enum DeviceParity
    {
        [Description("None")]
        None = 0,
        [Description("Even")]
        Even = 1,
        [Description("Odd")]

        Odd
    }

    public enum TimeSource
    {
        [LocalizableDescription("Iec101Or104", typeof(Localization))]
        IEC101_104,
        [LocalizableDescription("GlonassGpsGtModule", typeof(Localization))]
        GPS
    }
}
