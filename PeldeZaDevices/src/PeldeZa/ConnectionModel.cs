/*
 * Data-contract classes that group connection settings by transport for serialization. The root
 * model has one optional section each for IEC 104, IEC 101, USB and an NTP endpoint, and each
 * section bundles the protocol-layer settings with its physical connection settings.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
namespace PeldeZa
{
  [DataContract]
  public class ConnectionModel
  {
    [DataMember]
    public List<int> CurrentOptions { get; set; }

    /// <summary>
    /// Для настроек подключения IEC104
    /// </summary>
    [DataMember]
    public Iec104ConnectionModel iec104ConnectionModel { get; set; }
    /// <summary>
    /// Для настроек подключения IEC101
    /// </summary>
    [DataMember]
    public Iec101ConnectionModel iec101ConnectionModel { get; set; }
    [DataMember]
    public UsbConnectionModel usbConnectionModel { get; set; }

    /// <summary>
    /// The NTP endpoint reuses the TCP/IP connection type.
    /// </summary>
    [DataMember]
    public Connection.Connection.TcpIPConnection ntpConnection { get; set; }
    
  }
  /// <summary>
  /// IEC 104 pairs ASDU settings, a type taken from the IEC101 namespace, with IEC 104 settings and
  /// a TCP/IP link.
  /// </summary>
  [DataContract]
  public class Iec104ConnectionModel
  {
    [DataMember]
    public Connection.Protocols.IEC101.AsduSettings asduSettings { get; set; }

    [DataMember]
    public Connection.Protocols.IEC104.Iec104Settings iec104Settings { get; set; }

    [DataMember]
    public Connection.Connection.TcpIPConnection tcpIPConnection { get; set; }
  }
  /// <summary>
  /// IEC 101 pairs FT12 link settings and ASDU settings with a serial connection.
  /// </summary>
  [DataContract]
  public class Iec101ConnectionModel
  {
    [DataMember]
    public Connection.Protocols.FT12.FT12Settings ft12Settings { get; set; }

    [DataMember]
    public Connection.Protocols.IEC101.AsduSettings asduSettings { get; set; }

    [DataMember]
    public Connection.Connection.SerialConnection serialConnection { get; set; }
  }
  [DataContract]
  public class UsbConnectionModel
  {
    [DataMember]
    public Connection.Connection.UsbConnection usbSettings { get; set; }
  }
}
