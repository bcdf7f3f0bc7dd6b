using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Encm3V5Command = Connection.Protocols.Encs.Encm3V5Static.Encm3V5Command;

namespace PeldeZa.Devices.Encm.Encm3V5.Diagnostic
{
    /// <summary>
    /// Таблица NAT устройства
    /// </summary>
    public enum NatType
    {
        TCP = 0,
        UDP = 1,
    }

    /// <summary>
    /// Чтение и правка таблиц NAT. A read request is [table, entry]; each answer holds one entry
    /// (16 bytes) and the next entry is asked for until the table ends (empty answer or the last
    /// entry), the TCP table first, then the UDP one. Add sends [table, entry bytes], remove
    /// [table, entry].
    /// </summary>
    public class NatData : NotifyPropertyChanged
    {
        public const int EntryLength = 16;

        private readonly Queue<List<byte>> _requests = new Queue<List<byte>>();
        private NatType _readType;
        private int _readIndex;
        private bool _reading;

        public ObservableCollection<Encm3V5NatEntry> Entries { get; } = new ObservableCollection<Encm3V5NatEntry>();

        public bool isError { get; private set; }
        public bool isFinish { get; private set; }

        public event EventHandler<Encm3V5Command> CommandFinished = (s, e) => { };

        /// <summary>
        /// Запрос чтения записи index таблицы type (с записи 0 таблица читается заново)
        /// </summary>
        public List<byte> NatRead(NatType type, int index)
        {
            _reading = true;
            _readType = type;
            _readIndex = index;
            isError = false;
            isFinish = false;
            if (type == NatType.TCP && index == 0)
                Entries.Clear();
            return new List<byte> { (byte)type, (byte)index };
        }

        /// <summary>
        /// Прочитать обе таблицы с начала
        /// </summary>
        public void ReadAll()
        {
            _requests.Clear();
            _requests.Enqueue(NatRead(NatType.TCP, 0));
        }

        public void AddEntry(Encm3V5NatEntry entry)
        {
            _reading = false;
            isError = false;
            isFinish = false;
            var request = new List<byte> { (byte)entry.Type };
            request.AddRange(entry.GetBytes());
            _requests.Enqueue(request);
        }

        public void RemoveEntry(NatType type, int index)
        {
            _reading = false;
            isError = false;
            isFinish = false;
            _requests.Enqueue(new List<byte> { (byte)type, (byte)index });
        }

        public List<byte> GetNextRequestData()
        {
            return _requests.Count > 0 ? _requests.Dequeue() : new List<byte>();
        }

        public void ParseData(ushort command, byte[] data)
        {
            var code = (Encm3V5Command)(command & 0x7F);
            if (code != Encm3V5Command.ReadNatEntry || !_reading)
            {
                isFinish = _requests.Count == 0;
                return;
            }
            if (data != null && data.Length > 0)
            {
                if (data.Length < EntryLength)
                {
                    isError = true;
                    return;
                }
                Entries.Add(new Encm3V5NatEntry(_readType, _readIndex, data));
                if (_readIndex + 1 < Model.Encm3V5Constants.NUM_NAT_record)
                {
                    _requests.Enqueue(NatRead(_readType, _readIndex + 1));
                    return;
                }
            }
            if (_readType == NatType.TCP)
            {
                _readType = NatType.UDP;
                _readIndex = 0;
                _requests.Enqueue(new List<byte> { (byte)NatType.UDP, 0 });
                return;
            }
            _reading = false;
            isFinish = true;
        }

        public void FinishCommand(Encm3V5Command command)
        {
            OnPropertyChanged(nameof(Entries));
            CommandFinished(this, command);
        }
    }

    /// <summary>
    /// Запись NAT: IP клиента (4), локальный порт (2), IP сервера (4), удаленный порт (2), время жизни
    /// (2), интерфейсы клиента и сервера (по байту)
    /// </summary>
    public class Encm3V5NatEntry
    {
        public Encm3V5NatEntry()
        {
        }

        public Encm3V5NatEntry(NatType type, int index, byte[] data)
        {
            Type = type;
            Index = index;
            ClientIp = string.Join(".", data.Take(4));
            LocalPort = BitConverter.ToUInt16(data, 4);
            ServerIp = string.Join(".", data.Skip(6).Take(4));
            RemotePort = BitConverter.ToUInt16(data, 10);
            LiveTime = BitConverter.ToUInt16(data, 12);
            EthClient = data[14];
            EthServer = data[15];
        }

        public NatType Type { get; set; }
        public int Index { get; set; }
        public string ClientIp { get; set; } = "0.0.0.0";
        public ushort LocalPort { get; set; }
        public string ServerIp { get; set; } = "0.0.0.0";
        public ushort RemotePort { get; set; }
        public ushort LiveTime { get; set; }
        public byte EthClient { get; set; }
        public byte EthServer { get; set; }

        public List<byte> GetBytes()
        {
            var bytes = new List<byte>();
            bytes.AddRange(new IpAddress2 { IPstring = ClientIp }.IP ?? new byte[4]);
            bytes.AddRange(BitConverter.GetBytes(LocalPort));
            bytes.AddRange(new IpAddress2 { IPstring = ServerIp }.IP ?? new byte[4]);
            bytes.AddRange(BitConverter.GetBytes(RemotePort));
            bytes.AddRange(BitConverter.GetBytes(LiveTime));
            bytes.Add(EthClient);
            bytes.Add(EthServer);
            return bytes;
        }
    }
}
