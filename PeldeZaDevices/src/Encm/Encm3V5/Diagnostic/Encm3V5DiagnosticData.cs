using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace PeldeZa.Devices.Encm.Encm3V5.Diagnostic
{
    /// <summary>
    /// Диагностика ЭНКМ-3 v5 (ответ ReadDiagnosticData): три блока портов Ethernet по 10 байт, затем
    /// блоки каналов по 16 байт. A short frame leaves the rest as it was.
    /// </summary>
    public class Encm3V5DiagnosticData : NotifyPropertyChanged
    {
        public const int PortBlockLength = 10;
        public const int ChannelBlockLength = 16;

        public ObservableCollection<Encm3V5DiagnosticPort> ListEthPort { get; } = new ObservableCollection<Encm3V5DiagnosticPort>();

        public ObservableCollection<Encm3V5DiagnosticChannel> ListChannels { get; } = new ObservableCollection<Encm3V5DiagnosticChannel>();

        public Encm3V5DiagnosticData()
        {
            for (int i = 0; i < 3; i++)
                ListEthPort.Add(new Encm3V5DiagnosticPort(i + 1));
            for (int i = 0; i < 16; i++)
                ListChannels.Add(new Encm3V5DiagnosticChannel(i + 1));
        }

        public void Parse(byte[] data)
        {
            if (data == null) return;
            int offset = 0;
            foreach (var port in ListEthPort)
            {
                if (offset + PortBlockLength > data.Length) return;
                port.Parse(data, offset);
                offset += PortBlockLength;
            }
            while (offset + ChannelBlockLength <= data.Length)
            {
                int number = data[offset];
                var channel = ListChannels.FirstOrDefault(c => c.Number == number);
                channel?.Parse(data, offset);
                offset += ChannelBlockLength;
            }
            OnPropertyChanged(nameof(ListEthPort));
            OnPropertyChanged(nameof(ListChannels));
        }
    }

    /// <summary>
    /// Порт Ethernet: связь (байт 0), скорость (байт 1), принято и передано пакетов (по 4 байта)
    /// </summary>
    public class Encm3V5DiagnosticPort : NotifyPropertyChanged
    {
        public Encm3V5DiagnosticPort(int number)
        {
            Number = number;
        }

        public int Number { get; }
        public bool Link { get; private set; }
        public byte Speed { get; private set; }
        public uint RxPackets { get; private set; }
        public uint TxPackets { get; private set; }

        public void Parse(byte[] data, int offset)
        {
            Link = data[offset] != 0;
            Speed = data[offset + 1];
            RxPackets = BitConverter.ToUInt32(data, offset + 2);
            TxPackets = BitConverter.ToUInt32(data, offset + 6);
            OnPropertyChanged(nameof(Link));
            OnPropertyChanged(nameof(Speed));
            OnPropertyChanged(nameof(RxPackets));
            OnPropertyChanged(nameof(TxPackets));
        }
    }

    /// <summary>
    /// Канал: номер (байт 0), состояние сокета (байт 1), IP клиента (4), порт (2), принято и передано
    /// кадров (по 4 байта)
    /// </summary>
    public class Encm3V5DiagnosticChannel : NotifyPropertyChanged
    {
        public Encm3V5DiagnosticChannel(int number)
        {
            Number = number;
        }

        public int Number { get; }
        public byte State { get; private set; }
        public string ClientIp { get; private set; } = string.Empty;
        public ushort ClientPort { get; private set; }
        public uint RxFrames { get; private set; }
        public uint TxFrames { get; private set; }
        public bool IsReceived { get; private set; }

        public void Parse(byte[] data, int offset)
        {
            State = data[offset + 1];
            ClientIp = string.Join(".", data.Skip(offset + 2).Take(4));
            ClientPort = BitConverter.ToUInt16(data, offset + 6);
            RxFrames = BitConverter.ToUInt32(data, offset + 8);
            TxFrames = BitConverter.ToUInt32(data, offset + 12);
            IsReceived = true;
            OnPropertyChanged(string.Empty);
        }
    }
}
