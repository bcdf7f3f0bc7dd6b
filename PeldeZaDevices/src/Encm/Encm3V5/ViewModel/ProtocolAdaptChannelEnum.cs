namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    /// <summary>
    /// Протокол канала (SeqIndex описателя протокола). SMS is 6: the checkers skip channels with
    /// SeqIndex 6 when they compare sockets.
    /// </summary>
    public enum ProtocolAdaptChannelEnum
    {
        Iec104 = 0,
        Modbus = 1,
        AdaptTcpMode = 2,
        Iec61850 = 3,
        Iec104Master = 4,
        ModbusMaster = 5,
        Sms = 6,
    }

    /// <summary>
    /// Тип протокола канала по сети связи: GSM - канал SMS
    /// </summary>
    public enum ProtocolTypeEnum
    {
        GSM = ProtocolAdaptChannelEnum.Sms,
    }
}
